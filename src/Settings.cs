/*
 * A single persistent instance pushes the saved volume values from PlayerPrefs into the audio
 * mixer. It does this at startup and again each time UpdateSettings is called.
 */
using UnityEngine;
using UnityEngine.Audio;

public class Settings : MonoBehaviour
{
	public AudioMixer mMixer;
	public static Settings Instance;

	void Awake()
	{
		if (Instance)
			DestroyImmediate(gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);

			Instance = this;

			UpdateSettings();
		}
	}

	public void UpdateSettings()
	{
		// The PlayerPrefs key "SoundVolume" feeds the mixer parameter "SFXVolume". A missing key
		// falls back to 1.
		mMixer.SetFloat("SFXVolume", PlayerPrefs.GetFloat("SoundVolume", 1));
		mMixer.SetFloat("MusicVolume", PlayerPrefs.GetFloat("MusicVolume", 1));	

	}

}
