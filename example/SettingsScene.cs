/*
 * Builds the settings scene in code: camera, canvas and a back button, then a panel of volume
 * sliders, toggles and two state buttons all wired to one SettingsSerializer, a speed panel, a
 * vibration test screen with a button holding a TogglePanelScript for it, and three screen logger
 * buttons.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Settings: volumes (MixLevels, saved by SettingsSerializer), notification and tutorial buttons,
/// the speed slider, the vibration test screen and the on-screen logger with its buttons.
/// GoBackButton or Escape goes back to Scene1.
/// </summary>
static class SettingsScene
{
	public static void Create()
	{
		Build.Persistent();
		Build.Camera();
		var canvas = Build.Canvas();
		var gts = Menu.GoTo(canvas);
		Build.Button("GoBackButton", canvas, () => gts.GoToScene1(false));

		var mix = Build.Add<MixLevels>(Build.Obj("MixLevels"), "mMasterMixer", Build.Mixer);
		var p = Build.UI("SettingsPanel", canvas);
		// mix must exist before these sliders, which bind its setters, and ser before everything
		// below, whose listeners are its methods.
		var ser = Build.Add<SettingsSerializer>(p, "mSoundSlider", Build.Slider("SoundSlider", p, -80, 0, 0, mix.SetSFXLvl),
			"mMusicSlider", Build.Slider("MusicSlider", p, -80, 0, 0, mix.SetMusicLvl));
		Build.Set(ser, "mEnableSound", Build.Toggle("SoundToggle", p, true, ser.EnableSound),
			"mEnableMusic", Build.Toggle("MusicToggle", p, true, ser.EnableMusic));
		foreach (var n in new[] { "Notification", "Tutorial" })
		{
			// The cast gives the conditional a delegate type, since neither method group has one
			// of its own.
			var b = Build.Button(n + "Button", p, n == "Tutorial" ? (UnityEngine.Events.UnityAction)ser.ToggleTutorialButton : ser.ToggleNotificationButton);
			b.GetComponent<Image>().sprite = Build.Asset<Sprite>(n + "Off");
			// Field names come from n, so Tutorial sets mTutorialButton, mTutorialText and so on;
			// the Off sprite just put on the Image becomes State2.
			Build.Set(ser, "m" + n + "Button", b, "m" + n + "Text", Build.Text(n + "Text", b.gameObject),
				"m" + n + "State1", Build.Asset<Sprite>(n + "On"), "m" + n + "State1Pressed", Build.Asset<Sprite>(n + "OnPressed"),
				"m" + n + "State2", b.GetComponent<Image>().sprite, "m" + n + "State2Pressed", Build.Asset<Sprite>(n + "OffPressed"));
		}

		var speed = Build.UI("SpeedPanel", canvas);
		Build.Add<SpeedSettingUI>(speed, "mValueText", Build.Text("SpeedValueText", speed), "mSlider", Build.Slider("SpeedSlider", speed, 1, 3, 1));

		var vib = Build.UI("VibrationTestScreen", canvas, false);
		Build.Add<VibrationTest>(vib);
		var vb = Build.Button("VibrationTestButton", canvas);
		vb.onClick.AddListener(Build.Add<TogglePanelScript>(vb.gameObject, "mPanel", vib).TogglePanel);

		// Each lambda reads ScreenLogger.Instance when clicked, not while the scene is built.
		Build.Button("LoggerButton", canvas, () => ScreenLogger.Instance.Toggle());
		Build.Button("LoggerSubscribeButton", canvas, () => ScreenLogger.Instance.Subscribe());
		Build.Button("LoggerUnsubscribeButton", canvas, () => ScreenLogger.Instance.UnSubscribe());
	}
}
