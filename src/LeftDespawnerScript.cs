/*
 * Acts on the player entering this trigger: it frees the body's constraints, sends the stumble
 * event, starts the share-camera coroutine and opens the revive prompt. The prompt gets Die and
 * ReviveFunction as its two outcomes, and ReviveFunction uses the player stored on entry.
 */
using UnityEngine;
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class LeftDespawnerScript : MonoBehaviour {

    GameObject player;

    public void OnTriggerEnter(Collider other)
    {

        if (other.tag.Equals("Player"))
        {
            // Ignored once the state is Dead or Revivable, so entering again while the prompt is
            // open does nothing.
            if (FSM.Instance.CurrentState != GameState.Dead && FSM.Instance.CurrentState != GameState.Revivable) {
                player = other.gameObject;

                StartCoroutine (TakeScreenshotNow ());

                other.GetComponent<Rigidbody> ().constraints = RigidbodyConstraints.None;


                FSM.Instance.TriggerEvent (FSMEvent.stumble);

                Revive.Instance.ShowReviePrompt (Die, ReviveFunction);


                Vibration.mEnableVibration = true;
                // Vibration is switched on first, so the 25 vibration runs even if it was
                // disabled.
                Vibration.Vibrate (25);
            }
        }

    }



    public void Die() {
        FSM.Instance.TriggerEvent (FSMEvent.die);
        // The leaderboard report of Points.Instance.Steps is made only when signed in, and its
        // result is ignored.
        if (Social.localUser.authenticated) {
            Social.ReportScore (Points.Instance.Steps, "LEADERBOARD_ID_STEPS", (bool success) => {
            });
        }
    }

    public void ReviveFunction() {
        FSM.Instance.TriggerEvent (FSMEvent.revive);
        // This depends on player having been set in OnTriggerEnter.
        player.GetComponent<JumpingScript>().ReviveF ();
        Debug.Log ("Revive");
    }



    public IEnumerator TakeScreenshotNow()
    {
        // Wait for end of frame
        yield return new WaitForEndOfFrame();

        PlayerBehaviour pb = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>();
        Vector3 screenPos = Camera.main.WorldToScreenPoint(CharacterSelect.Instance.mActiveMonsterInstance.transform.position);
        int width = Screen.width/ 3;
        // The area is a third of the screen wide and 80% high, centred on the creature across,
        // starting an eighth of the screen below it, and kept inside the top and left edges.
        int height = Mathf.CeilToInt(Screen.height*0.8f);

        // For example, a 1920x1080 screen with the creature at (960, 300) gives width 640, height
        // 864 and start (640, 165); since 165 + 864 stays within 1080, no clamp applies.
        float startposx = screenPos.x - Screen.width/6;
        float startposy = screenPos.y - Screen.height/8;

        if (startposy + height > Screen.height) {
            startposy = Screen.height - height;
        }

        if (startposx < 0) {
            startposx = 0;
        }

        // After the frame has rendered, turns on the share camera of the first ActivateShareCam
        // found, if one exists.
        if (FindObjectOfType<ActivateShareCam>()) {
            FindObjectOfType<ActivateShareCam>().mShareCam.SetActive (true);
        }
    }
}
