/*
 * MonoBehaviour behind the menu buttons for achievements, leaderboard and quests, and owner of two
 * indicator images that mark a new quest. Start turns the indicators on when the date saved under
 * "NewQuestAvailable" is before today. DeactivateQuestIndicators, which Quest.AcceptQuest and
 * CompleteQuest call, hides them and saves today's date. The Play Games paths authenticate first
 * when needed and open their UI only when that succeeds. ViewQuests opens QuestManager's own
 * panel, while OldViewQuests uses the Play Games quest UI and its accept and claim callbacks.
 */
using System;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using System.Globalization;

public class QuestStuff : MonoBehaviour
{
    public CoinParticles mCoinParticles;
    public Image mQuestIndicatorGPG;
    public Image mQuestIndicatorQuests;
    /// <summary>
    /// Holds the date last read from "NewQuestAvailable".
    /// </summary>
    public DateTime mTime;
    public GameObject mQuestPanel;

    public void Start()
    {
        // The fallback date lies in the past, so indicators show on first launch. Dates are
        // stored and read in the invariant culture's format, whatever the device's region.
        var savedDate = PlayerPrefs.GetString("NewQuestAvailable", "4/18/2000 3:43:55 PM");
        mTime = DateTime.Parse(savedDate, CultureInfo.InvariantCulture);
        // Only a stored date before today turns the indicators on; a date of today or later leaves
        // them as they were.
        if (mTime.Date < DateTime.Now.Date)
        {
            mQuestIndicatorGPG.enabled = true;
            mQuestIndicatorQuests.enabled = true;
        }
    }

    public void ShowAchievements()
    {
        // When the player is not signed in, the UI opens only if sign-in succeeds; on failure
        // nothing is shown.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            UnityEngine.Social.ShowAchievementsUI();
        }
        else
        {
            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    UnityEngine.Social.ShowAchievementsUI();
                }
            });
        }
    }

    public void ShowLeaderboard()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
        }
        else
        {
            UnityEngine.Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID_PLACEHOLDER");
                }
            });
        }
    }

    public void ViewQuests()
    {
        // Opens the local quest panel in place of the Play Games quest UI.
        QuestManager.Instance.ShowQuestPanel();
    }
    public void OldViewQuests()
    {
        // show the quest UI.
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            // Acceptance requests go to AcceptQuest and milestone claims to ClaimMilestone; any
            // other result is ignored.
            PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI(
                (uiResult, quest, milestone) =>
            {
                if (uiResult == QuestUiResult.UserRequestsQuestAcceptance)
                {
                    AcceptQuest(quest);
                }
                if (uiResult == QuestUiResult.UserRequestsMilestoneClaiming)
                {
                    ClaimMilestone(milestone);
                }
            });
        }
        else
        {
            UnityEngine.Social.localUser.Authenticate((success) =>
            {
                if (success)
                {
                    PlayGamesPlatform.Instance.Quests.ShowAllQuestsUI(
                        (uiResult, quest, milestone) =>
                    {
                        if (uiResult == QuestUiResult.UserRequestsQuestAcceptance)
                        {
                            AcceptQuest(quest);
                        }
                        if (uiResult == QuestUiResult.UserRequestsMilestoneClaiming)
                        {
                            ClaimMilestone(milestone);
                        }
                    });
                }
            });
        }
    }

    public void DeactivateQuestIndicators()
    {
        // Each image is checked first, so a scene that lacks one still has the other hidden.
        if (mQuestIndicatorGPG)
        {
            mQuestIndicatorGPG.enabled = false;
        }
        if (mQuestIndicatorQuests)
        {
            mQuestIndicatorQuests.enabled = false;
        }
        var savedDate = PlayerPrefs.GetString("NewQuestAvailable", "4/18/2000 3:43:55 PM");
        mTime = DateTime.Parse(savedDate, CultureInfo.InvariantCulture);
        // The date is written only when it differs from today, so repeated calls on the same day
        // leave the stored value unchanged.
        if (mTime.Date != DateTime.Now.Date)
        {
            PlayerPrefs.SetString("NewQuestAvailable", DateTime.Now.ToString(CultureInfo.InvariantCulture));
        }
    }

    void AcceptQuest(IQuest toAccept)
    {
        PlayGamesPlatform.Instance.Quests.Accept(toAccept, 
            (status, quest) =>
            {
                // The indicators are hidden only when the acceptance succeeds.
                if (status == QuestAcceptStatus.Success)
                {
                    DeactivateQuestIndicators();
                }
            });
    }

    void ClaimMilestone(IQuestMilestone toClaim)
    {
        PlayGamesPlatform.Instance.Quests.ClaimMilestone(toClaim,
            (status, quest, milestone) =>
            {
                if (status == QuestClaimMilestoneStatus.Success)
                {
                    // The milestone's reward bytes are decoded as UTF-8 JSON, and the "coins"
                    // field is parsed as an int, so {"coins":35} pays 35.
                    string rewardJson = Encoding.UTF8.GetString(quest.Milestone.CompletionRewardData);
                    JSONObject json = new JSONObject(rewardJson, -2, false, false);
                    var coins = int.Parse(json.GetField("coins").ToString());

                    Points.Instance.AddCoins(coins);

                    ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("YouEarned") + coins + LanguageManager.Instance.GetTextValue("Coins"), 2000);
                    if (mCoinParticles)
                    {
                        var coinParticle = GameObject.Instantiate(mCoinParticles.m35Particle, new Vector3(Camera.main.transform.position.x, 0, 0) + mCoinParticles.m35Particle.transform.position, mCoinParticles.m35Particle.transform.rotation);
                        GameObject.Destroy(coinParticle, 10);
                    }
                    DeactivateQuestIndicators();
                }
                else
                {
                    // On failure, the toast shows the quest name and the status name.
                    ToastMsg.ShowToastMsg(quest.Name + " > " + status.ToString(), 2000);
                }
            });
    }
}
