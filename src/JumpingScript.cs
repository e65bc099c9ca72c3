/*
 * Drives the player creature. Each landing on Ground calls Jump, which picks a fly clip, plays a
 * sound and applies an impulse scaled by mJumpStepSize and the shared speed factor, then reports
 * steps, quests and Play Games events. Update and FixedUpdate follow the FSM game state: they
 * freeze and restore velocity across pauses and scale the step-size UI while the creature falls.
 * IncreaseJump and DecreaseJump set the step size for the next landing. Die runs the round
 * bookkeeping and then the death routine chosen by mDieingBehaviour; ReviveF and Reset undo a
 * death.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class JumpingScript : MonoBehaviour {

	public Rigidbody mRigidbody;
	public Text mStepSizeMonitor;
	public float mJumpHeight;
	public int mJumpStepSize;
	private RainbowScrpt mRBS;
	private bool mAfterStart;
	private float mDieingTime;
	private Text mTachometer;

	public GameObject[] mParticleEffect;
	public Vector3 mParticleEmitPosition;

	[Header("Sound")]
	public AudioSource mAudioSource;
	public AudioClip mJumpSound;
	public AudioClip mDieSound;

	private bool mDied;

	// Animation
	[Header("Animation")]
	public Animation mAnimation;
	public AnimationClip mFlyAnimation;
	public AnimationClip mFlyAnimation2;
	public AnimationClip mFlyAnimation3;
	public AnimationClip mTakeOffAnimation;
	public AnimationClip mIdleAnimation;
	/// <summary>
	/// This is the clip resumed after a pause. It is updated whenever Jump or a ground trigger
	/// crossfades.
	/// </summary>
	private AnimationClip mCurrAnimationClip;
	public float mFlyAnimSpeed;

	public Transform mMixingPlace;
	public Transform mMixingPlace2;
	/// <summary>
	/// Holds the velocity saved on entering Pause. Vector3.zero means nothing is stored yet.
	/// </summary>
	public Vector3 mVelocityOnPause;
	public Dieing mDieingBehaviour;
	private bool mAlreadyNotMoving;


	/// <summary>
	/// Holds the x position of the last jump, which ReviveF returns the player to.
	/// </summary>
	public float mLastJumpPos;
	private float mLastJumpTime = -1;

	public string mKilledBy = "startvalue";

	/// <summary>
	/// Minimum gap between jumps at speed factor 1. Jump divides it by the current factor.
	/// </summary>
	public float mJumpTimeDiff =  0.01f;

	/// <summary>
	/// Counts jumps down; each time it reaches zero the speed is raised and the count restarts at
	/// 10.
	/// </summary>
	public int mJumpCountTilSpeedRaise = 10;

	public float mCrossFadeTime = 0.1f;

	public void Start () {
		


		//Get Animation
		if (mAnimation == null) {
			mAnimation = GetComponent<Animation>();
		}

		if (mRigidbody == null) {
			mRigidbody = GetComponent<Rigidbody> ();
		}

		if (mFlyAnimation) {
			// Each clip is put on layer 1 and, if mixing transforms are set, limited to those
			// transforms and their children. The same setup repeats below: fly clips run at
			// mFlyAnimSpeed, take-off and idle at speed 1.
			mAnimation [mFlyAnimation.name].layer = 1;
			if (mMixingPlace != null) {
				mAnimation [mFlyAnimation.name].AddMixingTransform (mMixingPlace);
			}

			if (mMixingPlace2 != null) {
				mAnimation [mFlyAnimation.name].AddMixingTransform (mMixingPlace2);
			}

			mAnimation [mFlyAnimation.name].speed = mFlyAnimSpeed;
		}


		if (mFlyAnimation2) {
			mAnimation [mFlyAnimation2.name].layer = 1;
			if (mMixingPlace != null) {
				mAnimation [mFlyAnimation2.name].AddMixingTransform (mMixingPlace);
			}
			if (mMixingPlace2 != null) {
				mAnimation [mFlyAnimation2.name].AddMixingTransform (mMixingPlace2);
			}
			mAnimation [mFlyAnimation2.name].speed = mFlyAnimSpeed;
		}


		if (mFlyAnimation3) {
			mAnimation [mFlyAnimation3.name].layer = 1;
			if (mMixingPlace != null) {
				mAnimation [mFlyAnimation3.name].AddMixingTransform (mMixingPlace);
			}
			if (mMixingPlace2 != null) {
				mAnimation [mFlyAnimation3.name].AddMixingTransform (mMixingPlace2);
			}
			mAnimation [mFlyAnimation3.name].speed = mFlyAnimSpeed;
		}

		if (mTakeOffAnimation) {
			mAnimation [mTakeOffAnimation.name].layer = 1;
			if (mMixingPlace != null) {
				mAnimation [mTakeOffAnimation.name].AddMixingTransform (mMixingPlace);
			}
			if (mMixingPlace2 != null) {
				mAnimation [mTakeOffAnimation.name].AddMixingTransform (mMixingPlace2);
			}
			mAnimation [mTakeOffAnimation.name].speed = 1f;
		}

		if (mIdleAnimation) {
			mAnimation [mIdleAnimation.name].layer = 1;
			if (mMixingPlace != null) {
				mAnimation [mIdleAnimation.name].AddMixingTransform (mMixingPlace);
			}
			if (mMixingPlace2 != null) {
				mAnimation [mIdleAnimation.name].AddMixingTransform (mMixingPlace2);
			}
			mAnimation [mIdleAnimation.name].speed = 1f;
		}

		mCurrAnimationClip = mFlyAnimation;

		mRBS = GetComponent<RainbowScrpt> ();

		// Searches every Text in the scene by name. If several are called Tachometer, the last one
		// found is used.
		Text[] uiTexts = FindObjectsOfType<Text>();
		for (int i = 0; i < uiTexts.Length; i++) {
			if(uiTexts[i].name.Equals("Tachometer")) {
				mTachometer = uiTexts[i];
			}
		}

		if (GetComponent<AudioSource>()) {
			mAudioSource = GetComponent<AudioSource>();
		}
	}

	/// <summary>
	/// Freezes the depth position and the rotation again.
	/// </summary>
	public void Reset() {
		mDied = false;
		// Assigning rather than OR-ing first drops the free rotation left by a death routine
		// before rotation is frozen again.
		mRigidbody.constraints = RigidbodyConstraints.FreezePositionZ;
		mRigidbody.constraints |= RigidbodyConstraints.FreezeRotation;
		mAlreadyNotMoving = false;
		mRigidbody.velocity = mRigidbody.velocity + new Vector3(0,0.1f, 0);
	}

	public void ReviveF() {
		Reset ();
		// Puts the player back at the last jump's x, 4 units up, on the z = 0 plane and upright,
		// and moves the revive object 12 units ahead.
		transform.position = new Vector3 (mLastJumpPos, 4, 0);
		transform.rotation = Quaternion.Euler (0, 0, 0);
		Revive.Instance.transform.position = new Vector3 (
			mLastJumpPos + 12, 
			Revive.Instance.transform.position.y,
			Revive.Instance.transform.position.z);
	}

	public void Update () {

		if (mStepSizeMonitor) {
			mStepSizeMonitor.text = mJumpStepSize.ToString ();
		}

		if (FSM.Instance.CurrentState == GameState.Pause) {
			// The velocity is stored only on the first paused frame, and the body is then held
			// still without gravity. Clearing mAfterStart lets the Playing branch restore it
			// later.
			if (mVelocityOnPause == Vector3.zero) {
				mVelocityOnPause = mRigidbody.velocity;	
				mRigidbody.useGravity = false;
				mRigidbody.velocity = Vector3.zero;
				mAfterStart = false;
			}

			Scene activeScene = SceneManager.GetActiveScene();
			// While paused, the animation keeps running only in the Shop and Gachapon scenes.
			if (!activeScene.name.Equals("Shop") &&
				!SceneManager.GetActiveScene().name.Equals("Gachapon")
			) {
				mAnimation.Stop ();
			}
		} else if (FSM.Instance.CurrentState == GameState.Playing && !mAfterStart) {
			mRigidbody.useGravity = true;
			mRigidbody.velocity = mVelocityOnPause;
			mAfterStart = true;
			mVelocityOnPause = Vector3.zero;
			mAnimation.CrossFade (mCurrAnimationClip.name, mCrossFadeTime);
		}

		if (mDied && mDieingBehaviour == Dieing.FlyAway) {
			// This waits one second after a FlyAway death. eulerAngles.z lies in 0–360, so a value
			// below 2 means nearly unrotated; after being set to -75 it reads 285 and is left
			// alone.
			if(mDieingTime + 1 < Time.time) {
				Vector3 angles = transform.rotation.eulerAngles;
				if (angles.z < 2) {
					transform.rotation = Quaternion.Euler (new Vector3 (0, 0, -75));
				}
			}

		}

		if (mTachometer) {
			// Shows the height rounded to one decimal, e.g. a y of 3.46 gives 3.5.
			mTachometer.text = Math.Round (transform.position.y, 1).ToString ();
		}

	}

	public void OnTriggerEnter(Collider other) {
		if (other.tag.Equals("Ground")) {
			// Reaching Ground while falling blends to the take-off clip.
			if (mRigidbody.velocity.y < 0) {
				mAnimation.CrossFade (mTakeOffAnimation.name, mCrossFadeTime);
				mCurrAnimationClip = mTakeOffAnimation;
			}
		}
	}

	public void OnTriggerExit(Collider other) {
		if (other.tag.Equals("Ground")) {
			// Leaving Ground while rising hides the last-jump indicator through a coroutine
			// started on this object.
			if (mRigidbody.velocity.y > 0) {
				StartCoroutine (StepsizeUIController.Instance.DeactivateLastJumpIndicator ());
			}
		}
	}

	 



	public void Jump() {

		// Blocks double jumps. For example, mJumpTimeDiff 0.01 at speed factor 2 needs 0.005 s
		// since the last jump; mLastJumpTime starts at -1, so the first call passes.
		if (Time.time > mLastJumpTime + (mJumpTimeDiff / SpeedScript.Instance.mSpeedFactor)) {
			
			// Chooses uniformly among the assigned fly clips: three when clips 2 and 3 exist, two
			// with only clip 2, otherwise clip 1. A clip 3 without a clip 2 is never used.
			if (mFlyAnimation3 && mFlyAnimation2) {
				int randomInt = UnityEngine.Random.Range (0, 3);

				if (randomInt == 0) {
					mAnimation.CrossFade (mFlyAnimation.name, mCrossFadeTime);
					mCurrAnimationClip = mFlyAnimation;
				} else if (randomInt == 1) {
					mAnimation.CrossFade (mFlyAnimation2.name, mCrossFadeTime);
					mCurrAnimationClip = mFlyAnimation2;
				} else {
					mAnimation.CrossFade (mFlyAnimation3.name, mCrossFadeTime);
					mCurrAnimationClip = mFlyAnimation3;
				}
			} else if (mFlyAnimation2) {
				int randomInt = UnityEngine.Random.Range (0, 2);

				if (randomInt == 0) {
					mAnimation.CrossFade (mFlyAnimation.name, mCrossFadeTime);
					mCurrAnimationClip = mFlyAnimation;
				} else {
					mAnimation.CrossFade (mFlyAnimation2.name, mCrossFadeTime);
					mCurrAnimationClip = mFlyAnimation2;
				}
			} else {
				mAnimation.CrossFade (mFlyAnimation.name, mCrossFadeTime);
				mCurrAnimationClip = mFlyAnimation;	
			}

			mAudioSource.Stop ();
			mAudioSource.clip = mJumpSound;
			mAudioSource.Play ();

			if (mRBS != null) {
				mRBS.StartRainbow ();
			}

			// A step size of 0 jumps as 2.
			if (mJumpStepSize == 0) {
				mJumpStepSize = 2;
			}

			// The counter is decremented before the check, so with the default of 10 it is the
			// tenth jump that raises the speed.
			if (--mJumpCountTilSpeedRaise == 0) {
				SpeedScript.Instance.RaiseSpeed ();
				mJumpCountTilSpeedRaise = 10;
			}

			// The horizontal impulse grows linearly with the speed factor and the vertical one
			// with its square root. For example, step 2, factor 4 and mJumpHeight 10 give (800,
			// 20, 0).
			Vector3 jumpForce = new Vector3 (
				              mJumpStepSize * 100 * SpeedScript.Instance.mSpeedFactor,
				              mJumpHeight * Mathf.Sqrt (SpeedScript.Instance.mSpeedFactor),
				              0);
			// Zeroing the velocity first makes every jump arc the same, whatever the body was
			// doing when it landed.
			mRigidbody.velocity = Vector3.zero;
			mRigidbody.AddForce (jumpForce, ForceMode.Impulse);
			mLastJumpTime = Time.time;
			mLastJumpPos = transform.position.x;

			Points.Instance.IncreaseStep ();

			// Each assigned effect spawns at the emit offset and is destroyed after 4 seconds;
			// empty slots are skipped.
			for (int i = 0; i < mParticleEffect.Length; i++) {
				if (mParticleEffect [i]) {
					GameObject effect = Instantiate (
						               mParticleEffect [i],
						               transform.position + mParticleEmitPosition, 
						               mParticleEffect [i].transform.rotation);
					Destroy (effect, 4f);
				}
			}

			// Every jump counts for quest 2. Step size 1 also counts for quest 1 and step size 3
			// for quest 4, each with its Play Games event when signed in.
			QuestManager.Instance.mQuests[2].ReportProgress(1);

			if (mJumpStepSize == 1) {

				if (Social.localUser.authenticated) {
					PlayGamesPlatform.Instance.Events.IncrementEvent(
						"EVENT_ID_LITTLE_JUMPER", 1);
				}

				QuestManager.Instance.mQuests[1].ReportProgress(1);
			} else if(mJumpStepSize == 3) {

				if (Social.localUser.authenticated) {
					PlayGamesPlatform.Instance.Events.IncrementEvent(
						"EVENT_ID_HIGH_JUMPER", 1);
				}

				QuestManager.Instance.mQuests[4].ReportProgress(1);

			}

		} else {
			Debug.LogWarning ("DoubleJump not allowed");
		}
	}


	public void OnCollisionEnter(Collision collision) {

		if (FSM.Instance.CurrentState == GameState.Playing) {
			if (collision.gameObject.tag.Equals ("Ground")) {

				// A contact whose normal points 0.1 or more toward negative x blocks the jump, but
				// exactly two contacts jump anyway.
				bool canJump = true;
				foreach (ContactPoint contact in collision.contacts) {	
					if (contact.normal.x <= -0.1f) {
						canJump = false;
						break;
					}
				}

				if (canJump || collision.contacts.Length == 2) {
					Jump ();
					StepsizeUIController.Instance.SetScaleToOne ();
					// The indicator gets the step size after Jump has run, so a 0 shows as 2.
					StepsizeUIController.Instance.IndicateLastJump (mJumpStepSize);
				}

			}

			// EvilGround records its object name as the cause of death for analytics.
			if (collision.gameObject.tag.Equals ("EvilGround")) {
				mKilledBy = collision.gameObject.name;
				Die ();
			}
		} else if (FSM.Instance.CurrentState == GameState.Dead) {
			Die ();
		}
	}




	public void Die() {
		// The guard relies on the death routines setting mDied. Every listed Dieing case does, so
		// sound and bookkeeping run once per death.
		if (!mDied) {
			
			if (mDieSound) {
				mAudioSource.Stop ();
				mAudioSource.clip = mDieSound;
				mAudioSource.Play ();
			}

			// Records the round totals: play time since the round start, hops added to the running
			// totals and then reset, and coins handed to Points and then reset.
			RoundsPlayedCounter.mRoundsPlayed++;

			AnalyticsManager.Instance.mRoundPlayTime =  Time.time - AnalyticsManager.Instance.mRoundPlayTimeStart;
			AnalyticsManager.Instance.mKilledBy = mKilledBy;

			int roundHops = AnalyticsManager.Instance.mRoundHops;
			AnalyticsManager.Instance.AddHops (roundHops);
			AnalyticsManager.Instance.mRoundHops = 0;

			Points.Instance.RoundCoins =  AnalyticsManager.Instance.mRoundCoins;
			AnalyticsManager.Instance.mRoundCoins = 0;
			RoundsPlayedCounter.mCurrentHops += roundHops;

			CharacterSelect.Instance.mCharactersAvailable [CharacterSelect.Instance.CharacterIndex].GetComponent <PlayerBehaviour>().MTesting = false;

			switch (mDieingBehaviour) {
			case Dieing.FallOverBack:
				FallOverBack ();
				break;
			case Dieing.SpackUp:
				SpackUp ();
				break;
			case Dieing.DecayInParts:
				DecayInParts ();
				break;
			case Dieing.FlyAway:
				FlyAway ();
				break;
			case Dieing.RunAway:
				RunAway ();
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// RunAway and DecayInParts only mark the death; the body keeps its constraints.
	/// </summary>
	private void RunAway() {
		mDied = true;

	}

	private void DecayInParts() {
		mDied = true;

	}

	private void FallOverBack() {
		// Removing all constraints lets the body leave the z plane and rotate.
		mRigidbody.constraints = RigidbodyConstraints.None;
		mRigidbody.AddForceAtPosition (new Vector3 (-10, 0, 0), new Vector3 (0, 2, 0), ForceMode.Impulse);
		mDied = true;

	}

	private void FlyAway() {
		if (!mDied) {
			mRigidbody.constraints = RigidbodyConstraints.None;
			// For example, step 3 with mJumpHeight 10 gives (300, 20, 500), and the z component
			// pushes the body out of the play plane. mDieingTime starts Update's one-second wait.
			mRigidbody.AddForce (new Vector3 (mJumpStepSize * 100, mJumpHeight * 2, 500), ForceMode.Impulse);

			mDieingTime = Time.time;
			mDied = true;
		}
	}

	private void SpackUp() {
		if (!mDied) {
			mRigidbody.constraints = RigidbodyConstraints.None;
			// Gives a small forward push, half the jump height upward and -200 in z, plus a large
			// torque.
			mRigidbody.AddForce (new Vector3 (mJumpStepSize * 10, mJumpHeight/2, -200), ForceMode.Impulse);
			mRigidbody.AddTorque (new Vector3 (120000, 90000, 50000), ForceMode.Impulse);
			mDied = true;
		}
	}



	public void FixedUpdate() {

		// While Playing and falling, the step-size UI is scaled up every physics step.
		if (FSM.Instance.CurrentState == GameState.Playing) {

			if (mRigidbody.velocity.y < 0) {
				StepsizeUIController.Instance.ScaleUp ();
			}
		}
	}

// Call this method to increase the jumpstepsize of the player to its next level if allowed
	public void IncreaseJump() {
		// Ignored during Pause. Mapping: 0 to 1, 1 to 2, 2 to 3, and 3 stays; other values are
		// left unchanged.
		if (FSM.Instance.CurrentState != GameState.Pause) {
			if (mJumpStepSize == 0) {
				mJumpStepSize = 1;
			} else if (mJumpStepSize == 1) {
				mJumpStepSize = 2;
			}else if (mJumpStepSize == 2) {
				mJumpStepSize = 3;
			}else if (mJumpStepSize == 3) {
				mJumpStepSize = 3;
			}
		}
	}

// Call this method to decrease the jumpstepsize of the player to its next level if allowed
	public void DecreaseJump() {
		// Ignored during Pause. Mapping: 0 to 1, 1 stays, 2 to 1 and 3 to 2, so the step never
		// goes below 1.
		if (FSM.Instance.CurrentState != GameState.Pause) {
			if (mJumpStepSize == 0) {
				mJumpStepSize = 1;
			} else if (mJumpStepSize == 1) {
				mJumpStepSize = 1;
			}else if (mJumpStepSize == 2) {
				mJumpStepSize = 1;
			}else if (mJumpStepSize == 3) {
				mJumpStepSize = 2;
			}
		}
	}
}
