/*
 * For an obstacle of type mType, turns a player collision into a stumble with feedback. It starts
 * the share-camera coroutine, passes Die and ReviveFunction to the revive prompt, vibrates, plays
 * the obstacle sound, spawns particles and frees the player rigidbody. Die reports the hop count
 * to the leaderboard, plus an achievement for water or train obstacles, only when the local user
 * is signed in.
 */
using UnityEngine;
using System.Collections;

public class DespawnerScript : MonoBehaviour
{

	public ObstacleType mType;
	public AudioSource mAudio;
	public GameObject mParticleEffect;
	public GameObject mParticleEffect2;
	GameObject player;

	public void Start() {
		// An AudioSource on the same object replaces any one set in the Inspector; without one,
		// the field keeps its assigned value.
		if (GetComponent<AudioSource>()) {
				mAudio = GetComponent<AudioSource>();
		}
	}

	public IEnumerator TakeScreenshotNow() {
		yield return new WaitForEndOfFrame();

		PlayerBehaviour pb = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<PlayerBehaviour>();
		Vector3 screenPos = Camera.main.WorldToScreenPoint(CharacterSelect.Instance.mActiveMonsterInstance.transform.position);

		// The rectangle is a third of the screen wide and 80% tall, starting a sixth of the width
		// left of the character and an eighth of the height below it. For example, on 1080x1920
		// with the character at (540, 900): width 360, height 1536, start (360, 660). Since
		// 660+1536 > 1920, startposy becomes 384.
		int width = Screen.width/3 ;
		int height = Mathf.CeilToInt(Screen.height*0.8f);
		float startposx = screenPos.x - Screen.width/6;
		float startposy = screenPos.y - Screen.height/8;

		if(startposy + height > Screen.height) {
			startposy = Screen.height - height;
		}

		if(startposx < 0) {
			startposx = 0;
		}

		if(FindObjectOfType<ActivateShareCam>()) {
			FindObjectOfType<ActivateShareCam>().mShareCam.SetActive(true);
		}
	}

	public void Die() {
		FSM.Instance.TriggerEvent(FSMEvent.die);
		if(Social.localUser.authenticated) {
			Social.ReportScore (Points.Instance.Steps, "YOUR_LEADERBOARD_ID", success =>{});
			if(mType == ObstacleType.water) {
				// Reporting progress 100 marks the achievement as fully completed.
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress ("YOUR_WATER_ACHIEVEMENT_ID", 100, suc => {});
			} else if(mType == ObstacleType.train) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress ("YOUR_TRAIN_ACHIEVEMENT_ID", 100, suc => {});	
			}
		}
	}

	public void ReviveFunction() {
		FSM.Instance.TriggerEvent(FSMEvent.revive);
		player.GetComponent<JumpingScript>().ReviveF();
		Debug.Log ("Revive");
	}

	public void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag.Equals ("Player") && FSM.Instance.CurrentState != GameState.Dead && FSM.Instance.CurrentState != GameState.Revivable) {
			player = collision.gameObject;
			
			StartCoroutine(TakeScreenshotNow());
			
			FSM.Instance.TriggerEvent(FSMEvent.stumble);
			Revive.Instance.ShowReviePrompt(Die, ReviveFunction);

			Vibration.mEnableVibration = true;
			Vibration.Vibrate(25);
			if(mAudio) {
				mAudio.Play ();
			}
			if(mParticleEffect) {
				// Winter scenery spawns mParticleEffect and other sceneries spawn
				// mParticleEffect2, both rotated like mParticleEffect and destroyed after 4
				// seconds. mParticleEffect2 spawns only when mParticleEffect is also assigned,
				// since that field is the gate.
				if(collision.gameObject.GetComponent<PlayerBehaviour>().mScenery == Scenery.winter) {
					GameObject particles = Instantiate(mParticleEffect, transform.position, mParticleEffect.transform.rotation);
					Destroy(particles, 4);
				} else {
					GameObject particles = Instantiate(mParticleEffect2, transform.position, mParticleEffect.transform.rotation);
					Destroy(particles, 4);
				}
			}

			// Clearing all constraints lets physics tumble the player freely after the hit.
			collision.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
		}
	}
}
