/*
 * Builds the gachapon scene from code: a main camera, and a second camera that renders into a 540
 * by 960 texture for shared screenshots. It also makes the canvas with its navigation object, an
 * instruction panel, five question-mark images and the GachaponLogic object that takes them all.
 * UnlockCharButton and DiceButton both call GachaponLogic.RevealOrSink. The result buttons are
 * made under ButtonPanel, and Share is added before GoBackButton exists, so its mBack is filled in
 * afterwards. The last Set hands every button back to GachaponLogic.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Gachapon: DiceButton pays and shows five candidates, then drops one a press; the last one is
/// the unlocked character (PlayButton, ShareButton, RetryButton, GoBackButton).
/// </summary>
static class GachaponScene
{
	public static void Create()
	{
		Build.Persistent();
		var cam = Build.Camera("Main Camera", new Vector3(0, 1, -10));
		var shareCam = Build.Obj("ShareCamera").AddComponent<Camera>();
		shareCam.targetTexture = new RenderTexture(540, 960, 24);
		Build.Add<ShareCameraWrapper>(shareCam.gameObject, "mShareCamera", shareCam);
		// The same share camera goes to ShareCameraWrapper and to GetRandomColor, so both refer to
		// one camera.
		Build.Add<GetRandomColor>(cam.gameObject, "mScreenshotCam", shareCam);
		var canvas = Build.Canvas();
		var gts = Menu.GoTo(canvas);
		var place = Build.Obj("SpawningPlace");
		Menu.TestPlayerPlace();

		var panel = Build.UI("InstructionPanel", canvas);
		var cost = Build.Text("CostText", panel);
		Build.Add<LocalizeGachapon>(panel, "mInstructionText1", Build.Text("TryYourLuckText", panel),
			"mInstructionText2", Build.Text("SpendText", panel), "mInstructionText3", Build.Text("AndGetOneCharacterText", panel),
			"mInstructionText4", Build.Text("PressDieText", panel));
		Build.Add<SetGachaponCostText>(cost.gameObject, "mText", cost);

		// Five slots, each holding one UI object with an image child; the array is passed whole as
		// mQuestionmarks.
		var marks = new GameObject[5];
		for (int i = 0; i < marks.Length; i++)
		{
			marks[i] = Build.UI("Questionmark" + i, canvas);
			Build.Image("QuestionmarkImage" + i, marks[i]);
		}

		var logic = Build.Obj("Gachapon", null, true, typeof(AudioSource));
		var ces = Build.Add<CharactersEnabledSerializer>(logic);
		var gl = Build.Add<GachaponLogic>(logic, "mSpawningPlace", place.transform, "mYRotationDiff", 1f, "mGoto", gts,
			"mParticleEffect", Prefabs.Particle, "mCES", ces, "mMoveSpeed", 3f, "mRetry", Build.Asset<Sprite>("Retry"),
			"mNoRetry", Build.Asset<Sprite>("NoRetry"), "mInstructionPanel", panel, "mQuestionmarks", marks,
			"mRevealWaitForSeconds", 0.3f, "mQuestionmarkParticle", Prefabs.Particle, "mAudioSrc", logic,
			"mUnpaused", Build.Unpaused, "mMysterySound", Build.Asset<AudioClip>("Mystery"),
			"mDropSounds", new[] { Build.Asset<AudioClip>("Drop1"), Build.Asset<AudioClip>("Drop2") },
			"mRevealSound", Build.Asset<AudioClip>("Reveal"));
		// Each sprite is loaded by its field name without the first letter:
		// "mFourBlack".Substring(1) gives "FourBlack", so asset names must follow the field names
		// this way.
		foreach (var s in new[] { "mFourBlack", "mFourWhite", "mThreeBlack", "mThreeWhite", "mTwoBlack", "mTwoWhite", "mOneBlack", "mOneWhite" })
			Build.Set(gl, s, Build.Asset<Sprite>(s.Substring(1)));

		var unlock = Build.Button("UnlockCharButton", canvas, gl.RevealOrSink);
		var dice = Build.Button("DiceButton", canvas, gl.RevealOrSink);
		dice.GetComponent<Image>().sprite = Build.Asset<Sprite>("Dice");
		var buttons = Build.UI("ButtonPanel", canvas, false);
		// Share gets GachaponLogic and the button panel now; its back button is set after
		// GoBackButton is made.
		var share = Build.Add<Share>(logic, "mGL", gl, "mButtonPanel", buttons);
		var back = Build.Button("GoBackButton", canvas, () => gts.GoToScene1(false));
		Build.Set(share, "mBack", back);
		// PlayButton, ShareButton and RetryButton are children of ButtonPanel and are each passed
		// through Menu.Hidden before being stored.
		Build.Set(gl, "mDiceButton", dice, "mUnlockCharButton", unlock, "mUnlockPanelParent", buttons, "mGoBackButton", back,
			"mPlayButton", Menu.Hidden(Build.Button("PlayButton", buttons, gl.GoToDirectPlay)),
			"mShareButton", Menu.Hidden(Build.Button("ShareButton", buttons, share.ShareScreenShotGachapon)),
			"mRestartbutton", Menu.Hidden(Build.Button("RetryButton", buttons, gts.GoToGachapon)));
		Menu.UnlockedCharacterPanel(canvas, gts);
	}
}
