/*
 * Builds the main game scene in code. It makes the world around a moving camera, the course pools
 * and spawners, and music and effects. It then builds one canvas holding every menu, in-game and
 * after-death panel, plus a GameLogic object carrying most scripts. The scripts are added before
 * the UI so buttons can take their methods as handlers. UI objects are handed back to the scripts
 * afterwards with Set, and the translated labels are wired in one last pass once all exist.
 * PassedTrigger reports course pieces to the camera's SceneryDespawner once they have fallen
 * behind.
 */
using System;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene1, the main game scene: main menu, tutorial, in-game UI, course, pools, moving camera,
/// death, revive, end screen, quests, the panels after death, options, debug tools.
/// </summary>
public static class Scene1Scene
{
	public static void Create()
	{
		Persistent();

		// World: camera with its left edge and scenery recycler, start ground, spawners, pools.
		var cam = Camera("Main Camera", new Vector3(0, 3, -10));
		// The camera carries both trailing triggers as children, so their world positions follow
		// it.
		Add<CameraMovement>(cam.gameObject, "mSpeed", 2f);
		// With the camera at (0, 3, -10), the local offset (-9, -3, 10) puts LeftEdge at world
		// (-9, 0, 0), on the ground line.
		var left = Obj("LeftEdge", cam.gameObject);
		left.transform.localPosition = new Vector3(-9, -3, 10);
		left.AddComponent<BoxCollider>().isTrigger = true;
		left.AddComponent<LeftDespawnerScript>();
		// The recycler sits six units behind LeftEdge, at world x = camera x - 15.
		var recycler = Obj("SceneryDespawner", cam.gameObject);
		recycler.transform.localPosition = new Vector3(-15, -3, 10);
		recycler.AddComponent<BoxCollider>().isTrigger = true;
		recycler.AddComponent<SceneryDespawner>();
		// PassedTrigger fetches this object's SceneryDespawner with GetComponent, so both must
		// stay on the same object.
		recycler.AddComponent<PassedTrigger>();

		var ground = Obj("StartGround");
		ground.tag = "Ground";
		ground.transform.position = new Vector3(-10, 0, 0);
		ground.AddComponent<BoxCollider>();
		ground.AddComponent<MeshRenderer>();
		Add<SetMaterial>(ground, "mNormalMaterial", Asset<Material>("Normal"), "mUnicornMaterial", Asset<Material>("Unicorn"),
			"mIceMaterial", Asset<Material>("Ice"), "mSteppeMaterial", Asset<Material>("Steppe"));
		// A trigger at x = 20, the same x as the first OneTimeSpawner.
		var first = Obj("FirstElementPassed");
		first.transform.position = new Vector3(20, 0, 0);
		first.AddComponent<BoxCollider>().isTrigger = true;
		first.AddComponent<PassedFirstElement>();
		// A solid collider 50 units below the ground line.
		var kill = Obj("KillZone");
		kill.transform.position = new Vector3(0, -50, 0);
		kill.AddComponent<BoxCollider>();
		kill.AddComponent<KillEverything>();
		// Only a position here; its Revive component is added with the other scripts below.
		var revive = Obj("Revive");
		revive.transform.position = new Vector3(12, 0, 0);

		// Pool wraps one prefab and a count: each coin kind gets 5 copies, and Hill and Mountain
		// get 2.
		Pooler Pool(GameObject prefab, int n) { return new Pooler { pooledObject = prefab, pooledAmount = n }; }
		var pools = Add<PoolManager>(Obj("PoolManager"),
			"CoinPooler", Pool(Prefabs.Coin, 5), "BananaCoinPooler", Pool(Prefabs.BananaCoin, 5), "Candy1CoinPooler", Pool(Prefabs.Candy1Coin, 5),
			"Candy2CoinPooler", Pool(Prefabs.Candy2Coin, 5), "Candy3CoinPooler", Pool(Prefabs.Candy3Coin, 5),
			"HillsPooler", Pool(Prefabs.Hill, 2), "MountainPooler", Pool(Prefabs.Mountain, 2));
		// Each element gets its own pool named by index. For example, i = 3 sets "Element3Pooler"
		// to two copies of Prefabs.Elements[3], so Prefabs.Make must have run first.
		for (int i = 0; i < 10; i++) Set(pools, "Element" + i + "Pooler", Pool(Prefabs.Elements[i], 2));
		// Two one-time spawners at x = 20 and x = 40, one element length apart.
		for (int i = 0; i < 2; i++) Obj("OneTimeSpawner" + i).AddComponent<OneTimeSpawner>().transform.position = new Vector3(20 + 20 * i, 0, 0);

		var music = Obj("Music");
		var musicSource = music.AddComponent<AudioSource>();
		Add<RobotMusic>(music, "mAudioSource", musicSource, "mRobotMusic", Asset<AudioClip>("RobotMusic"), "mNormalMusic", Asset<AudioClip>("Music"));
		var snow = Obj("Snow");
		Add<SnowingScript>(snow, "mParticleSystem", Obj("SnowParticles", snow, false));
		var spawner = Obj("MonsterSpawner");
		spawner.transform.position = new Vector3(0, 1, 0);
		// MonsterSpawner gets its own CharactersEnabledSerializer on the same object.
		Add<MonsterSpawner>(spawner, "mCES", spawner.AddComponent<CharactersEnabledSerializer>());
		var coinParticles = CoinParticles();

		// Share camera: switched on at a death, it renders the death screen with the figures.
		var shareCam = Obj("ShareCam", null, false);
		// It renders into a 360 by 640 texture; its four score texts are children of the camera
		// object.
		var shareCamera = shareCam.AddComponent<Camera>();
		shareCamera.targetTexture = new RenderTexture(360, 640, 24);
		Add<ShareCamera>(shareCam, "mShareCamera", shareCamera, "mHops", Text("ShareHopsText", shareCam),
			"mHighscoreHops", Text("ShareHighscoreText", shareCam), "mAverageHops", Text("ShareAverageText", shareCam),
			"mTotalHops", Text("ShareTotalText", shareCam));
		var testCam = Obj("TestCamera", null, false);
		testCam.AddComponent<Camera>();
		var testSpawn = Obj("TestPlayerSpawner");
		testSpawn.transform.position = new Vector3(0, 2, -3);
		// TestPlayerSpawner at (0, 2, -3) is its own spawn place; TestPlayChar receives this
		// spawner later.
		var testSpawner = Add<SpawnTestPlayer>(testSpawn, "mSpawnPlace", testSpawn);

		// UI.
		var canvas = Canvas();
		// GameLogic carries most scripts so the UI below can point its handlers at them.
		var logic = Obj("GameLogic");
		// Today's quest and the labels are set before the menu can hide them.
		var qm = logic.AddComponent<QuestManager>();
		// LocalizeScene is filled with every translated text at the very end, once all labels
		// exist.
		var localize = logic.AddComponent<LocalizeScene>();
		var go = logic.AddComponent<GoToScript>();
		logic.AddComponent<GoBack>();
		var mm = logic.AddComponent<MainMenuScript>();
		var end = logic.AddComponent<EndscreenScript>();
		var rev = Add<Revive>(revive);
		var settings = logic.AddComponent<SettingsSerializer>();
		var show = logic.AddComponent<SettingsShowLogic>();
		var quests = logic.AddComponent<QuestStuff>();
		// The coin particles are shared with QuestManager and QuestStuff.
		var getCoins = Add<GetCoins>(logic, "mCoinParticles", coinParticles);
		var share = logic.AddComponent<Share>();
		var purchaser = logic.AddComponent<Purchaser>();
		var gpg = logic.AddComponent<InitGooglePlay>();
		// The options sliders call this component's SetSFXLvl and SetMusicLvl.
		var mix = Add<MixLevels>(logic, "mMasterMixer", Mixer);
		Add<ActivateShareCam>(logic, "mShareCam", shareCam);

		var bg = Image("Background", canvas);
		// This GetRandomColor gets the Background image and the share camera.
		Add<GetRandomColor>(logic, "mImage", bg, "mScreenshotCam", shareCamera);
		var logo = Image("Logo", canvas);
		// The logo starts disabled; GoToScript receives it as mLogo.
		logo.enabled = false;
		var loadingBar = Image("LoadingBar", canvas);

		// Points and stage-up.
		var points = UI("PointsPanel", canvas);
		var coinsLabel = Image("CoinsLabel", points);
		var coinsText = Text("CoinsText", points);
		// coinsLabel and coinsText are shared by MonitorPoints and PointImageAnimator, which adds
		// two Animators and an AudioSource on them.
		Add<MonitorPoints>(points, "mStepsLabel", Image("StepsLabel", points), "mCoinsLabel", coinsLabel,
			"mSteps", Text("StepsText", points), "mCoins", coinsText);
		Add<PointImageAnimator>(coinsLabel.gameObject, "mPointLabelImage", coinsLabel, "mPointsText", coinsText,
			"mAudio", coinsLabel.gameObject.AddComponent<AudioSource>(), "mAnimator", coinsLabel.gameObject.AddComponent<Animator>(),
			"mAnimator2", coinsText.gameObject.AddComponent<Animator>());
		var stage = Text("StageUpText", canvas);
		Add<StageUpScript>(stage.gameObject, "text", stage, "animator", stage.gameObject.AddComponent<Animator>(),
			"audiosrc", stage.gameObject.AddComponent<AudioSource>());

		// In-game controls: pause, restart, hop size arrows and indicators.
		var pause = Button("PauseButton", canvas, mm.ShowPauseMenu);
		// Pause and restart start inactive. MainMenuScript and EndscreenScript both receive them
		// as mPause and mRestart.
		pause.gameObject.SetActive(false);
		var restart = Button("RestartButton", canvas, go.Restart);
		restart.gameObject.SetActive(false);
		// These three hop-size images go to MainMenuScript; each gets a HopSize child text.
		var arrowL = Image("ArrowLeft", canvas, false);
		var dot = Image("Dot", canvas, false);
		var arrowR = Image("ArrowRight", canvas, false);
		Text("HopSize", arrowL.gameObject, "1"); // the arrows' art, as a text: the hop size shown
		Text("HopSize", dot.gameObject, "2");
		Text("HopSize", arrowR.gameObject, "3");
		var stepPanel = UI("StepsizePanel", canvas);
		var stepAnim = stepPanel.AddComponent<Animation>();
		var scaleClip = Asset<AnimationClip>("StepsizeScale");
		stepAnim.AddClip(scaleClip, scaleClip.name);
		// The clip is registered and also made the default, so a plain Play on this Animation
		// plays StepsizeScale.
		stepAnim.clip = scaleClip;
		var staticPanel = UI("StaticStepsizePanel", canvas);
		// The controller gets two sets of hop-size marks, the static ones under
		// StaticStepsizePanel and the scaled ones under StepsizePanel. It also takes a fully
		// transparent white and a 0.3 time difference.
		Add<StepsizeUIController>(stepPanel, "mStepsizePanel", stepPanel, "mStaticStepsizePanel", staticPanel,
			"mArrowLeftStatic", UI("ArrowLeftStatic", staticPanel, false), "mDotStatic", UI("DotStatic", staticPanel, false),
			"mArrowRightStatic", UI("ArrowRightStatic", staticPanel, false), "mArrowLeft", Image("ArrowLeftScale", stepPanel).gameObject,
			"mDot", Image("DotScale", stepPanel).gameObject, "mArrowRight", Image("ArrowRightScale", stepPanel).gameObject,
			"mDeactivateTimeDiff", 0.3f, "mTransparentColor", new Color(1, 1, 1, 0), "mAnimation", stepAnim);

		// Main menu.
		var menu = UI("MainMenuPanel", canvas);
		var play = Button("PlayButton", menu, mm.StartPlayingWithTutorial);
		Add<ImageManipulationScript>(play.gameObject, "mDeltaScale", 0.5f, "mMultiplier", 2f);
		var coinPanel = UI("CoinPanel", menu);
		// WatchVideo is called from this button and from AdHintYesButton; both are handed to
		// GetCoins as mVideo and mVideo2.
		var getCoinsButton = Button("GetCoinsButton", coinPanel, getCoins.WatchVideo);
		var getCoinsText = Text("GetCoinsText", getCoinsButton.gameObject);
		var gachapon = Button("GachaponButton", menu, go.GoToGachapon);
		var gachaponText = Text("GachaponButtonText", gachapon.gameObject);
		Add<SetGachaponCostText>(gachapon.gameObject, "mText", Text("GachaponCostText", gachapon.gameObject));
		var gift = Button("FreeGiftButton", menu, go.GoToFreeGift);
		var giftTime = Text("FreeGiftTimeText", gift.gameObject);
		var giftText = Text("GetGiftText", gift.gameObject);
		var options = Button("OptionsButton", menu, show.ToggleOptions);
		var shop = Button("ShopButton", menu, go.GoToShop);
		var gpgButton = Button("GooglePlayButton", menu, show.ToggleGooglePlayGames);
		var today = UI("TodaysQuest", menu);
		var todaysQuest = Text("TodaysQuestText", today);
		var questTitle = Text("QuestTitle", today);
		var statsPanel = UI("StatsPanel", canvas, false);
		var stats = Button("StatsButton", menu);
		Add<TogglePanelScript>(stats.gameObject, "mPanel", statsPanel);
		// The button is made without a handler, and the listener is added after TogglePanelScript
		// so GetComponent finds it. QuitButton and DebugButton follow the same order.
		stats.onClick.AddListener(stats.GetComponent<TogglePanelScript>().TogglePanel);
		var closing = UI("ClosingPrompt", canvas, false);
		var quit = Button("QuitButton", menu);
		Add<TogglePanelScript>(quit.gameObject, "mPanel", closing);
		quit.onClick.AddListener(quit.GetComponent<TogglePanelScript>().TogglePanel);
		// These bottom-row buttons are shared by ShowSocialMediaPanel and TestPlayChar as
		// mBottomPanelStuff.
		var bottom = new[] { options.gameObject, shop.gameObject, gpgButton.gameObject, stats.gameObject, quit.gameObject };
		var debugPanel = UI("DebugPanel", canvas, false);
		var debugButton = Button("DebugButton", menu);
		Add<TogglePanelScript>(debugButton.gameObject, "mPanel", debugPanel);
		debugButton.onClick.AddListener(debugButton.GetComponent<TogglePanelScript>().TogglePanel);

		// Player stats and debug tools.
		var total = Text("TotalLabel", statsPanel);
		Add<ShowPlayerStats>(statsPanel, "mTotalHopsText", Text("TotalHopsText", statsPanel),
			"mAverageHopsText", Text("AverageHopsText", statsPanel), "mPersonalHighscoreText", Text("PersonalHighscoreText", statsPanel));
		Add<FPSDisplay>(debugPanel, "mText", Text("FPSText", debugPanel));
		Add<StateMonitor>(debugPanel, "Text", Text("StateText", debugPanel));
		Button("LoggerButton", debugPanel, () => ScreenLogger.Instance.Toggle());
		Button("ScreenshotButton", debugPanel, TakeScreenshot.TakeScreen);

		// Options, credits, Google Play Games.
		var optionsPanel = UI("OptionsPanel", canvas, false);
		var language = Button("LanguageButton", optionsPanel, show.ChangeLanguage);
		var languageText = Text("LanguageText", language.gameObject);
		var musicLabel = Text("MusicLabel", optionsPanel);
		// Both sliders run from -80 to 0 and start at 0; each change goes to MixLevels.
		var soundSlider = Slider("SoundSlider", optionsPanel, -80, 0, 0, mix.SetSFXLvl);
		var musicSlider = Slider("MusicSlider", optionsPanel, -80, 0, 0, mix.SetMusicLvl);
		var soundToggle = Toggle("SoundToggle", optionsPanel, true, settings.EnableSound);
		var musicToggle = Toggle("MusicToggle", optionsPanel, true, settings.EnableMusic);
		var notification = Button("NotificationButton", optionsPanel, settings.ToggleNotificationButton);
		var notificationLabel = Text("NotificationLabel", optionsPanel);
		var tutorial = Button("TutorialButton", optionsPanel, settings.ToggleTutorialButton);
		var tutorialLabel = Text("TutorialLabel", optionsPanel);
		var creditsPanel = UI("CreditsPanel", canvas, false);
		var credits = Text("CreditsText", creditsPanel);
		var creditsButton = Button("CreditsButton", optionsPanel, show.ToggleCredits);
		Add<LocalizedText>(Text("CreditsButtonText", creditsButton.gameObject).gameObject, "localizedKey", "Text.Credits");
		Button("SettingsButton", optionsPanel, go.GoToSettings);
		// The close button calls two handlers, HideOptionsPanel and HideOptionsPanelLogic.
		Button("CloseOptionsButton", optionsPanel, show.HideOptionsPanel, show.HideOptionsPanelLogic);
		Sprite S(string n) { return Asset<Sprite>(n); }
		Set(settings, "mEnableSound", soundToggle, "mEnableMusic", musicToggle, "mSoundSlider", soundSlider, "mMusicSlider", musicSlider,
			"mNotificationButton", notification.gameObject, "mNotificationState1", S("NotificationOn"), "mNotificationState1Pressed", S("NotificationOnPressed"),
			"mNotificationState2", S("NotificationOff"), "mNotificationState2Pressed", S("NotificationOffPressed"),
			"mNotificationText", Text("NotificationText", notification.gameObject),
			"mTutorialButton", tutorial.gameObject, "mTutorialState1", S("TutorialOn"), "mTutorialState1Pressed", S("TutorialOnPressed"),
			"mTutorialState2", S("TutorialOff"), "mTutorialState2Pressed", S("TutorialOffPressed"),
			"mTutorialText", Text("TutorialText", tutorial.gameObject));
		// This must follow the Set above, because it reads the sprites just stored in
		// SettingsSerializer. Both buttons start with their second-state sprite.
		notification.GetComponent<Image>().sprite = settings.mNotificationState2;
		tutorial.GetComponent<Image>().sprite = settings.mTutorialState2;
		var gpgPanel = UI("GooglePlayPanel", canvas, false);
		Button("AchievementsButton", gpgPanel, quests.ShowAchievements);
		Button("LeaderboardButton", gpgPanel, quests.ShowLeaderboard);
		Button("QuestsButton", gpgPanel, quests.OldViewQuests);
		Button("SignOutButton", gpgPanel, gpg.LogOut);
		Button("CloseGooglePlayButton", gpgPanel, show.HideGooglePlayGames);
		// SettingsShowLogic receives the options, credits and Google Play panels and the menu
		// parts it switches.
		Set(show, "mOptionsPanel", optionsPanel, "mPlayButton", play, "mCoinPanel", coinPanel, "mGachaponPanel", gachapon,
			"mGooglePlayGames", gpgPanel, "mCreditsPanel", creditsPanel);

		// Daily quest.
		var questPanel = UI("QuestPanel", canvas, false);
		var progress = Image("QuestProgressBar", questPanel);
		progress.gameObject.tag = "QuestProgressBar";
		var accept = Button("AcceptButton", questPanel, qm.AcceptQuest);
		Text("AcceptButtonText", accept.gameObject);
		Button("CloseQuestButton", questPanel, qm.HideQuestPanel);
		// The quest details open from the Google Play Games panel (ShowQuestPanel closes that panel).
		var questButton = Button("QuestButton", gpgPanel, quests.ViewQuests);
		var completePanel = UI("QuestCompletePanel", canvas, false);
		var completeClip = Asset<AnimationClip>("QuestComplete");
		completePanel.AddComponent<Animation>().AddClip(completeClip, completeClip.name);
		// target and reward are read by day index: i = 1 gives a DayOfWeek.Monday quest with
		// mCompleteProgress 10 and reward 25.
		int[] target = { 3, 10, 50, 5, 10, 3, 5 }, reward = { 30, 25, 20, 25, 25, 35, 30 };
		var list = new Quest[7];
		// (DayOfWeek)i runs Sunday (0) to Saturday (6), one quest per weekday; icon and banner
		// sprites are named by the same index.
		for (int i = 0; i < 7; i++)
			list[i] = new Quest { mActiveDay = (DayOfWeek)i, mCompleteProgress = target[i], mReward = reward[i], mIcon = S("QuestIcon" + i), mBanner = S("QuestBanner" + i) };
		// The QuestTitle and TodaysQuest texts come from the main menu's TodaysQuest panel; the
		// rest sit on the quest and quest-complete panels.
		Set(qm, "mQuests", list, "mCoinParticles", coinParticles, "mQuestPanel", questPanel, "mQuestIcon", Image("QuestIcon", questPanel),
			"mQuestBanner", Image("QuestBanner", questPanel), "mQuestTitle", questTitle, "mQuestText", Text("QuestText", questPanel),
			"mTodaysQuest", todaysQuest, "mProgressBar", progress, "mProgressbar", progress, "mProgressText", Text("QuestProgressText", questPanel),
			"mAcceptButton", accept.gameObject, "mNextQuestIcons", new[] { Image("NextQuestIcon1", questPanel), Image("NextQuestIcon2", questPanel), Image("NextQuestIcon3", questPanel) },
			"QuestCompletePanel", completePanel, "mQuestIconQC", Image("QuestIconQC", completePanel), "mQuestTitleQC", Text("QuestTitleQC", completePanel),
			"mQuestCompleteQC", Text("QuestCompleteQC", completePanel), "mAnimationClip", completeClip);
		// The indicator images sit on GooglePlayButton and QuestButton, and QuestStuff shares the
		// quest panel and coin particles with QuestManager.
		Set(quests, "mCoinParticles", coinParticles, "mQuestIndicatorGPG", Image("QuestIndicatorGPG", gpgButton.gameObject),
			"mQuestIndicatorQuests", Image("QuestIndicatorQuests", questButton.gameObject), "mQuestPanel", questPanel);

		// Tutorial.
		var tut = UI("TutorialPanel", canvas, false);
		// This play button calls StartPlaying, while the menu PlayButton calls
		// StartPlayingWithTutorial.
		var tutPlay = Button("TutorialPlayButton", tut, mm.StartPlaying);

		// Revive prompt, end screen, ad hint, closing prompt.
		var revivePanel = UI("RevivePanel", canvas, false);
		// Yes and No each call two handlers: a Revive method and end.HideRevivePanel.
		var reviveYes = Button("ReviveYesButton", revivePanel, rev.ReviveF, end.HideRevivePanel);
		var reviveNo = Button("ReviveNoButton", revivePanel, rev.Die, end.HideRevivePanel);
		// Revive gets the prompt and its yes button; revivePanel is also handed to EndscreenScript
		// below.
		Set(rev, "revivePrompt", revivePanel, "yesButton", reviveYes);
		var endPanel = UI("EndscreenPanel", canvas, false);
		var highscoreText = Text("HighscoreText", endPanel);
		var shareButton = Button("ShareButton", endPanel, share.ShareScreenShotUsingShareSheet);
		shareButton.gameObject.AddComponent<Animator>();
		// ShareButtonPulse sits on GameLogic but animates the end screen's share button, which
		// gets its Animator first.
		Add<ShareButtonPulse>(logic, "mShareButton", shareButton, "mPulseAnim", Asset<AnimationClip>("Pulse"));
		Button("EndscreenCloseButton", endPanel, end.CloseEndscreen);
		var adsHint = UI("AdsHintPanel", canvas, false);
		var adYes = Button("AdHintYesButton", adsHint, getCoins.WatchVideo, end.HideAdsHintPanel);
		var adNo = Button("AdHintNoButton", adsHint, end.HideAdsHintPanel);
		Set(getCoins, "mVideo", getCoinsButton, "mVideo2", adYes);
		Set(end, "mEndscreenPanel", endPanel, "mHopsText", Text("EndscreenHopsText", endPanel), "mCoinsText", Text("EndscreenCoinsText", endPanel),
			"mHighscoreText", highscoreText, "mMainMenuScript", mm, "mPause", pause, "mRestart", restart, "mAdsHintPanel", adsHint, "mRevivePanel", revivePanel);
		Button("QuitYesButton", closing, go.CloseApp);
		Button("QuitNoButton", closing, go.CloseClosePrompt);
		Set(go, "mLogo", logo, "mClosingPrompt", closing, "mLoadingbar", loadingBar);
		// MainMenuScript is wired after EndscreenScript, GoToScript, the tutorial panel and the
		// hop-size images all exist.
		Set(mm, "mMainMenuPanel", menu, "mAudioSource", musicSource, "mGoto", go, "mMenuSpawnTime", 1.5f, "mRestart", restart, "mPause", pause,
			"mArrowLeftImage", arrowL, "mDotImage", dot, "mArrowRightImage", arrowR, "mPaused", Paused, "mUnpaused", Unpaused,
			"mTutorialPanel", tut, "mTutorialPlayButton", tutPlay, "mEndscreenscript", end);

		// Panels after death: new highscore, invite, social media, test play.
		var hsPanel = UI("HighscorePanel", canvas, false);
		// The highscore text field is set directly below, once that text exists.
		var hs = Add<ShowHighscorePanel>(logic, "mHighscorePanel", hsPanel, "mMinScore", 5);
		var hsText = Text("HighscorePanelText", hsPanel);
		var hs2Text = Text("HighscorePanel2Text", hsPanel);
		hs.mHighscoreText = hs2Text;
		Button("HighscoreShareButton", hsPanel, share.ShareScreenShotNewHighscoreUsingShareSheet);
		Button("HighscorePlayButton", hsPanel, hs.ClosePanelAndPlay);
		Button("HighscoreCloseButton", hsPanel, hs.CloseHighscorePanel);
		var testPanel = UI("TestPlayPanel", canvas, false);
		var socialPanel = UI("SocialMediaPanel", canvas, false);
		var invitePanel = UI("InvitePanel", canvas, false);
		// The invite panel's two texts are read back from this component for LocalizeScene at the
		// end, so this Add must come before that Set.
		var invite = Add<ShowInvitePanel>(logic, "mInvitePanel", invitePanel, "mInviteText", Text("InvitePanelText", invitePanel),
			"mInviteText2", Text("InvitePanel2Text", invitePanel), "mOptions", optionsPanel, "mTestPlay", testPanel, "mSocialMediaPanel", socialPanel);
		Button("InviteButton", invitePanel, share.InviteShareSheet);
		Button("InvitePlayButton", invitePanel, invite.ClosePanelAndPlay);
		Button("InviteCloseButton", invitePanel, invite.CloseInvitePanel);
		// ShowSocialMediaPanel and TestPlayChar get the same menu objects; their wait durations
		// are 3 and 600.
		var social = Add<ShowSocialMediaPanel>(logic, "mSocialMediaPanel", socialPanel, "mTestPlayPanel", testPanel, "mStandardPlayButton", play,
			"mGachaponPanel", gachapon, "mGetCoinsPanel", coinPanel, "mFreeGiftPanel", gift, "mBottomPanelStuff", bottom, "mWaitDuration", 3f,
			"mHeaderText", Text("SocialMediaHeader", socialPanel));
		Button("TwitterButton", socialPanel, social.VisitTwitter);
		Button("FacebookButton", socialPanel, social.VisitFacebook);
		Button("InstaButton", socialPanel, social.VisitInsta);
		var dontShow = Button("DontShowAnymoreButton", socialPanel, social.DontShowAnymore);
		// Direct field assignment, because the text is a child of a button made after the
		// component.
		social.mDontShowAnymoreText = Text("DontShowAnymoreText", dontShow.gameObject);
		Button("CloseSocialMediaButton", socialPanel, social.CloseSocialMediaPanel);
		// TestPlayChar also takes the test spawner, the Purchaser and the test camera, with three
		// test rounds.
		var test = Add<TestPlayChar>(logic, "mMainMenuSkript", mm, "mTestPlayPanel", testPanel, "mStandardPlayButton", play,
			"mGachaponPanel", gachapon, "mGetCoinsPanel", coinPanel, "mFreeGiftPanel", gift, "mBottomPanelStuff", bottom,
			"mPriceText", Text("PriceText", testPanel), "mTestText", Text("TestText", testPanel), "mWaitDuration", 600f, "mTestRounds", 3,
			"mSpawner", testSpawner, "mPurchaser", purchaser, "mTestCamera", testCam);
		Button("TestPlayButton", testPanel, test.DeactivateTestPlayButton);
		Button("BuyButton", testPanel, test.Buy);
		Button("CloseTestPlayButton", testPanel, test.CloseTestPlayPanel);
		// ShowFreeGift and ShowGachapon each get the options, test-play and social-media panels;
		// ShowGachapon also takes alpha 0.8.
		Add<ShowFreeGift>(logic, "mFreeGiftButton", gift, "mFreeGiftPanelImage", gift.GetComponent<Image>(), "mOptions", optionsPanel,
			"mTestPlay", testPanel, "mSocialMediaPanel", socialPanel, "mTimeText", giftTime);
		Add<ShowGachapon>(logic, "mGachapon", gachapon, "mGachaponPanelImage", gachapon.GetComponent<Image>(), "mOptions", optionsPanel,
			"mTestPlay", testPanel, "mSocialMediaPanel", socialPanel, "mButtonText", gachaponText, "mAlpha", 0.8f);

		// Every translated label.
		Set(localize, "mClosePrompt", Text("ClosePromptText", closing), "mCredits", credits, "mTotal", total,
			"mEndscreenHighscore", highscoreText, "mLanguage", languageText, "mMusic", musicLabel, "mNotification", notificationLabel,
			"mTutorial", tutorialLabel, "mGetCoins", getCoinsText, "mUnlockCharacter", gachaponText, "mGetGift", giftText,
			"mAdHint", Text("AdHintText", adsHint), "mAdHintYes", Text("AdHintYesText", adYes.gameObject), "mAdHintNo", Text("AdHintNoText", adNo.gameObject),
			"mRevive", Text("ReviveText", revivePanel), "mReviveYes", Text("ReviveYesText", reviveYes.gameObject), "mReviveNo", Text("ReviveNoText", reviveNo.gameObject),
			"mTutBounce", Text("TutBounceText", tut), "mTutlessFarJump", Text("TutLessFarJumpText", tut), "mTutmoreFarJump", Text("TutMoreFarJumpText", tut),
			"mTutNormalJump", Text("TutNormalJumpText", tut), "mTutTapRight", Text("TutTapRightText", tut), "mTutTapLeft", Text("TutTapLeftText", tut),
			"mTutExplanation", Text("TutExplanationText", tut), "mHighscorePanelText", hsText, "mHighscorePanel2Text", hs2Text,
			"mInvitePanelText", invite.mInviteText, "mInvitePanel2Text", invite.mInviteText2);
	}
}

/// <summary>
/// The physics engine's part for the camera's trailing trigger: a course piece (tagged Ground,
/// 20 units long from its position) that the trigger has passed enters it once.
/// </summary>
class PassedTrigger : MonoBehaviour
{
	/// <summary>
	/// This set holds colliders already reported and still behind. A collider leaves it once it is
	/// back ahead, so a recycled piece can be reported again.
	/// </summary>
	readonly System.Collections.Generic.HashSet<Collider> mIn = new System.Collections.Generic.HashSet<Collider>();

	void FixedUpdate()
	{
		// Scans every collider in the scene each physics step and calls
		// SceneryDespawner.OnTriggerEnter itself.
		foreach (var c in FindObjectsOfType<Collider>())
		{
			// A piece counts as passed when its far end, position x + 20, is behind this object.
			// With the trigger at x = 41, a piece at x = 20 ends at 40 and is reported once; moved
			// ahead to x = 60, it leaves mIn. Only Ground-tagged colliders are ever added.
			if (c.transform.position.x + 20 >= transform.position.x) mIn.Remove(c);
			else if (c.tag == "Ground" && mIn.Add(c)) GetComponent<SceneryDespawner>().OnTriggerEnter(c);
		}
	}
}
