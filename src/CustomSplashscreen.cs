/*
 * Runs the startup splash. Start picks a language, waits, and then moves to the next scene.
 * Meanwhile Update swaps in the logo and starts the Google Play login once mDuration seconds have
 * passed. With mDuration at d, the logo appears after d seconds and the scene change comes after
 * 3d, so the logo shows for about 2d.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using SmartLocalization;

public class CustomSplashscreen : MonoBehaviour
{
		public float mDuration;
		public Image mImg;
		public Sprite mLogo;

		float mStartTime;
		bool mLogoShown;

		IEnumerator Start() {
				PlayerPrefs.SetInt("mTimeMultiplier", 1);
				mStartTime = Time.time;

				// Only on a first launch is the system language matched by English name against
				// the supported list and saved. Later launches reuse the saved code, falling back
				// to "en".
				if(!PlayerPrefs.HasKey ("SelectedLanguage")) {
						string systemEngName = LanguageManager.Instance.GetSystemLanguageEnglishName();
						if (LanguageManager.Instance.IsLanguageSupportedEnglishName(systemEngName))
						{
								foreach (SmartCultureInfo lang in LanguageManager.Instance.GetSupportedLanguages ()) {
										if(lang.englishName.Equals(systemEngName)) {
												LanguageManager.Instance.ChangeLanguage(lang);
												PlayerPrefs.SetString ("SelectedLanguage", lang.languageCode);
										}
								}
						}
				} else {
						LanguageManager.Instance.ChangeLanguage( PlayerPrefs.GetString ("SelectedLanguage", "en"));
				}

				yield return new WaitForSeconds(mDuration * 3 );


				FindObjectOfType<GoToScript>().GoToScene1();

		}

		public void Update() {
				if(!mLogoShown) {
						// Runs once after mDuration seconds; mLogoShown blocks repeats on later frames.
						if (mStartTime + mDuration < Time.time) {
								mLogoShown = true;
								Camera.main.backgroundColor = Color.black;
								mImg.sprite = mLogo;
								FindObjectOfType<InitGooglePlay>().LogIn();
						}

				}
		}

}
