/*
 * End-to-end tests that start the game and play it only through text commands passed to Run:
 * clicks, key and touch presses, waits, collisions, trigger entries and slider moves. Run returns
 * the output lines produced while the commands ran. The assertions read those lines by prefix
 * (scene:, toast:, analytics:, notification:, ad:, share:, play games:, and object texts written
 * as Name: value). They also inspect singletons such as FSM.Instance, Points.Instance and
 * CharacterSelect.Instance, and PlayerPrefs. J01 builds its Game by hand to control the prefs file
 * and the culture. The other tests expect a starting balance of 48 coins.
 */
using System;
using System.Globalization;
using System.Linq;
using GooglePlayGames;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each job listed in the README, played through the scenes as a player would.</summary>
public class Jobs
{
	[Fact]
	public void J01_StartShowsSplashSignsInLoadsScene1AndKeepsTheLanguage()
	{
		// CurrentCulture belongs to the thread, so it is saved here and restored in the finally
		// block; without that, later tests on this thread would run under de-DE or en-US.
		var culture = CultureInfo.CurrentCulture;
		try
		{
			InTempFolder(() =>
			{
				CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // the device writes dates day first
				var g = new Game();
				var lines = g.Start(withPrefsFile: true, throughSplash: false);
				float bar = 0;
				// Allows at most 300 frames of 0.02 s, which is 6 seconds of game time. fillAmount
				// is read before each wait, so bar ends as the last value shown while Splash was
				// still active, and it must have reached 1 before Scene1 loaded.
				for (int i = 0; i < 300 && SceneManager.GetActiveScene().name == "Splash"; i++)
				{
					bar = Obj("LoadingBar").GetComponent<Image>().fillAmount;
					lines.AddRange(g.Run("wait 0.02"));
				}
				Assert.Equal(1f, bar);
				// Only scene and toast lines are compared, in order: the sign-in toast must come
				// after Splash starts and before Scene1.
				Assert.Equal(new[] { "scene: Splash", "toast: Signed in to Google Play Games.", "scene: Scene1" },
					lines.Where(l => l.StartsWith("scene:") || l.StartsWith("toast:")));
				Assert.True(PlayGamesPlatform.Instance.IsAuthenticated());
				Assert.Contains("TodaysQuestText: Today's quest", lines);
				Assert.DoesNotContain(lines, l => l.StartsWith("error:"));

				// One LanguageButton click switches the language. The second start runs under
				// en-US yet must still show German text, so the language has to come from the
				// prefs file and not from the culture.
				g.Run("click OptionsButton", "click LanguageButton");
				g.Stop();
				CultureInfo.CurrentCulture = new CultureInfo("en-US"); // the region changed between starts
				lines = new Game().Start(withPrefsFile: true);
				Assert.Contains("toast: Bei Google Play Games angemeldet.", lines);
				Assert.Contains("TodaysQuestText: Heutige Aufgabe", lines);
				// The free gift countdown must read between 00:09:50 and 00:09:59 even though the
				// culture changed between the two starts.
				Assert.StartsWith("00:09:5", lines.After("FreeGiftTimeText: "));
				Assert.DoesNotContain(lines, l => l.StartsWith("error:"));
			});
		}
		finally { CultureInfo.CurrentCulture = culture; }
	}

	[Fact]
	public void J02_RoundHopsCountsRaisesTheStageFollowsHeldSidesAndRecyclesScenery()
	{
		var g = Begin();
		// Nine hops give StepsText 9 and no stage-up. Landing on StartGround then raises the
		// stage, shown with 2 in the localized StageUp format.
		var lines = g.Run(Seq(Go, Hops(9)));
		Assert.Contains("StepsText: 9", lines);
		Assert.DoesNotContain(lines, l => l.StartsWith("StageUpText"));
		lines = g.Run("collide StartGround");
		Assert.Contains("StageUpText: " + string.Format(T("StageUp"), 2), lines);

		// The arrows show the held hop one frame later.
		string[] held = { "down D", "up D", "down A", "up A", "touch 900 began", "touch 900 ended", "touch 100 began", "touch 100 ended" };
		// Each command is followed by one 0.02 s wait, and HopSize is read from those lines.
		// Holding D gives 3, holding A gives 1 and nothing held gives 2. A touch at x 900 acts
		// like D, and a touch at x 100 acts like A.
		Assert.Equal(new[] { "3", "2", "1", "2", "3", "2", "1", "2" }, held.Select(c => g.Run(c, "wait 0.02").After("HopSize: ")));
		g.Run("down D", "collide StartGround");
		// After landing with D held, the monster's x velocity must be 3 times the current speed
		// factor, to two decimal places.
		Assert.Equal(3 * SpeedScript.Instance.mSpeedFactor, CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<Rigidbody>().velocity.x, 2);

		// Scenery pieces are found through their ScenerySpawner children and kept by reference, so
		// the leftmost one can still be watched after new pieces appear.
		var pieces = UnityEngine.Object.FindObjectsOfType<ScenerySpawner>().Select(s => s.transform.parent.gameObject).ToList();
		g.Run("wait 2", "enter NextSpawner");
		// Entering NextSpawner must add exactly one new piece.
		Assert.Equal(pieces.Count + 1, UnityEngine.Object.FindObjectsOfType<ScenerySpawner>().Length);
		var first = pieces.OrderBy(p => p.transform.position.x).First();
		// Waits up to 60 s of game time, one second per Run, for the leftmost piece to be switched
		// off. By then it must lie more than 20 units behind the camera.
		for (int i = 0; i < 60 && first.activeSelf; i++)
			g.Run("wait 1");
		Assert.False(first.activeSelf);
		Assert.True(first.transform.position.x + 20 < Camera.main.transform.position.x);
	}

	[Fact]
	public void J03_PauseResumeRestartBackKeyAndQuitPrompt()
	{
		var g = Begin();
		// After Play, Escape must close the tutorial panel while the state stays Pause.
		g.Run("click PlayButton", "down Escape", "up Escape");
		Assert.Null(Obj("TutorialPanel"));
		Assert.Equal(GameState.Pause, FSM.Instance.CurrentState);

		g.Run(Seq(Go, Hops(2), "click PauseButton"));
		Assert.Equal(GameState.Pause, FSM.Instance.CurrentState);
		Assert.NotNull(Obj("MainMenuPanel"));
		g.Run("click PlayButton");
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
		Assert.Null(Obj("MainMenuPanel"));

		var lines = g.Run("click RestartButton", "wait 0.1");
		// Restarting logs the round as ended with the 2 hops made and the restart button as the
		// cause. It reloads Scene1 with 0 steps and keeps the state Playing.
		Assert.Contains(lines, l => l.StartsWith("analytics: RoundEnded {Hops=2, KilledBy=RestartButton"));
		Assert.Contains("scene: Scene1", lines);
		Assert.Contains("StepsText: 0", lines);
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);

		// Escape closes only the topmost panel: first Credits, leaving Options open, then Options,
		// which returns to the menu with its PlayButton.
		g.Run("click PauseButton", "click OptionsButton", "click CreditsButton", "down Escape", "up Escape");
		Assert.Null(Obj("CreditsPanel"));
		Assert.NotNull(Obj("OptionsPanel"));
		g.Run("down Escape", "up Escape");
		Assert.Null(Obj("OptionsPanel"));
		Assert.NotNull(Obj("PlayButton"));

		// QuitNoButton closes the prompt and keeps the game running; QuitYesButton stops it.
		lines = g.Run("click QuitButton", "click QuitNoButton");
		Assert.Contains("ClosePromptText: " + T("Text.CloseBopNHop"), lines);
		Assert.Null(Obj("ClosingPrompt"));
		g.Run("click QuitButton", "click QuitYesButton");
		Assert.True(g.Stopped);
	}

	[Fact]
	public void J04_DeathOffersARevivePlaysTheVideoThenEndsWithTheScoreAndHighscoreGap()
	{
		var g = Begin();
		// Three hops and then water: the first death in a round offers a revive instead of ending
		// the round.
		var lines = g.Run(Seq(Go, Hops(3), "collide Water"));
		Assert.Contains("ReviveText: " + T("Text.Revive") + "?", lines);
		Assert.Equal(GameState.Revivable, FSM.Instance.CurrentState);
		float lastHop = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<JumpingScript>().mLastJumpPos;
		var body = CharacterSelect.Instance.mActiveMonsterInstance.GetComponent<Rigidbody>();
		body.velocity += Vector3.forward; // the hit pushed the loose body in depth
		lines = g.Run("click ReviveYesButton");
		Assert.Contains("ad: rewardedVideo", lines);
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
		// The revive puts the monster back at height 4 (to whole units) and the Revive object 12
		// units ahead of the last hop's x (to three decimals).
		Assert.Equal(4, CharacterSelect.Instance.mActiveMonsterInstance.transform.position.y, 0);
		Assert.Equal(lastHop + 12, Revive.Instance.transform.position.x, 3);
		g.Run("wait 0.5");
		// The depth push added before the revive must not survive it: half a second later the body
		// sits exactly at z 0.
		Assert.Equal(0f, body.transform.position.z);

		// A second death in the same round gets no revive offer and ends the round with 3 + 2 = 5
		// hops, no coins and a new highscore.
		lines = g.Run(Seq(Hops(2), "collide Water", "collide StartGround", "wait 2"));
		Assert.DoesNotContain(lines, l => l.StartsWith("ReviveText"));
		Assert.Equal(GameState.Dead, FSM.Instance.CurrentState);
		Assert.Contains("EndscreenHopsText: 5", lines);
		Assert.Contains("EndscreenCoinsText: 0", lines);
		Assert.Contains("HighscoreText: " + T("Endscreen.NewHighscore"), lines);

		// A new round of 2 hops after the best of 5 shows the highscore message with the gap 3.
		lines = g.Run(Seq("click EndscreenCloseButton", "click PlayButton", "wait 0.1", Hops(2), Die));
		Assert.Contains("scene: Scene1", lines);
		Assert.Contains("HighscoreText: " + string.Format(T("Endscreen.Highscore"), 3), lines);
	}

	[Fact]
	public void J05_DailyQuestAcceptedWithAReminderCountsTodaysMovesAndPaysWhenComplete()
	{
		// DayOfWeek runs from Sunday at 0 to Saturday at 6 and indexes both counts and reward.
		// Each weekday's quest is therefore driven by its own commands and pays its own amount; on
		// a Monday, for example, holding A for 10 hops pays 25 coins.
		int day = (int)DateTime.Now.DayOfWeek;
		string[] Times(string c, int n) { return Enumerable.Repeat(c, n).ToArray(); }
		string[][] counts = { Times("enter WaterJump", 3), Seq("down A", Hops(10)), Hops(50), Hops(5),
			Seq("down D", Hops(5)), Times("enter TrainPassed", 3), Times("enter FenceJump", 5) };
		int[] reward = { 30, 25, 20, 25, 25, 35, 30 };
		var g = Begin();
		var lines = g.Run("click GooglePlayButton", "click QuestButton", "click AcceptButton");
		Assert.StartsWith("0/", lines.After("QuestProgressText: "));
		// Accepting the quest schedules reminder notification 3 for 19:58:17 today, written in the
		// yyyy-MM-dd HH:mm:ss form that the output uses.
		Assert.Contains("notification: 3 \"" + T("Notification.QuestTimeTitle") + ": " + T("Notification.QuestTime") + "\" at "
			+ DateTime.Today.AddHours(19).AddMinutes(58).AddSeconds(17).ToString("yyyy-MM-dd HH:mm:ss"), lines);
		Assert.Null(Obj("AcceptButton"));

		lines = g.Run(Seq("click CloseQuestButton", Go, counts[day]));
		if (day == 3) // Wednesday's quest gets no progress from play
			Assert.DoesNotContain(lines, l => l.StartsWith("toast:"));
		else
		{
			// Completing the quest adds the day's reward to the 48 starting coins (25 + 48 = 73 on
			// a Monday), saves the total to the Coins pref and cancels reminder 3.
			Assert.Contains("toast: " + T("YouEarned") + reward[day] + T("Coins"), lines);
			Assert.Contains("CoinsText: " + (48 + reward[day]), lines);
			Assert.Equal(48 + reward[day], PlayerPrefs.GetInt("Coins"));
			Assert.Contains("notification: cancel 3", lines);
		}
		// After a Scene1 reload the quest stays accepted: the quest panel opens but offers no
		// AcceptButton.
		g.Run("click RestartButton", "wait 0.1", "click PauseButton");
		Assert.Null(Obj("AcceptButton")); // not on the menu after a Scene1 load
		g.Run("click GooglePlayButton", "click QuestButton");
		Assert.NotNull(Obj("QuestPanel"));
		Assert.Null(Obj("AcceptButton"));
	}

	[Fact]
	public void J06_GachaponPaysShowsFiveDropsToOneUnlocksSharesAndPlaysIt()
	{
		var g = Begin();
		// 48 starting coins plus 52 make 100, and the first dice roll must spend all of them,
		// since the balance is 0 afterwards.
		Points.Instance.AddCoins(52);
		var lines = g.Run("wait 0.1", "click GachaponButton");
		Assert.Contains("scene: Gachapon", lines);
		// Moving the spawn point to z 3 lets the test count the five dropped characters by their z
		// position.
		Obj("SpawningPlace").transform.position = new Vector3(0, 1, 3);
		g.Run("click DiceButton", "wait 2");
		Assert.Equal(0, Points.Instance.Coins);
		Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<PlayerBehaviour>().Count(p => p.transform.position.z == 3));

		// Four more rolls narrow the drop down to one character. Its name is taken from the unlock
		// toast, and its Unlocked pref must be 1.
		lines = g.Run(Enumerable.Repeat("click DiceButton", 4).ToArray());
		string name = lines.After("toast: ").Replace(T("Unlocked"), "");
		var won = CharacterSelect.Instance.mCharactersAvailable[CharacterSelect.Instance.mNewesUnlockedChar].GetComponent<PlayerBehaviour>();
		Assert.Equal(1, PlayerPrefs.GetInt(won.mName + "Unlocked"));

		// With no coins left, Retry is refused. The share carries a 540x960 image, and the
		// following dice click starts a Scene1 round with the won character.
		lines = g.Run("click RetryButton", "click ShareButton", "wait 0.1", "click DiceButton", "wait 0.1"); // the dice leaves for the round
		Assert.Contains("RetryButton is not interactable", lines);
		Assert.Contains("share: " + T("Share.IUnlocked") + name + T("Share.Recently") + " [image 540x960]", lines);
		Assert.Contains("scene: Scene1", lines);
		Assert.Equal(won.mName, Player.mName);
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
	}

	[Fact]
	public void J07_FreeGiftWhenDueDropsToOnePaysItAndSetsTheNextTimeWithAReminder()
	{
		// Setting mNextFreeGift to a past time before the start makes the gift due at once.
		var g = Begin(() => PlayerPrefs.SetString("mNextFreeGift", Past));
		var lines = g.Run("wait 0.1", "click FreeGiftButton", "click DiceButton");
		Assert.Contains("scene: FreeGift", lines);
		Assert.Contains("notification: cancel 2", lines);
		// Opening the gift cancels reminder 2 and schedules it again, repeating every 5400 s.
		Assert.Contains(lines, l => l.StartsWith("notification: 2 \"" + T("Notification.FreeGiftTitle") + ": " + T("Notification.FreeGiftText") + "\" at ") && l.EndsWith("every 5400 s"));

		lines = g.Run(Enumerable.Repeat("click DiceButton", 4).ToArray());
		// The amount paid is parsed from the toast. It must be one of the listed values, be added
		// to the 48 starting coins and match the value of the only CoinGift without gravity.
		int paid = int.Parse(lines.After("toast: ").Replace(T("FreeGift.CoinsReceived"), ""));
		Assert.Contains(paid, new[] { 25, 35, 50, 85, 130 });
		Assert.Equal(48 + paid, Points.Instance.Coins);
		Assert.Equal(paid, UnityEngine.Object.FindObjectsOfType<CoinGift>().Single(c => !c.GetComponent<Rigidbody>().useGravity).mValue);

		lines = g.Run("click GoBackButton", "wait 0.1");
		Assert.Contains("scene: Scene1", lines);
		// Back in Scene1, the next gift is just under three hours away (02:59:5x) and its button
		// is disabled.
		Assert.StartsWith("02:59:5", lines.After("FreeGiftTimeText: "));
		Assert.False(Obj("FreeGiftButton").GetComponent<Button>().interactable);
	}

	[Fact]
	public void J08_ShopListsBrowsesRefusesTheUnpaidBuyAndPlaysAnOwnedCharacter()
	{
		var g = Begin();
		var lines = g.Run("click ShopButton");
		Assert.Contains("scene: Shop", lines);
		// Only 1 of 54 characters is owned at the start. Locked characters show their name with
		// the Locked mark, and QuestionMarkEntry shows only a question mark.
		Assert.Contains("CharsOwnedText: 1/54", lines);
		Assert.Contains("KangarooEntry: " + T("Character.Kangaroo") + " (" + T("Shop.Owned") + ")", lines);
		Assert.Contains("UnicornEntry: " + T("Character.Unicorn") + " (" + T("Shop.Locked") + ")", lines);
		Assert.Contains("QuestionMarkEntry: ?", lines);

		// Browsing to the locked Unicorn selects it as Player. Buying it without an internet
		// connection is refused, so it stays locked both on the prefab and in the prefs.
		lines = g.Run("click NextButton", "click PlayOrBuyButton", "wait 1");
		Assert.Equal(CharacterNames.Unicorn, Player.mName);
		Assert.Contains("toast: " + T("NoInternetConnection"), lines);
		Assert.False(Prefab(CharacterNames.Unicorn).mUnlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("UnicornUnlocked"));

		// Going back to the owned Kangaroo and pressing the same button plays it at once in
		// Scene1.
		lines = g.Run("click PrevButton", "click PlayOrBuyButton", "wait 0.5");
		Assert.Contains("scene: Scene1", lines);
		Assert.Equal(CharacterNames.Kangaroo, Player.mName);
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
	}

	[Fact]
	public void J09_TestPlayOfferedAfterDeathWithItsPricePlaysTheLockedCharacterForItsRoundsThenEnds()
	{
		// mNextTestPlay in the past makes the test-play offer due after the first death.
		var g = Begin(() => PlayerPrefs.SetString("mNextTestPlay", Past));
		string tried = null;
		// Runs three offered rounds, with the start commands only in the first pass. Each pass
		// dies after one hop and must be offered the same character as before. Accepting leaves
		// round - 1 in mRoundsToTest (2, then 1, then 0), and the character stays locked.
		for (int round = 3; round > 0; round--)
		{
			var lines = g.Run(Seq(round == 3 ? Go : new string[0], Hops(1), Die, "click EndscreenCloseButton", "wait 0.1"));
			Assert.Contains("PriceText: " + T("NoInternetConnection"), lines);
			string offered = lines.After("TestText: " + T("TryOut"));
			Assert.True(tried == null || offered == tried, offered + " after " + tried);
			tried = offered;
			g.Run("click TestPlayButton", "wait 0.1");
			Assert.Equal(round - 1, PlayerPrefs.GetInt("mRoundsToTest"));
			Assert.False(Player.mUnlocked);
			// The offer text is the character's display name followed by an exclamation mark.
			Assert.Equal(offered, Name(Player) + "!");
		}
		var test = Player.mName;
		// With no test rounds left, the next death offers nothing and returns to the menu. The
		// Testable pref is cleared, mRoundsToTest goes back to 3, and the next offer is due 590 to
		// 600 s later.
		var end = g.Run(Seq(Hops(1), Die, "click EndscreenCloseButton", "wait 0.1"));
		Assert.DoesNotContain(end, l => l.StartsWith("TestText"));
		Assert.NotNull(Obj("PlayButton"));
		Assert.Equal(0, PlayerPrefs.GetInt(test + "_Testable"));
		Assert.Equal(3, PlayerPrefs.GetInt("mRoundsToTest"));
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("mNextTestPlay")) - DateTime.Now).TotalSeconds, 590, 600);
		Assert.Contains("ad: rewardedVideo", g.Run("click GetCoinsButton"));
	}

	[Fact]
	public void J10_SettingsVolumesTogglesNotificationsTutorialsLanguagePanelsAndSpeed()
	{
		var g = Begin();
		var first = UnityEngine.Object.FindObjectOfType<SettingsSerializer>();
		// Sliding sound to -80 and toggling music off must both set their mixer volumes to -80,
		// and the sound toggle follows the slider to off.
		g.Run("click OptionsButton", "slide SoundSlider -80", "click MusicToggle", "wait 0.1");
		Build.Mixer.GetFloat("SFXVolume", out float sfx);
		Build.Mixer.GetFloat("MusicVolume", out float music);
		Assert.Equal(new[] { -80f, -80f }, new[] { sfx, music });
		Assert.False(Obj("SoundToggle").GetComponent<Toggle>().isOn);

		// Turning notifications off cancels every scheduled notification and empties the manager's
		// list; both the notification pref and the tutorial pref become 0.
		var lines = g.Run("click NotificationButton", "click TutorialButton");
		Assert.Equal(new[] { -80f, -80f }, new[] { PlayerPrefs.GetFloat("SoundVolume"), PlayerPrefs.GetFloat("MusicVolume") });
		Assert.Contains("notification: cancel all", lines);
		Assert.Empty(UTNotifications.Manager.Instance.Scheduled);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("ShowNotifications"), PlayerPrefs.GetInt("ShowNewTutorial") });

		// One LanguageButton click switches the texts to German, and de is saved in
		// SelectedLanguage.
		lines = g.Run("click LanguageButton", "click CreditsButton");
		Assert.Contains("LanguageText: Sprache", lines);
		Assert.Contains("NotificationText: AUS", lines);
		Assert.Contains("CreditsText: Mitwirkende", lines);
		Assert.Equal("de", PlayerPrefs.GetString("SelectedLanguage"));

		g.Run("click CreditsButton", "click CloseOptionsButton", "click GooglePlayButton");
		Assert.NotNull(Obj("GooglePlayPanel"));
		g.Run("click CloseGooglePlayButton", "click PlayButton");
		Assert.Null(Obj("TutorialPanel"));
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);

		g.Run("click PauseButton", "click OptionsButton", "click SettingsButton");
		// The speed slider sets SpeedScript's factor to 2, and the value is shown as 2.
		lines = g.Run("slide SpeedSlider 2", "wait 0.1");
		Assert.Contains("SpeedValueText: 2", lines);
		Assert.Equal(2f, SpeedScript.Instance.mSpeedFactor);
		Assert.Contains("scene: Scene1", g.Run("down Escape", "up Escape", "wait 0.1"));
		lines = g.Run("click OptionsButton", "click LanguageButton"); // the first Scene1's options are gone
		// The reloaded Scene1 has a new SettingsSerializer showing the localized OFF text. The
		// instance captured from the first Scene1 keeps its German AUS.
		Assert.Contains("NotificationText: " + T("OFF"), lines);
		Assert.Equal("AUS", first.mNotificationText.text);
	}

	[Fact]
	public void J11_RewardedVideoPaysCoinsOnlyWhenWatched()
	{
		var g = Begin();
		// Skipped, failed and not-ready videos each give their own toast and pay nothing, so the
		// balance stays at the starting 48.
		Advertisement.TestResult = ShowResult.Skipped;
		var lines = g.Run("click GetCoinsButton");
		Assert.Contains("toast: " + T("Error:VideoCancelled"), lines);
		Advertisement.TestResult = ShowResult.Failed;
		lines = g.Run("click GetCoinsButton");
		Assert.Contains("toast: " + T("Error:VideoCanNotBeShown"), lines);
		Advertisement.TestReady = false;
		lines = g.Run("click GetCoinsButton");
		Assert.Contains("toast: " + T("VideoNotReady"), lines);
		Assert.Equal(48, Points.Instance.Coins);

		Advertisement.TestReady = true;
		Advertisement.TestResult = ShowResult.Finished;
		// A finished video pays 12 coins (48 + 12 = 60) and removes the GetCoinsButton.
		lines = g.Run("click GetCoinsButton");
		Assert.Contains("ad: rewardedVideo", lines);
		Assert.Contains("toast: " + T("YouEarned") + 12 + T("Coins"), lines);
		Assert.Contains("CoinsText: 60", lines);
		Assert.Null(Obj("GetCoinsButton"));
	}

	[Fact]
	public void J12_ShareTheRoundScoreWithTheDeathScreenshot()
	{
		var g = Begin();
		// A 3-hop round ends, and the share text carries that score with a 360x640 screenshot; the
		// share is also logged in analytics with OnDeath=1.
		var lines = g.Run(Seq(Go, Hops(3), Die, "click ShareButton"));
		Assert.Contains("analytics: ShareUponDeath {OnDeath=1}", lines);
		Assert.Contains("share: " + T("Share.InThisRoundIMade") + 3 + T("Share.Hops") + " [image 360x640]", lines);
	}

	[Fact]
	public void J13_PlayGamesReportsEventsAndScoresAndServesItsPanel()
	{
		var g = Begin();
		// Holding D for 2 hops reports the high-jumper event and a leaderboard score of 2 each,
		// and the death reports the water achievement as complete.
		var lines = g.Run(Seq(Go, "down D", Hops(2), Die));
		Assert.Contains("play games: event EVENT_ID_HIGH_JUMPER = 2", lines);
		Assert.Contains("play games: score YOUR_LEADERBOARD_ID = 2 (best 2)", lines);
		Assert.Contains("play games: achievement YOUR_WATER_ACHIEVEMENT_ID = 100%", lines);

		// The quests UI is set to return a milestone claim worth 50 coins, so the QuestsButton
		// click must raise both Points and the Coins pref to 48 + 50 = 98.
		PlayGamesPlatform.Instance.Quests.SetUiResult(QuestUiResult.UserRequestsMilestoneClaiming, "Hopper", System.Text.Encoding.UTF8.GetBytes("{\"coins\":50}"));
		lines = g.Run("click EndscreenCloseButton", "click GooglePlayButton", "click AchievementsButton", "click LeaderboardButton", "click QuestsButton");
		Assert.Contains("play games: achievements ui", lines);
		Assert.Contains("play games: leaderboard ui LEADERBOARD_ID_PLACEHOLDER", lines);
		Assert.Contains("play games: milestone claimed Hopper", lines);
		Assert.Contains("toast: " + T("YouEarned") + 50 + T("Coins"), lines);
		Assert.Equal(new[] { 98, 98 }, new[] { Points.Instance.Coins, PlayerPrefs.GetInt("Coins") });

		PlayGamesPlatform.Instance.Quests.SetUiResult(QuestUiResult.UserRequestsQuestAcceptance, "Swimmer", null);
		// The first SignOutButton click logs out; the second finds no one signed in.
		lines = g.Run("click QuestsButton", "click SignOutButton", "click SignOutButton");
		Assert.Contains("play games: quest accepted Swimmer", lines);
		Assert.Contains("toast: " + T("LoggedOut"), lines);
		Assert.Contains("toast: " + T("NotLoggedIn"), lines);
	}

	[Fact]
	public void J14_DebugToolsShowFpsStateLogStatsScreenshotAndVibrationTest()
	{
		var g = Begin();
		var lines = g.Run(Seq(Go, Hops(2), Die, "click EndscreenCloseButton", "click DebugButton", "click StatsButton", "click LoggerButton", "click ScreenshotButton", "wait 1"));
		Assert.Contains("vibrate: 25 ms", lines);
		// The last FPS reading in the output must lie between 40 and 50.
		Assert.InRange(int.Parse(lines.Last(l => l.StartsWith("FPSText: ")).Substring(9)), 40, 50);
		Assert.Contains("StateText: Dead", lines);
		Assert.Contains("TotalHopsText: 2", lines);
		Assert.Contains("AverageHopsText: 2", lines);
		Assert.Contains("PersonalHighscoreText: 2", lines);
		Assert.Contains("Log: Close: EndscreenPanel", lines.After("LoggerText: "));
		Assert.Contains(lines, l => l.StartsWith("screenshot: ") && l.Contains("_Start_") && l.EndsWith(".png"));

		// The vibration test in the Settings scene is driven through a gui command and must
		// vibrate for 50 ms.
		lines = g.Run("click OptionsButton", "click SettingsButton", "click VibrationTestButton", "gui Vibration 50ms");
		Assert.Contains("scene: Settings", lines);
		Assert.Contains("vibrate: 50 ms", lines);
	}
}
