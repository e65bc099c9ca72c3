/*
 * Opens and closes the menu panels (options, Google Play Games and credits) through
 * CurrentOpenDialog. Each Show registers its panel there with a callback, and each Hide asks
 * CurrentOpenDialog to close it. Showing the options hides the play button, coin panel and
 * gachapon panel and records which of them were visible; HideOptionsPanelLogic restores them from
 * that record. ChangeLanguage moves to the next supported language, saves its code and relocalizes
 * the scene.
 */
using UnityEngine;
using SmartLocalization;


public class SettingsShowLogic : MonoBehaviour
{
	public GameObject mOptionsPanel;
	public GameObject mPlayButton;
	public GameObject mCoinPanel;
	public GameObject mGachaponPanel;
	public GameObject mGooglePlayGames;
    public GameObject mCreditsPanel;
    private bool mCoinPanelEnabled;
	private bool mGachaponPanelEnabled;
	private bool mGiftPanelEnabled;

	public void ToggleGooglePlayGames()
	{
		if (mGooglePlayGames)
		{
			if (mGooglePlayGames.activeInHierarchy)
				HideGooglePlayGames();
			else
				ShowGooglePlayGames();
		}
	}

	public void ToggleOptions()
	{
		if (mOptionsPanel)
		{
			if (mOptionsPanel.activeInHierarchy)
				HideOptionsPanel();
			else
				ShowOptionsPanel();
		}      
	}

	public void ShowGooglePlayGames()
	{
		mGooglePlayGames.SetActive(true);
		CurrentOpenDialog.Instance.SetOpenDialog(mGooglePlayGames, delegate { });

		mPlayButton.SetActive(true);

		// The options panel is hidden here by deactivating it directly.
		mOptionsPanel.SetActive(false);
		Debug.Log("Show GooglePlayGamesPanel");
	}

	public void HideGooglePlayGames()
	{
		CurrentOpenDialog.Instance.CloseOpenDialog(mGooglePlayGames);

		Debug.Log("Hide GooglePlayGamesPanel");
	}

	public void ShowOptionsPanel()
	{
		mOptionsPanel.SetActive(true);
		// On close the callback restores only the play button; the coin and gachapon panels come
		// back through HideOptionsPanelLogic.
		CurrentOpenDialog.Instance.SetOpenDialog(mOptionsPanel, delegate { mPlayButton.SetActive(true); });
		// Visibility is recorded before the panels are hidden, so the restore brings back only
		// panels that were showing.
		mCoinPanelEnabled = mCoinPanel.activeInHierarchy;
		mGachaponPanelEnabled = mGachaponPanel.activeInHierarchy;
		mCoinPanel.SetActive(false);
		mGachaponPanel.SetActive(false);
		mPlayButton.SetActive(false);      
		mGooglePlayGames.SetActive(false);
		
		Debug.Log("Show OptionsPanel");
	}

	public void HideOptionsPanel()
	{
		CurrentOpenDialog.Instance.CloseOpenDialog(mOptionsPanel);

		Debug.Log("Hide OptionsPanel");
	}

	/// <summary>
	/// Uses the flags saved by ShowOptionsPanel. If that method has not run, both flags are false
	/// and the coin and gachapon panels stay hidden.
	/// </summary>
	public void HideOptionsPanelLogic()
	{
		mPlayButton.SetActive(true);

		if (mCoinPanelEnabled)
			mCoinPanel.SetActive(true);
		if (mGachaponPanelEnabled)
			mGachaponPanel.SetActive(true);
		
		Debug.Log("Hide OptionsPanel");
	}

	public void ChangeLanguage()
	{
		SmartCultureInfo[] supportedLanguages = LanguageManager.Instance.GetSupportedLanguages().ToArray();
		// Example with the list [en, de, fr]: if de is loaded, i = 1 gives fr. If fr is loaded,
		// the index 3 wraps to 0 and gives en. If the current culture is not in the list, the
		// language does not change.
		for (int i = 0; i < supportedLanguages.Length; i++)
		{
			if (supportedLanguages[i] == LanguageManager.Instance.CurrentlyLoadedCulture)
			{
				int nextIndex = (i + 1);
				if (nextIndex >= supportedLanguages.Length)
				{
					nextIndex = 0;
				}
				// Change the current Language to the next in the list
				LanguageManager.Instance.ChangeLanguage(supportedLanguages[nextIndex]);

				// The chosen language code is kept under "SelectedLanguage".
				PlayerPrefs.SetString("SelectedLanguage", supportedLanguages[nextIndex].languageCode);

				// Exit the loop
				break;
			}
		}
		// Runs after the loop whether or not the language changed, and needs a LocalizeScene
		// object in the scene.
		FindObjectOfType<LocalizeScene>().SetLanguage();
	}

    public void ToggleCredits()
    {
        if (mCreditsPanel)
        {
            if (mCreditsPanel.activeInHierarchy)
                CurrentOpenDialog.Instance.CloseOpenDialog(mCreditsPanel);
            else
            {
                mCreditsPanel.SetActive(true);
                CurrentOpenDialog.Instance.SetOpenDialog(mCreditsPanel, delegate { });
            }
                
        }
    }
}
