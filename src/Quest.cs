/*
 * A serializable quest record whose progress, accepted flag and completed flag are kept in
 * PlayerPrefs under keys ending in the quest's position in QuestManager.Instance.mQuests. Init
 * loads them, AcceptQuest makes this quest the only accepted one, and ReportProgress adds progress
 * only while this is the accepted current quest. ReportProgress calls CompleteQuest once the
 * target is reached, which pays mReward coins, plays effects and saves the time. The index is
 * looked up by reference on every call, so the quest must be an element of that array.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Globalization;

[System.Serializable]
public class Quest
{
    public string mName;
    public string mQuestText;
    public int mProgress;
    public int mCompleteProgress;
    public int mReward;
    public Sprite mBanner;
    public Sprite mIcon;
    public DayOfWeek mActiveDay;
    /// <summary>
    /// Filled by QuestManager.Start from the "QuestmLastCompleted" key in invariant-culture format;
    /// the methods here write that key but leave this field as it was.
    /// </summary>
    public string mLastCompleted;
    public bool mQuestAccepted;
    public bool mQuestCompleted;

    public void Init(int index)
    {
        // Missing keys read as 0, so a fresh install starts with no progress and both flags false;
        // the flags are stored as 1 or 0.
        mProgress = PlayerPrefs.GetInt("QuestProgress" + index, 0);
        mQuestAccepted = PlayerPrefs.GetInt("QuestAccepted" + index, 0) == 1;
        mQuestCompleted = PlayerPrefs.GetInt("QuestCompleted" + index, 0) == 1;
    }

    public void AcceptQuest()
    {
        mQuestAccepted = true;
        // A quest that is not in mQuests gets -1, and its keys then end in "-1".
        int index = QuestManager.Instance.GetIdexByQuest(this);
        PlayerPrefs.SetInt("QuestAccepted" + index, 1);
        PlayerPrefs.SetInt("QuestProgress" + index, 0);

        // reset all other quests
        for (var i = 0; i < QuestManager.Instance.mQuests.Length; i++)
        {
            if (index == i)
                continue;
            // Other quests are cleared in memory and in PlayerPrefs alike, so after this loop at
            // most one quest is accepted.
            QuestManager.Instance.mQuests[i].mQuestAccepted = false;
            PlayerPrefs.SetInt("QuestAccepted" + i, 0);
        }

        Analytics.CustomEvent("QuestAccepted" + index, new Dictionary<string, object>() { { "Accepted", 1 } });
        // Deactivate quest indicators
        if (GameObject.FindObjectOfType<QuestStuff>())
        {
            GameObject.FindObjectOfType<QuestStuff>().DeactivateQuestIndicators();
        }

        // Accepting writes the same timestamp key as completing; QuestManager.Start resets the
        // current quest when that date is not today.
        PlayerPrefs.SetString("QuestmLastCompleted" + QuestManager.Instance.GetIdexByQuest(this), DateTime.Now.ToString(CultureInfo.InvariantCulture));
    }

    public void CompleteQuest()
    {
        mQuestAccepted = false;
        var idx = QuestManager.Instance.GetIdexByQuest(this);
        PlayerPrefs.SetInt("QuestAccepted" + idx, 0);
        PlayerPrefs.SetInt("QuestCompleted" + idx, 1);

        Analytics.CustomEvent("QuestCompleted" + idx, new Dictionary<string, object>() { { "Completed", 1 } });

        mQuestCompleted = true;
        // Clamps to the target, so a last report that overshoots to 12 of 10 still shows as 10.
        mProgress = mCompleteProgress;
        Points.Instance.AddCoins(mReward);

        ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("YouEarned") + mReward + LanguageManager.Instance.GetTextValue("Coins"), 2000);
        if (QuestManager.Instance.mCoinParticles)
        {
            var coinParticle = GameObject.Instantiate(QuestManager.Instance.mCoinParticles.m35Particle, new Vector3(Camera.main.transform.position.x, 0, 0) + QuestManager.Instance.mCoinParticles.m35Particle.transform.position, QuestManager.Instance.mCoinParticles.m35Particle.transform.rotation);
            GameObject.Destroy(coinParticle, 10);
        }
        if (GameObject.FindObjectOfType<QuestStuff>())
        {
            GameObject.FindObjectOfType<QuestStuff>().DeactivateQuestIndicators();
        }

        PlayerPrefs.SetString("QuestmLastCompleted" + QuestManager.Instance.GetIdexByQuest(this), DateTime.Now.ToString(CultureInfo.InvariantCulture));
        QuestManager.Instance.QuestCompletePanel.GetComponent<Animation>().Play (QuestManager.Instance.mAnimationClip.name);
        // Cancels the reminder that QuestManager.AcceptQuest schedules under id 3.
        UTNotifications.Manager.Instance.CancelNotification(3);
    }

    public void ReportProgress(int amount)
    {
        if (mQuestAccepted && this == QuestManager.Instance.mCurrentQuest)
        {
            mProgress += amount;
            // Cast to float before dividing: 3 of 10 gives 0.3, where integer division would give
            // 0.
            QuestManager.Instance.mProgressbar.fillAmount = (float) mProgress / mCompleteProgress;
            PlayerPrefs.SetInt("QuestProgress" + QuestManager.Instance.GetIdexByQuest(this), mProgress);
            // A target of 0 never completes. CompleteQuest clears mQuestAccepted, so the check
            // above ignores any later reports.
            if (mProgress >= mCompleteProgress && mCompleteProgress > 0)
            {
                CompleteQuest();
            }
        }
    }
}
