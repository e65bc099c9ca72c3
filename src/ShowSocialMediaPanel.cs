/*
 * After death, opens a social media panel once a stored show time has passed and the player has
 * not opted out. Opening it hides the play button, the gachapon, coin and gift panels, and the
 * bottom-panel elements. Closing it through the dialog tracker runs CloseSocialMediaPanelLogic,
 * which moves the time mWaitDuration days ahead and restores those elements. Buttons on the panel
 * open each service's app when it is installed, or its web page otherwise.
 */
using System;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using SmartLocalization;
using System.Globalization;

public class ShowSocialMediaPanel : MonoBehaviour
{

    public GameObject mSocialMediaPanel;

    public GameObject mTestPlayPanel;

    public GameObject mStandardPlayButton;
    public GameObject mGachaponPanel;
    public GameObject mGetCoinsPanel;
    public GameObject mFreeGiftPanel;
    public GameObject[] mBottomPanelStuff;
    bool mCoinPanelShown;

    [Tooltip("time in days")]
    public float mWaitDuration;
    public DateTime mTime;
    public bool mMayShowSocialMediaPanel;

    [Header("Texts")]
    public Text mHeaderText;
    public Text mDontShowAnymoreText;
    // Use this for initialization
    void Start()
    {
        // The default is mWaitDuration days from now, written back at once. With a wait of 2, the
        // first showing comes two days after first launch, not at first launch.
        string timerString = PlayerPrefs.GetString("mNextSocialMediaPanelShow", DateTime.Now.AddDays(mWaitDuration).ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetString("mNextSocialMediaPanelShow", timerString);
        mTime = DateTime.Parse(timerString, CultureInfo.InvariantCulture);
        // A missing key counts as allowed. DontShowAnymore stores 0, and that value is read at the
        // next Start.
        mMayShowSocialMediaPanel = PlayerPrefs.GetInt("mMayShowSocialMediaPanel", 1) == 1;
        mHeaderText.text = LanguageManager.Instance.GetTextValue("SocialMedia.Header");
        mDontShowAnymoreText.text = LanguageManager.Instance.GetTextValue("SocialMedia.DontShowAnymore");
    }

    // Update is called once per frame
    void Update()
    {
        if (FSM.Instance.CurrentState == GameState.Dead && !mTestPlayPanel.activeInHierarchy && mMayShowSocialMediaPanel && !mSocialMediaPanel.activeSelf)
        {
            // Checked every frame while dead; the panel and its dialog are registered once, until
            // closing moves mTime forward.
            if (((mTime - DateTime.Now).TotalSeconds <= 1))
            {
                mSocialMediaPanel.SetActive(true);
                CurrentOpenDialog.Instance.SetOpenDialog(
                       mSocialMediaPanel,
                       () => CloseSocialMediaPanelLogic());
                // The coin panel's own state (the menu above it may still be hidden) is saved
                // before hiding it so closing can restore it instead of always showing it.
                mCoinPanelShown = mGetCoinsPanel.activeSelf;
                mGetCoinsPanel.SetActive(false);
                mGachaponPanel.SetActive(false);
                mFreeGiftPanel.SetActive(false);
                mStandardPlayButton.SetActive(false);
                for (int i = 0; i < mBottomPanelStuff.Length; i++)
                {
                    mBottomPanelStuff[i].SetActive(false);
                }

            }
        }

    }

    public void CloseSocialMediaPanel()
    {
        CurrentOpenDialog.Instance.CloseOpenDialog(mSocialMediaPanel);
    }

    /// <summary>
    /// Moves the timer, in PlayerPrefs and in memory, mWaitDuration days ahead and shows the hidden
    /// menu elements again. The coin panel is set back to the state saved when the social media
    /// panel opened.
    /// </summary>
    public void CloseSocialMediaPanelLogic()
    {
        PlayerPrefs.SetString("mNextSocialMediaPanelShow", DateTime.Now.AddDays(mWaitDuration).ToString(CultureInfo.InvariantCulture));
        mTime = DateTime.Now.AddDays(mWaitDuration);
        mStandardPlayButton.SetActive(true);
        for (int i = 0; i < mBottomPanelStuff.Length; i++)
        {
            mBottomPanelStuff[i].SetActive(true);
        }
        mGachaponPanel.SetActive(true);
        mGetCoinsPanel.SetActive(mCoinPanelShown);
        mFreeGiftPanel.SetActive(true);
    }


    /// <summary>
    /// Asks the Android package manager for the package's launch intent. A null result, or an
    /// exception during the query, counts as not installed.
    /// </summary>
    public bool IsAppInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (Exception)
        {
        }
        // The Java references are released once the answer is known.
        unityPlayer.Dispose();
        currentActivity.Dispose();
        packageManager.Dispose();
        // Only a non-null intent needs disposing here; the other three references have already
        // been released.
        if (launchIntent == null)
            return false;
        launchIntent.Dispose();
        return true;
    }

    /// <summary>
    /// Opens the service's app link when its app package is installed and its web page otherwise.
    /// VisitFacebook and VisitInsta follow the same pattern.
    /// </summary>
    public void VisitTwitter()
    {

        if (IsAppInstalled("com.twitter.android"))
        {
            Application.OpenURL("twitter://user?user_id=1000000001");
        }
        else
        {
            Application.OpenURL("https://twitter.com/examplestudio");
        }

      
    }

    public void VisitFacebook()
    {
        if (IsAppInstalled("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/1000000000000002");
        }
        else
        {
            Application.OpenURL("https://facebook.com/1000000000000002");
        }

        
    }

    public void VisitInsta()
    {
        if (IsAppInstalled("com.instagram.android"))
        {
            Application.OpenURL("instagram://user?username=examplegame");
        }
        else
        {
            				Application.OpenURL("https://www.instagram.com/examplegame/" );
        }
    }

    /// <summary>
    /// The stored 0 blocks showings from the next Start on. In this session, closing still moves
    /// mTime mWaitDuration days ahead.
    /// </summary>
    public void DontShowAnymore()
    {
        PlayerPrefs.SetInt("mMayShowSocialMediaPanel", 0);
        CloseSocialMediaPanel();
    }

}
