/*
 * Shows the end-of-round panel and runs what follows its closing. ShowEndscreen registers the
 * panel with CurrentOpenDialog, using CloseEndscreenLogic as the callback, so CloseEndscreen
 * reaches that logic only through the dialog stack. Closing then counts rounds toward an
 * interstitial ad and shows either the ads hint or the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;

public class EndscreenScript : MonoBehaviour
{
		public GameObject mEndscreenPanel;
		public Text mHopsText;
		public Text mCoinsText;
		public Text mHighscoreText;
		public MainMenuScript mMainMenuScript;
		public GameObject mPause;
		public GameObject mRestart;
		bool mActive;
		bool mClosed;
		public GameObject mAdsHintPanel;
		public GameObject mRevivePanel;

		public void CloseEndscreen() {
				CurrentOpenDialog.Instance.CloseOpenDialog(mEndscreenPanel);
		}

		public void CloseEndscreenLogic() {
				mActive = false;
				mClosed = true;
				mPause.SetActive(true);
				mRestart.SetActive(true);

				if (PlayerPrefs.HasKey("ShowInterstitialCount")) {
						// The counter cycles 1 to 5. The first close sets it to 1, the next four
						// raise it to 5, and the sixth shows the ad and resets it to 1, so an ad
						// follows every fifth close after that.
						if (PlayerPrefs.GetInt("ShowInterstitialCount") == 5) {
								AdMobScript.Instance.ShowInterstitialWrapper();
								PlayerPrefs.SetInt("ShowInterstitialCount", 1);
						} else {
								PlayerPrefs.SetInt("ShowInterstitialCount", PlayerPrefs.GetInt("ShowInterstitialCount") + 1);
						}
				} else {
						PlayerPrefs.SetInt("ShowInterstitialCount", 1);
				}

				ShowAdsHintPanel();
		}

		public void ShowAdsHintPanel() {
				if (RoundsPlayedCounter.mRoundsPlayed >= RoundsPlayedCounter.mRoundsToPlay || RoundsPlayedCounter.mCurrentHops >= RoundsPlayedCounter.mMaxHops) {
						mAdsHintPanel.SetActive(true);
				} else {
						mAdsHintPanel.SetActive(false);
						mMainMenuScript.ShowMainMenu();
				}
		}

		public void HideAdsHintPanel() {
				mActive = false;
				mAdsHintPanel.SetActive(false);
				mMainMenuScript.ShowMainMenu();
		}

		public void HideRevivePanel() {
				mRevivePanel.SetActive(false);
		}

		public void ShowEndscreen() {

				// mClosed stays true once set and nothing here resets it, so this instance shows
				// the panel at most once.
				if(!mActive && !mClosed) {
					mActive = true;
					mPause.SetActive(false);
					mRestart.SetActive(false);

					CurrentOpenDialog.Instance.SetOpenDialog(mEndscreenPanel, CloseEndscreenLogic);
					mEndscreenPanel.SetActive(true);

					mHopsText.text = Points.Instance.Steps.ToString();
					mCoinsText.text = Points.Instance.RoundCoins.ToString();
					// A positive gap means the highscore was not reached. For example, a best of
					// 120 and 100 hops puts 20 into the formatted text, while 120 hops or more
					// shows the new-highscore text.
					if(AnalyticsManager.Instance.mPersonalHighscoreHops - Points.Instance.Steps > 0) {
						mHighscoreText.text = string.Format(LanguageManager.Instance.GetTextValue ("Endscreen.Highscore"),AnalyticsManager.Instance.mPersonalHighscoreHops - Points.Instance.Steps);
					} else {
						mHighscoreText.text = LanguageManager.Instance.GetTextValue ("Endscreen.NewHighscore");
					}

			}
		}
}
