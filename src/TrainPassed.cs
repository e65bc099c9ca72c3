/*
 * When the player's collider enters this trigger, increments a Play Games event if the user is
 * signed in and reports one unit of progress to the quest at index 5.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;

public class TrainPassed : MonoBehaviour {


    public void OnTriggerEnter(Collider other)
    {
        if (other.tag.Equals("Player"))
        {
            if (Social.localUser.authenticated)
            {
                PlayGamesPlatform.Instance.Events.IncrementEvent("YOUR_TRAIN_DODGED_EVENT_ID", 1);
            }

            QuestManager.Instance.mQuests[5].ReportProgress(1);
        }        
    }
}
