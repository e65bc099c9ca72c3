/*
 * Binds the settings menu to PlayerPrefs. Deserialize loads the sound and music volumes and the
 * notification and tutorial flags into sliders, toggles and two-state buttons. Serialize writes
 * them back and asks Settings to reapply the mixer. Loading runs on Awake and on every OnEnable;
 * saving runs on OnDisable and on every button toggle. The buttons change only through their
 * Toggle methods, which keep the sprite, pressed sprite, label and flags in step, and Localize
 * relabels them when the language changes.
 */
using UnityEngine;
using UnityEngine.UI;
using UTNotifications;
using SmartLocalization;

public class SettingsSerializer : MonoBehaviour
{
	[Header("SFX/Music")]
	public Toggle mEnableSound;
	public Toggle mEnableMusic;
	public Slider mSoundSlider;
	public Slider mMusicSlider;
	[Header("Notification")]
	public GameObject mNotificationButton;
	public Sprite mNotificationState1;
	public Sprite mNotificationState1Pressed;
	public Sprite mNotificationState2;
	public Sprite mNotificationState2Pressed;
	public Text mNotificationText;
	public bool mNotificationState1Active;
	[Header("Tutorial")]
	public GameObject mTutorialButton;
	public Sprite mTutorialState1;
	public Sprite mTutorialState1Pressed;
	public Sprite mTutorialState2;
	public Sprite mTutorialState2Pressed;
	public Text mTutorialText;
	public bool mTutorialState1Active;
	public bool mShowNotifications = true;
	public bool mShowTutorials = true;

	void Awake()
	{
		Deserialize();

		// The handler is removed in OnDestroy so that it does not outlive this object.
		LanguageManager.Instance.OnChangeLanguage += Localize;

	}

	void OnDestroy()
	{
		if (LanguageManager.HasInstance)
			LanguageManager.Instance.OnChangeLanguage -= Localize;
	}

	/// <summary>
	/// The parameter makes the method fit OnChangeLanguage; its value is ignored, and each label is
	/// read from the current state flags.
	/// </summary>
	private void Localize(LanguageManager thisLanguage = null)
	{
		if (!mNotificationState1Active)
			mNotificationText.text = LanguageManager.Instance.GetTextValue("OFF");
		else
			mNotificationText.text = LanguageManager.Instance.GetTextValue("ON");

		if (!mTutorialState1Active)
			mTutorialText.text = LanguageManager.Instance.GetTextValue("OFF");
		else
			mTutorialText.text = LanguageManager.Instance.GetTextValue("ON");
		
	}

	public void OnEnable()
	{
		Deserialize();
	}

	/// <summary>
	/// Each frame the toggles follow the sliders: a slider at its minValue shows as off.
	/// </summary>
	public void LateUpdate()
	{
		mEnableSound.isOn = !(mSoundSlider.value == mSoundSlider.minValue);
		mEnableMusic.isOn = !(mMusicSlider.value == mMusicSlider.minValue);
	}

	/// <summary>
	/// Sound is switched on by setting the slider to 1 and off by setting it to -80. LateUpdate
	/// then derives the toggle from the slider, so the toggle shows off only if -80 equals the
	/// slider's minValue.
	/// </summary>
	public void EnableSound(bool enabled)
	{
		if (enabled)
			mSoundSlider.value = 1;
		else
			mSoundSlider.value = -80;
	}

	public void EnableMusic(bool enabled)
	{
		if (enabled)
			mMusicSlider.value = 1;
		else
			mMusicSlider.value = -80;
	}

	public void Deserialize()
	{
		// A missing key falls back to the slider maximum, so on the first run sound and music
		// start fully on.
		mEnableSound.isOn = PlayerPrefs.GetFloat("SoundVolume", mSoundSlider.maxValue) != mSoundSlider.minValue;
		mEnableMusic.isOn = PlayerPrefs.GetFloat("MusicVolume", mMusicSlider.maxValue) != mMusicSlider.minValue;
		mSoundSlider.value = PlayerPrefs.GetFloat("SoundVolume", mSoundSlider.maxValue);
		mMusicSlider.value = PlayerPrefs.GetFloat("MusicVolume", mMusicSlider.maxValue);
		bool notificationsOn = PlayerPrefs.GetInt("ShowNotifications", 1) == 1;
		mShowNotifications = PlayerPrefs.GetInt("ShowNotifications", 1) == 1;
		bool tutorialsOn = PlayerPrefs.GetInt("ShowNewTutorial", 1) == 1;
		mShowTutorials = PlayerPrefs.GetInt("ShowNewTutorial", 1) == 1;

		// The button state is read from the sprite name, and the button is flipped only when it
		// disagrees with the saved flag. Each flip also runs Serialize, which writes back the
		// values loaded above, so the sliders must be set before this point.
		if (notificationsOn)
		{
			if (mNotificationButton.GetComponent<Image>().sprite.name != mNotificationState1.name)
				ToggleNotificationButton();
		}
		else
		{
			// Loading a saved off state goes through ToggleNotificationButton, which also cancels
			// all scheduled notifications.
			if (mNotificationButton.GetComponent<Image>().sprite.name == mNotificationState1.name)
				ToggleNotificationButton();
		}

		if (tutorialsOn)
		{
			if (mTutorialButton.GetComponent<Image>().sprite.name != mTutorialState1.name)
				ToggleTutorialButton();
		}
		else
		{
			if (mTutorialButton.GetComponent<Image>().sprite.name == mTutorialState1.name)
				ToggleTutorialButton();
		}
	}

	public void Serialize()
	{
		PlayerPrefs.SetFloat("SoundVolume", mSoundSlider.value);
		PlayerPrefs.SetFloat("MusicVolume", mMusicSlider.value);
		// The State1 flags mean on and are stored as 1 or 0, the same encoding that Deserialize
		// compares with 1.
		PlayerPrefs.SetInt("ShowNewTutorial", mTutorialState1Active == true ? 1 : 0);
		PlayerPrefs.SetInt("ShowNotifications", mNotificationState1Active == true ? 1 : 0);
		PlayerPrefs.Save();

		// When no Settings instance exists, only PlayerPrefs change and the mixer keeps its
		// current values.
		if(Settings.Instance)
			Settings.Instance.UpdateSettings();
	}

	public void OnDisable()
	{
		// Closing or disabling the menu saves whatever the controls hold at that moment.
		Serialize();
	}

	public void ToggleNotificationButton()
	{
		if (mNotificationState1Active == false)
		{
			mNotificationButton.GetComponent<Image>().sprite = mNotificationState1;
			// SpriteState is a struct, so it is copied, changed and assigned back; changing only
			// the copy would leave the button unchanged.
			SpriteState ss = mNotificationButton.GetComponent<Button>().spriteState;
			ss.pressedSprite = mNotificationState1Pressed;
			mNotificationButton.GetComponent<Button>().spriteState = ss;

			mNotificationText.text = LanguageManager.Instance.GetTextValue("ON");
			mNotificationState1Active = true;
			mShowNotifications = true;
		}
		else
		{
			mNotificationButton.GetComponent<Image>().sprite = mNotificationState2;
			SpriteState ss = mNotificationButton.GetComponent<Button>().spriteState;
			ss.pressedSprite = mNotificationState2Pressed;
			mNotificationButton.GetComponent<Button>().spriteState = ss;

			mNotificationText.text = LanguageManager.Instance.GetTextValue("OFF");
			mNotificationState1Active = false;
			mShowNotifications = false;
			// Switching notifications off also cancels every notification already scheduled
			// through the UTNotifications manager.
			Manager.Instance.CancelAllNotifications();
		}
		Serialize();
	}

	public void ToggleTutorialButton()
	{
		if (mTutorialState1Active == false)
		{
			mTutorialButton.GetComponent<Image>().sprite = mTutorialState1;
			SpriteState ss = mTutorialButton.GetComponent<Button>().spriteState;
			ss.pressedSprite = mTutorialState1Pressed;
			mTutorialButton.GetComponent<Button>().spriteState = ss;

			mTutorialText.text = LanguageManager.Instance.GetTextValue("ON");
			mTutorialState1Active = true;
			mShowTutorials = true;
		}
		else
		{
			mTutorialButton.GetComponent<Image>().sprite = mTutorialState2;
			SpriteState ss = mTutorialButton.GetComponent<Button>().spriteState;
			ss.pressedSprite = mTutorialState2Pressed;
			mTutorialButton.GetComponent<Button>().spriteState = ss;

			mTutorialText.text = LanguageManager.Instance.GetTextValue("OFF");
			mTutorialState1Active = false;
			mShowTutorials = false;
		}
		Serialize();
	}
}
