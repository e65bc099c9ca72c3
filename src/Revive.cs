using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Offers one ad-paid revive per run. Instance is overwritten by each new Awake.
/// </summary>
public class Revive : MonoBehaviour
{
    public static Revive Instance;
    System.Action dieFcn, reviveFcn;
    public GameObject revivePrompt;
    bool alreadyRevived = false;
    public Button yesButton;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowReviePrompt(System.Action die, System.Action reviveFunction)
    {
        dieFcn = die;
        reviveFcn = reviveFunction;

        // After a revive has been used, the next death skips the prompt and fires the die event
        // directly.
        if (!alreadyRevived)
        {
            revivePrompt.SetActive(true);

            if (!Advertisement.IsReady("rewardedVideo"))
            {
                // The prompt still shows, but Yes is disabled while no rewarded video is ready.
                yesButton.interactable = false;
            }
            else
            {
                yesButton.interactable = true;
            }
        }
        else
        {
            FSM.Instance.TriggerEvent(FSMEvent.die);
            // This death ends the run as Die does, so the next run can revive again.
            alreadyRevived = false;
        }
    }

    public void Die()
    {
        dieFcn();
        // Dying resets the flag, so the next run can revive again.
        alreadyRevived = false;
    }

    public void ReviveF()
    {
        WatchVideo();
    }

    public void WatchVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            Die();
        }
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            // Only a fully watched video revives. Skipped or failed shows the prompt again with a
            // message and calls neither callback.
            case ShowResult.Finished:
                reviveFcn();
                alreadyRevived = true;
                break;
            case ShowResult.Skipped:
                ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("Error:VideoCancelled"), 2000);
                revivePrompt.SetActive(true);
                break;
            case ShowResult.Failed:
                ToastMsg.ShowToastMsg(LanguageManager.Instance.GetTextValue("Error:VideoCanNotBeShown"), 2000);
                revivePrompt.SetActive(true);
                break;
        }
    }
}
