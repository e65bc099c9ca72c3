using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Persistent singleton for the menu banner and the interstitial video between rounds.
/// </summary>
public class AdMobScript : MonoBehaviour {

	public static AdMobScript Instance;

	void Awake()
	{
		if (Instance)
		{
			DestroyImmediate(gameObject);
		}
		else
		{
			DontDestroyOnLoad(gameObject);
			Instance = this;
		}
	}

	public void ShowBanner()
	{
		Advertisement.Banner.Show("banner");
	}

	public void HideBanner()
	{
		Advertisement.Banner.Hide();
	}

	/// <summary>
	/// The ad service loads its videos by itself, so there is nothing to request ahead.
	/// </summary>
	public void RequestInterstitialWrapper()
	{
	}

	public void ShowInterstitialWrapper()
	{
		if (Advertisement.IsReady("video"))
		{
			Advertisement.Show("video");
		}
	}
}
