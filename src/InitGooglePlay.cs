/*
 * Sets up and activates the Play Games platform on Start, with debug logging off. LogIn and LogOut
 * are meant to be called later and each shows a localized toast message.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SceneManagement;
using SmartLocalization;

public class InitGooglePlay : MonoBehaviour {

	void Start () {
		
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
		    .Build();

		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.DebugLogEnabled = false;
		PlayGamesPlatform.Activate();
	}


	public void LogIn() {
		
		// When already authenticated, nothing happens. Otherwise both outcomes of authentication
		// show a toast and call GoToScene1, so the scene changes even after a failed login.
		if (!PlayGamesPlatform.Instance.IsAuthenticated()) {
			Social.localUser.Authenticate((bool success) => {

				//If login succeded
				if (success) {
					ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("SuccessfullyLoggedIn"), 2000);
					FindObjectOfType<GoToScript>().GoToScene1();
				} else {//even if it wasnt successfull try anyway
					ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("LoginFailed"), 3000);
					FindObjectOfType<GoToScript>().GoToScene1();
				}

			});
		}
	}
	
	public void LogOut() {
		// Signs out only when authenticated. Either branch shows a toast, with 5000 passed as its
		// duration.
		if (PlayGamesPlatform.Instance.IsAuthenticated()) {
			PlayGamesPlatform.Instance.SignOut();
			ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("LoggedOut"), 5000);
		} else {
			ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("NotLoggedIn"), 5000);
		}
	}
}
