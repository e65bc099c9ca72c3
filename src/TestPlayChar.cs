/*
 * Offers a locked character for trial rounds on the main menu after death. Start loads the
 * remaining round count and the next offer time from PlayerPrefs. Once that time is reached,
 * Update picks or reuses the trial character, then either shows the offer panel and hides other
 * menu panels, or ends the trial when no rounds remain. DeactivateTestPlayButton spends a round
 * and starts play. EndTesting resets the count, schedules the next offer mWaitDuration seconds
 * later and restores the menu.
 */
using UnityEngine;
using UnityEngine.Analytics;
using SmartLocalization;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using System.Globalization;

public class TestPlayChar : MonoBehaviour {

    public MainMenuScript mMainMenuSkript;
    public GameObject mTestPlayPanel;
    public GameObject mStandardPlayButton;
    public GameObject mGachaponPanel;
    public GameObject mGetCoinsPanel;
    public GameObject mFreeGiftPanel;
    public GameObject[] mBottomPanelStuff;
    public Text mPriceText;
    public Text mTestText;
    public float mWaitDuration;
    public GameObject mTestChar;
    public int mTestRounds;
    public int mRoundsToTest;
    public bool mTestingActive;
    public SpawnTestPlayer mSpawner;

    private bool mPanelShown;
    private bool mGachaPonPanelShown;
    private bool mCoinPanelShown;
    private bool mFreeGiftPanelShown;
    public DateTime mTime;

    public Purchaser mPurchaser;

    public GameObject mTestCamera;


    public void Start()
    {
        // The saved count survives restarts; with nothing saved it starts at the full mTestRounds.
        mRoundsToTest = PlayerPrefs.GetInt("mRoundsToTest", mTestRounds);

        // On first launch the first offer is set five minutes ahead and saved, so later launches
        // keep that time. It is written and parsed in the invariant culture's date format.
        string nextTestPlay = PlayerPrefs.GetString("mNextTestPlay", DateTime.Now.AddMinutes(5).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("mNextTestPlay", nextTestPlay);
        mTime = DateTime.Parse(nextTestPlay, CultureInfo.InvariantCulture);
        // An offer time that has already passed, or is less than a second away, enables the trial
        // at once.
        if((mTime - DateTime.Now).TotalSeconds <= 1.0d)
        {
            mTestingActive = true;
        }
    }


    public void Update()
    {
        // Offers are checked only while dead and with the main menu panel showing.
        if (FSM.Instance.CurrentState == GameState.Dead && mMainMenuSkript.mMainMenuPanel.activeInHierarchy)
        {
            if ((mTime - DateTime.Now).TotalSeconds <= 1.0d)
            {
                mTestingActive = true;
            }

            // mPanelShown is only ever set, never cleared, in this class, so the panel is offered
            // at most once per lifetime of this component.
            if (!mTestPlayPanel.activeInHierarchy && mTestingActive && !mPanelShown)
            {
                // A full count means no trial has started, so a new character is picked. If none is
                // available, the count drops by one so that the next check takes the other branch.
                if (mRoundsToTest == mTestRounds)
                {
                    mTestChar = CharacterSelect.Instance.GetTestChar();
                    if(null == mTestChar)
                    {
                        mRoundsToTest = mTestRounds-1;
						Debug.Log(mRoundsToTest);
                        CloseTestPlayPanel();
                    }
                }
                else
                {
                    // A partly spent trial reuses the stored test index. Index 0 or 1 instead
                    // resets the count to full, so a new character is picked on the next check.
                    if(CharacterSelect.Instance.mTestCharIndex != 0 && CharacterSelect.Instance.mTestCharIndex != 1)
                    {
                        mTestChar = CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.mTestCharIndex];
                    }
                    else
                    {
                        mRoundsToTest = mTestRounds;
                    }
                }
				
                // Zero rounds left means the trial is used up. For example, with mTestRounds 3,
                // three calls to DeactivateTestPlayButton bring the count to 0, and the next menu
                // visit ends the trial.
                if (mRoundsToTest == 0 && FSM.Instance.CurrentState == GameState.Dead)
                {
                    // Nothing was hidden by this offer, so EndTesting keeps the panels as they are.
                    mCoinPanelShown = mGetCoinsPanel && mGetCoinsPanel.activeInHierarchy;
                    mGachaPonPanelShown = mGachaponPanel && mGachaponPanel.activeInHierarchy;
                    mFreeGiftPanelShown = mFreeGiftPanel && mFreeGiftPanel.activeInHierarchy;
                    EndTesting();
                }
                else if (null != mTestChar && mTestChar.GetComponent<PlayerBehaviour>().mName != CharacterNames.Random)
                {
                    mPanelShown = true;

                    // Without a Purchaser the price text shows the localized no-connection
                    // message.
                    if(mPurchaser)
                    {
                        mPriceText.text = mPurchaser.GetPriceString(mTestChar.GetComponent<PlayerBehaviour>().mName);
                    }
                    else
                    {
                        mPriceText.text = LanguageManager.Instance.GetTextValue(ConstantStrings.NoInternetConnection);
                    }
                    

                    string charName = string.Empty;

                    // NameDict maps the character's enum name to a localization key; names it
                    // lacks are shown as the raw enum name.
                    if(!ConstantStrings.NameDict.TryGetValue(mTestChar.GetComponent<PlayerBehaviour>().mName.ToString(), out charName))
                    {
                        charName = mTestChar.GetComponent<PlayerBehaviour>().mName.ToString();
                    }
                    else
                    {
                        charName = LanguageManager.Instance.GetTextValue(charName);
                    }
                    
                    mTestText.text = LanguageManager.Instance.GetTextValue("TryOut") + charName +"!";

                    if (mTestCamera != null)
                    {
                        mTestCamera.SetActive(true);
                    }

					Debug.Log("Show testplay panel");
                    mTestPlayPanel.SetActive(true);
                    // EndTesting is registered with the open-dialog tracker together with the
                    // panel.
                    CurrentOpenDialog.Instance.SetOpenDialog(mTestPlayPanel, EndTesting);

                    // Each panel's visibility is recorded here and restored by EndTesting.
                    if(mGetCoinsPanel)
                    {
                        mCoinPanelShown = mGetCoinsPanel.activeInHierarchy;
                        mGetCoinsPanel.SetActive(false);
                    }
                    if(mGachaponPanel)
                    {
                        mGachaPonPanelShown = mGachaponPanel.activeInHierarchy;
                        mGachaponPanel.SetActive(false); 
                    }
                    if(mFreeGiftPanel)
                    {
                        mFreeGiftPanelShown = mFreeGiftPanel.activeInHierarchy;
                        mFreeGiftPanel.SetActive(false);
                    }

                    // The standard play button and the bottom panel items stay hidden while the
                    // offer is open.
                    mStandardPlayButton.SetActive(false);
                    for (int i = 0; i < mBottomPanelStuff.Length; i++)
                    {
                        mBottomPanelStuff[i].SetActive(false);
                    }

                    // Spawns the preview player, which EndTesting destroys through
                    // mSpawner.mPlayer.
                    mSpawner.Spawn();
                }
            }
        }

    }

    public void TestOutLockedCharacter()
    {
        // Flags the currently selected character as being tested.
        CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.CharacterIndex].GetComponent<PlayerBehaviour>().MTesting = true;
    }

    public void DeactivateTestPlayButton()
    {
        // Selects the test character before flagging it, so TestOutLockedCharacter marks that one.
        CharacterSelect.Instance.CharacterIndex = CharacterSelect.Instance.mTestCharIndex;

        TestOutLockedCharacter();

        string eventName = "TestPlayUsed";
        Dictionary<string, object> eventData = new Dictionary<string, object>();
        // The event records the count before this round is subtracted.
        eventData.Add("Testing", mRoundsToTest);
        Analytics.CustomEvent(eventName, eventData);

        mRoundsToTest--;
        // Saved at once so the reduced count survives the scene load and restarts.
        PlayerPrefs.SetInt("mRoundsToTest", mRoundsToTest);

        GameObject.FindObjectOfType<GoToScript>().GoToScene1WithOutLoadingScreen();
    }

    public void CloseTestPlayPanel()
    {
        CurrentOpenDialog.Instance.CloseOpenDialog(mTestPlayPanel);
    }

    void EndTesting()
    {
        mRoundsToTest = -1;
        PlayerPrefs.SetInt("mRoundsToTest", mRoundsToTest);

        if(mTestCamera != null)
        {
            mTestCamera.SetActive(false);
        }

        // The next offer comes mWaitDuration seconds from now, so 3600 gives one hour. It is
        // stored in the invariant format that Start parses.
        PlayerPrefs.SetString("mNextTestPlay", DateTime.Now.AddSeconds(mWaitDuration).ToString(CultureInfo.InvariantCulture));
        mTime = DateTime.Now.AddSeconds(mWaitDuration);

        // This full count is what stays saved, so the next offer picks a fresh character.
        mRoundsToTest = mTestRounds;
        PlayerPrefs.SetInt("mRoundsToTest", mRoundsToTest);

        mTestingActive = false;

        mStandardPlayButton.SetActive(true);
        for (int i = 0; i < mBottomPanelStuff.Length; i++)
        {
            mBottomPanelStuff[i].SetActive(true);
        }
        // The optional panels go back to the visibility recorded when they were hidden.
        if(mGachaponPanel)
            mGachaponPanel.SetActive(mGachaPonPanelShown);
        if(mGetCoinsPanel)
            mGetCoinsPanel.SetActive(mCoinPanelShown);
        if(mFreeGiftPanel)
            mFreeGiftPanel.SetActive(mFreeGiftPanelShown);
        // The trialled character is marked not testable, and the trial flag on the selected
        // character is cleared.
        CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.mTestCharIndex].GetComponent<PlayerBehaviour>().Testable = false;
        CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.CharacterIndex].GetComponent<PlayerBehaviour>().MTesting = false;

        Destroy(mSpawner.mPlayer);
    }

    public void Buy()
    {
        // Looks up a Purchaser in the scene rather than using mPurchaser.
        GameObject.FindObjectOfType<Purchaser>().BuyCharacter(mTestChar.GetComponent<PlayerBehaviour>().mName);
		Debug.Log("Close Test play Panel 236");
        CloseTestPlayPanel();
    }
}
