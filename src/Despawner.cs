/*
 * Handles the player hitting this collider. Unless the game is already dead or revivable, it
 * remembers the player, starts the share-camera coroutine, moves the FSM to stumble, and hands Die
 * and ReviveFunction to the revive prompt as its two outcomes.
 */
using UnityEngine;
using System.Collections;

public class Despawner : MonoBehaviour {

	private GameObject player;

	public void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag.Equals ("Player") && FSM.Instance.CurrentState != GameState.Dead && FSM.Instance.CurrentState != GameState.Revivable) {

			player = collision.gameObject;
			StartCoroutine(TakeScreenshotNow());
			
				FSM.Instance.TriggerEvent(FSMEvent.stumble);
				Revive.Instance.ShowReviePrompt(Die, ReviveFunction);
		}
	}

	public void Die() {
		FSM.Instance.TriggerEvent(FSMEvent.die);
	}

	public void ReviveFunction() {
		FSM.Instance.TriggerEvent(FSMEvent.revive);
		// player is set only in OnCollisionEnter, so ReviveFunction relies on a collision having
		// happened first.
		player.GetComponent<JumpingScript>().ReviveF();
		Debug.Log ("Revive");
	}

	public IEnumerator TakeScreenshotNow() {
		// Waiting for the end of the frame turns the share camera on only after the current frame
		// has finished rendering.
		yield return new WaitForEndOfFrame();
		
		PlayerBehaviour pb = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>();
		if(FindObjectOfType<ActivateShareCam>()) {
				FindObjectOfType<ActivateShareCam>().mShareCam.SetActive(true);
		}
	}

}
