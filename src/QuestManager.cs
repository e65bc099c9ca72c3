/*
 * Singleton MonoBehaviour that owns the quest array and the quest panel UI. Start localizes every
 * quest, loads its saved state, and picks the quest whose mActiveDay is today as mCurrentQuest. It
 * then fills the panel and the upcoming-quest icons, and resets the current quest when its saved
 * date is not today. AcceptQuest, ShowQuestPanel and RefreshTextValues work on mCurrentQuest, so
 * they rely on Start having set it. Quest objects call back through Instance for their index, the
 * progress bar and the completion panel.
 */
using System;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;

public class QuestManager : MonoBehaviour
{
    public Quest[] mQuests;
    public Quest mCurrentQuest;

    /// <summary>
    /// Set in Awake. A later instance destroys its own GameObject, so the first one wins.
    /// </summary>
    public static QuestManager Instance;

    public CoinParticles mCoinParticles;

    /// <summary>
    /// Quest Panel GUI
    /// </summary>

    [Header("GUI Stuff")]
    public GameObject mQuestPanel;

    public Image mQuestIcon;
    public Image mQuestBanner;
    public Text mQuestTitle;
    public Text mQuestText;
    public Text mTodaysQuest;
    public Image mProgressBar;
    public Text mProgressText;
    public GameObject mAcceptButton;
    public Image[] mNextQuestIcons;

    [Header("GUI Stuff - QuestComplete")]
    public GameObject QuestCompletePanel;

    public Image mQuestIconQC;
    public Text mQuestTitleQC;
    public Text mQuestCompleteQC;
    public AnimationClip mAnimationClip;
    /// <summary>
    /// The bar that Quest.ReportProgress and Start update; it is a separate field from
    /// mProgressBar, which the panel fills.
    /// </summary>
    public Image mProgressbar;

    void Awake()
    {
        if (Instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            Instance = this;
        }
    }

    /// <summary>
    /// Linear search by reference over Instance's array, not this object's; returns the first match
    /// or -1.
    /// </summary>
    public int GetIdexByQuest(Quest quest)
    {
        for (var i = 0; i < Instance.mQuests.Length; i++)
        {
            if (Instance.mQuests[i] == quest)
                return i;
        }

        return -1;
    }

    public void Start()
    {
        for (var i = 0; i < mQuests.Length; i++)
        {
            // Runs on every loop pass before the texts are read, using the saved language or "en"
            // when none is stored.
            LanguageManager.Instance.ChangeLanguage(PlayerPrefs.GetString("SelectedLanguage", "en"));

            // Keys are built from the index, so quest 2 reads "Quest.Name2" and "Quest.Text2".
            mQuests[i].mName = LanguageManager.Instance.GetTextValue("Quest.Name" + i);
            mQuests[i].mQuestText = LanguageManager.Instance.GetTextValue("Quest.Text" + i);
            // A missing key falls back to DateTime.MinValue, whose date never equals today, so a
            // quest never accepted or completed gets reset below.
            mQuests[i].mLastCompleted = PlayerPrefs.GetString("QuestmLastCompleted" + i, DateTime.MinValue.ToString(CultureInfo.InvariantCulture));
            mQuests[i].Init(i);
            // If several quests share today's weekday, the last one in the array wins.
            if (mQuests[i].mActiveDay == DateTime.Now.DayOfWeek)
            {
                mCurrentQuest = mQuests[i];
            }
            // This block runs on every pass once a match exists, so the UI ends up showing
            // whichever quest mCurrentQuest holds after the final pass.
            if (mCurrentQuest != null)
            {
                mQuestIcon.sprite = mCurrentQuest.mIcon;
                mQuestIconQC.sprite = mCurrentQuest.mIcon;
                mQuestBanner.sprite = mCurrentQuest.mBanner;
                mQuestTitle.text = mCurrentQuest.mName;
                mQuestText.text = mCurrentQuest.mQuestText;
                mQuestTitleQC.text = mCurrentQuest.mName;
                mQuestCompleteQC.text = LanguageManager.Instance.GetTextValue("Quest.QuestComplete");
                mTodaysQuest.text = LanguageManager.Instance.GetTextValue("Quest.TodaysQuest");
                var idx = GetIdexByQuest(mCurrentQuest);
                for (var j = 0; j < mNextQuestIcons.Length; j++)
                {
                    // Indices wrap modulo 7: with idx 5 and three icons, they show quests 6, 0 and
                    // 1.
                    mNextQuestIcons[j].sprite = mQuests[(idx + 1 + j) % 7].mIcon;
                }
            }
        }
        mAcceptButton.GetComponentInChildren<Text>(true).text = LanguageManager.Instance.GetTextValue("Quest.Accept");

        // mLastCompleted is stored with DateTime.ToString and read back with DateTime.Parse under
        // the invariant culture. If no quest matches today, mCurrentQuest is null here.
        DateTime lastCompleted = DateTime.Parse(mCurrentQuest.mLastCompleted, CultureInfo.InvariantCulture);
        // Only the date parts are compared, so a quest accepted or completed yesterday is cleared
        // today, both in memory and in PlayerPrefs.
        if (lastCompleted.Date != DateTime.Now.Date)
        {
            Debug.Log("Reset quest stuff");
            mCurrentQuest.mQuestCompleted = false;
            mCurrentQuest.mQuestAccepted = false;
            mCurrentQuest.mProgress = 0;
            PlayerPrefs.SetInt("QuestCompleted" + Instance.GetIdexByQuest(mCurrentQuest), 0);
            PlayerPrefs.SetInt("QuestAccepted" + Instance.GetIdexByQuest(mCurrentQuest), 0);
            PlayerPrefs.SetInt("QuestProgress" + Instance.GetIdexByQuest(mCurrentQuest), 0);
        }
        // When the field is not assigned, the bar is found by the "QuestProgressBar" tag.
        if (null == mProgressbar)
        {
            mProgressbar = GameObject.FindGameObjectWithTag("QuestProgressBar").GetComponent<Image>();
        }
        mProgressbar.fillAmount = (float) mCurrentQuest.mProgress / mCurrentQuest.mCompleteProgress;
    }

    /// <summary>
    /// Rebuilds the visible strings from the same keys Start uses, indexed by the current quest's
    /// position.
    /// </summary>
    public void RefreshTextValues()
    {
        mQuestCompleteQC.text = LanguageManager.Instance.GetTextValue("Quest.QuestComplete");
        mTodaysQuest.text = LanguageManager.Instance.GetTextValue("Quest.TodaysQuest");
        mQuestTitle.text = LanguageManager.Instance.GetTextValue("Quest.Name" + GetIdexByQuest(mCurrentQuest));
        mQuestText.text = LanguageManager.Instance.GetTextValue("Quest.Text" + GetIdexByQuest(mCurrentQuest));
        mQuestTitleQC.text = LanguageManager.Instance.GetTextValue("Quest.Name" + GetIdexByQuest(mCurrentQuest));
        
        mAcceptButton.GetComponentInChildren<Text>(true).text = LanguageManager.Instance.GetTextValue("Quest.Accept");
    }
    public void AcceptQuest()
    {
        if (mCurrentQuest != null)
        {
            mCurrentQuest.AcceptQuest();
            // The button is hidden right after accepting; ShowQuestPanel hides it too while the
            // quest is accepted or completed.
            mAcceptButton.SetActive(false);
            // Reminders are on when the preference has never been set.
            if (PlayerPrefs.GetInt("ShowNotifications", 1) == 1)
            {
                //Cancel possible old notification
                UTNotifications.Manager.Instance.CancelNotification(3);

                //Create new notification for next question.
                DateTime now = DateTime.Now;
                // The reminder falls at a fixed time on today's date and uses id 3, the same id
                // Quest.CompleteQuest cancels.
                DateTime notificationTime = new DateTime(now.Year, now.Month, now.Day, 19, 58, 17);
                UTNotifications.Manager.Instance.ScheduleNotification(notificationTime,
                    LanguageManager.Instance.GetTextValue("Notification.QuestTimeTitle"),
                    LanguageManager.Instance.GetTextValue("Notification.QuestTime"), 3, null, "questtime");
            }
        }
    }

    public void ShowQuestPanel()
    {
        mQuestPanel.SetActive(true);
        CurrentOpenDialog.Instance.SetOpenDialog(mQuestPanel, delegate() { });
        // The panel shows progress both as a fill and as text, for example 3 of 10 gives 0.3 and
        // "3/10".
        mProgressBar.fillAmount = (float) mCurrentQuest.mProgress / mCurrentQuest.mCompleteProgress;
        mProgressText.text = mCurrentQuest.mProgress + "/" + mCurrentQuest.mCompleteProgress;
        FindObjectOfType<SettingsShowLogic>().HideGooglePlayGames();

        // This method only hides the button and leaves it as it was otherwise.
        if (mCurrentQuest.mQuestAccepted || mCurrentQuest.mQuestCompleted)
        {
            mAcceptButton.SetActive(false);
        }
    }

    public void HideQuestPanel()
    {
        CurrentOpenDialog.Instance.CloseOpenDialog(mQuestPanel);
    }
}
