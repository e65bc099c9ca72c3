/*
 * Passes slider values to the master AudioMixer's exposed "SFXVolume" and "MusicVolume"
 * parameters.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour {

	[SerializeField]
	public AudioMixer mMasterMixer;

	public void SetSFXLvl(float sfxLvl)
	{
		mMasterMixer.SetFloat ("SFXVolume", sfxLvl);
	}

	public void SetMusicLvl(float musicLvl)
	{
		mMasterMixer.SetFloat ("MusicVolume", musicLvl);
	}
}
