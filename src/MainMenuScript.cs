/*
 * Runs the in-game menu and pause flow against the FSM singleton. Start shows the ad banner,
 * forces the Pause state, switches to the paused audio snapshot, and starts play at once when the
 * previous scene was "Shop". Update records when a Revivable-to-Dead transition happens, opens the
 * end screen mMenuSpawnTime seconds later, and shows one of three step arrows from the character's
 * mJumpStepSize. ShowMainMenu and StartPlaying swap panels, buttons, audio snapshots, banner
 * visibility and analytics timestamps, and send the paused or resume events.
 * SceneState.PreviousScene is shared with other scenes; it is overwritten here with the active
 * scene name so a "Shop" return is handled only once.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour {

	[SerializeField]
	public GameObject mMainMenuPanel;
	[SerializeField]
	public AudioSource mAudioSource;
	[SerializeField]
	public GoToScript mGoto;
	/// <summary>
	/// Delay in seconds between the recorded death and the end screen.
	/// </summary>
	[SerializeField]
	public float mMenuSpawnTime;
	/// <summary>
	/// Zero means no death has been recorded; Update fills it once per scene instance.
	/// </summary>
	[SerializeField]
	public float mDeathTime;
	/// <summary>
	/// Set when a death is recorded. It stops ShowMainMenu from sending the paused event, and it
	/// makes StartPlaying reload Scene1.
	/// </summary>
	[SerializeField]
	private bool mMenuAfterDeath;

	[SerializeField]
	public Button mRestart;
	[SerializeField]
	public Button mPause;

	[SerializeField]
	public Image mArrowLeftImage;
	[SerializeField]
	public Image mDotImage;
	[SerializeField]
	public Image mArrowRightImage;

	[SerializeField]
	public JumpingScript mJumpingScript;
	[SerializeField]
	public AudioMixerSnapshot mPaused;
	[SerializeField]
	public AudioMixerSnapshot mUnpaused;

	[SerializeField]
	public GameObject mTutorialPanel;
	[SerializeField]
	public Button mTutorialPlayButton;

	[SerializeField]
	public EndscreenScript mEndscreenscript;

	void Start(){

		AdMobScript.Instance.ShowBanner ();
		AdMobScript.Instance.RequestInterstitialWrapper ();

		// the first time, it will be PAUSE
		if (FSM.Instance.CurrentState != GameState.Pause) 
		{
			// The event is only sent when the state is not already Pause, so a second Start does
			// not fire it again.
			FSM.Instance.TriggerEvent (FSMEvent.paused);
		}

		// gets called when game is not started
		// otherwise stop game here as well
		if(FSM.Instance.CurrentState == GameState.Pause || FSM.Instance.CurrentState == GameState.Dead)
		{
			mPaused.TransitionTo (.01f);
		}

		// gets called when player returns from shop
		if (SceneState.Instance.PreviousScene.Equals ("Shop")) 
		{
			// PreviousScene is reset right after, so ShowMainMenu's own "Shop" check cannot start
			// play a second time.
			StartPlaying ();
			SceneState.Instance.PreviousScene = SceneManager.GetActiveScene ().name;
		}

		mMenuAfterDeath = false;

		if (CharacterSelect.Instance.mActiveMonsterInstance) 
		{
			mJumpingScript = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<JumpingScript>();
		}

		AnalyticsManager.Instance.mTimeInMenuStart = Time.time;

		mAudioSource.Play ();

		SpeedScript.Instance.ResetSpeed ();
	}

	void Update()
	{
		// Keeps retrying each frame until the active character exists, since it may be spawned
		// after this Start ran.
		if(mJumpingScript == null && CharacterSelect.Instance.mActiveMonsterInstance)
		{
			mJumpingScript = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<JumpingScript>();
		}

		// The mDeathTime == 0 test makes this fire only on the first frame of the
		// Revivable-to-Dead transition.
		if (FSM.Instance.PreviousState == GameState.Revivable && FSM.Instance.CurrentState == GameState.Dead && mDeathTime == 0)
		{
			mDeathTime = Time.time;
			mMenuAfterDeath = true;
		}

		// The > 1 test skips the unset zero value. For example, a death at 12.0 seconds with
		// mMenuSpawnTime 2 shows the end screen on the first frame after 14.0. The condition stays
		// true on later frames while mMainMenuPanel is inactive.
		if(mDeathTime > 1 && Time.time > mDeathTime + mMenuSpawnTime && !mMainMenuPanel.activeInHierarchy)
		{
			SceneState.Instance.PreviousScene = SceneManager.GetActiveScene ().name;
			mEndscreenscript.ShowEndscreen ();
		}

		if (FSM.Instance.CurrentState == GameState.Dead || FSM.Instance.CurrentState == GameState.Pause) 
		{
			mArrowLeftImage.gameObject.SetActive (false);
			mDotImage.gameObject.SetActive (false);
			mArrowRightImage.gameObject.SetActive (false);
		}
		else if (FSM.Instance.CurrentState != GameState.Pause) 
		{
			// Update Step arrow UI
			int stepSize = mJumpingScript.mJumpStepSize;

			// Step sizes other than 1, 2 or 3 leave the arrow images as they were.
			if (stepSize == 1) // small jump
			{	
				mArrowLeftImage.gameObject.SetActive (true);
				mDotImage.gameObject.SetActive (false);
				mArrowRightImage.gameObject.SetActive (false);
			} 
			else if (stepSize == 2) // normal jump
			{	
				mArrowLeftImage.gameObject.SetActive (false);
				mDotImage.gameObject.SetActive (true);
				mArrowRightImage.gameObject.SetActive (false);
			} 
			else if (stepSize == 3) // far jump
			{	
				mArrowLeftImage.gameObject.SetActive (false);
				mDotImage.gameObject.SetActive (false);
				mArrowRightImage.gameObject.SetActive (true);
			}
		}		
	}

	public void ShowPauseMenu()
	{
		SceneState.Instance.PreviousScene = SceneManager.GetActiveScene ().name;
		ShowMainMenu ();
	}

	/// <summary>
	/// Only reacts when the state is not already Pause, so opening it again from settings or
	/// another menu does nothing to the FSM.
	/// </summary>
	public void ShowMainMenu()
	{
		// to not trigger event if user is in settings or other menu
		if (FSM.Instance.CurrentState != GameState.Pause) 
		{
			if(!mMenuAfterDeath)
			{
				FSM.Instance.TriggerEvent (FSMEvent.paused);
			}

			mMainMenuPanel.SetActive (true);
			mPause.gameObject.SetActive (false);
			mRestart.gameObject.SetActive (false);
			mArrowLeftImage.gameObject.SetActive (false);
			mDotImage.gameObject.SetActive (false);
			mArrowRightImage.gameObject.SetActive (false);

			AnalyticsManager.Instance.mTimeInMenuStart = Time.time;

			mPaused.TransitionTo (.01f);

			AdMobScript.Instance.ShowBanner ();
		}

		// gets called when player returns from shop
		if (SceneState.Instance.PreviousScene.Equals ("Shop")) 
		{
			StartPlaying ();
			SceneState.Instance.PreviousScene = SceneManager.GetActiveScene ().name;
		}
	}

	public void ShowPlayButton()
	{
		mTutorialPlayButton.interactable = true;
	}

	public void StartPlayingWithTutorial()
	{
		SettingsSerializer settings = FindObjectOfType<SettingsSerializer>();

		if(settings.mShowTutorials)
		{
			mTutorialPanel.SetActive (true);

			// Registers a close callback with CurrentOpenDialog so the tutorial panel can be
			// dismissed through it.
			CurrentOpenDialog.Instance.SetOpenDialog (mTutorialPanel, delegate {
				mTutorialPanel.SetActive (false);
			});
		}
		else
		{
			StartPlaying ();
		}
	}

	public void CloseTutorial()
	{
		mTutorialPanel.SetActive (false);
	}

	/// <summary>
	/// Only starts play from Pause. It clears both tutorial flags so the tutorial is not offered
	/// again, resets the jump step to 2, which is the dot image in Update, and sends resume last.
	/// The time spent in the menu is now minus the menu start time; a menu opened at 30 seconds and
	/// left at 45 gives 15.
	/// </summary>
	public void StartPlaying() 
	{
		if (FSM.Instance.CurrentState == GameState.Pause)
		{
			if(SceneState.Instance.PreviousScene.Equals("Scene1"))
			{
				// do not start music here, cos it will play twice after pausing and playing
			}else
			{
				mAudioSource.Play ();
			}

			mMainMenuPanel.SetActive (false);

			SettingsSerializer settings = FindObjectOfType<SettingsSerializer>();
			settings.mTutorialState1Active = false;
			settings.mShowTutorials = false;

			mTutorialPanel.SetActive (false);

			mUnpaused.TransitionTo (.01f);
			mPause.gameObject.SetActive (true);
			mRestart.gameObject.SetActive (true);

			if (CharacterSelect.Instance.mActiveMonsterInstance) 
			{
				CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<JumpingScript>().mJumpStepSize = 2;
			}

			// needed if user died and player presses play
			mMenuAfterDeath = false;

			AnalyticsManager.Instance.mRoundPlayTimeStart = Time.time;
			AnalyticsManager.Instance.mTimeSpentInMenu = Time.time - AnalyticsManager.Instance.mTimeInMenuStart;

			FSM.Instance.TriggerEvent(FSMEvent.resume);
		}

		// player died after game has started
		if(mMenuAfterDeath)
		{
			// if player starts game after revival, we have better results with LoadScenes instead of AsyncScenes
			mGoto.GoToScene1WithOutLoadingScreen ();
		}			

		// PLACED BECAUSE THAT YOU DONT HAVE PROBLEMS WITH SHOP STATE
		AdMobScript.Instance.HideBanner ();
	}
		
}
