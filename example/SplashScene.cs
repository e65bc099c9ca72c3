using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Splash: the splash image turns into the logo after mDuration, then Play Games signs in (toast)
/// and Scene1 loads behind the loading bar.
/// </summary>
static class SplashScene
{
	public static void Create()
	{
		Build.Persistent();
		Build.Camera();
		var canvas = Build.Canvas();
		var img = Build.Image("SplashImage", canvas);
		img.sprite = Build.Asset<Sprite>("Splash");
		var logo = Build.Image("Logo", canvas);
		logo.enabled = false;
		var bar = Build.Image("LoadingBar", canvas);
		bar.fillAmount = 0;
		Build.Add<ImageManipulationScript>(img.gameObject, "mDeltaScale", 0.5f, "mMultiplier", 2f);

		var splash = Build.Obj("Splash");
		Build.Add<GoToScript>(splash, "mLogo", logo, "mLoadingbar", bar);
		Build.Add<InitGooglePlay>(splash);
		Build.Add<CustomSplashscreen>(splash, "mDuration", 1f, "mImg", img, "mLogo", Build.Asset<Sprite>("Logo"));
		Build.Add<SetRotation>(splash);
		Build.Add<PlayerPrefsManager>(splash, "mVersionStringWrapper", "1.0");
	}
}
