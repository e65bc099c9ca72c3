/*
 * Xunit tests that drive the game through a Game object and scripted command strings (click, wait,
 * collide, enter, slide). They check the output lines a run returns, the saved PlayerPrefs keys
 * and the state of singletons such as FSM, CharacterSelect, QuestManager, Points, AnalyticsManager
 * and SpeedScript. Each test starts a fresh game with Begin or Game.Start, often passing a setup
 * action that seeds saved keys before the game reads them. Test hooks on Advertisement and
 * StandardPurchasingModule choose whether an ad is ready, how it ends and whether the store
 * completes a purchase. Output lines take forms like "Name: text", "toast: …", "scene: …", "share:
 * …" and "open url: …".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;
using static Play;

/// <summary>The rules the jobs rest on: state machine, dialogs, draws, quests, timers, counters, saved keys, store.</summary>
public class Rules
{
	/// <summary>
	/// Every state is tried against every event. The path in way drives the machine from Pause into
	/// the state, then the event fires, and the result is checked against table. An allowed pair
	/// moves and records the old state as PreviousState; any other pair keeps both states and logs
	/// exactly one warning. The path in home then returns to Pause before the next pair.
	/// </summary>
	[Fact]
	public void FsmMovesOnlyAlongItsTableAndWarnsOfAnyOtherPair()
	{
		new Game().Start(throughSplash: false); // a new start: the state machine is made on first use
		var table = new Dictionary<(GameState, FSMEvent), GameState> {
			{ (GameState.Pause, FSMEvent.resume), GameState.Playing }, { (GameState.Playing, FSMEvent.paused), GameState.Pause },
			{ (GameState.Playing, FSMEvent.stumble), GameState.Revivable }, { (GameState.Revivable, FSMEvent.revive), GameState.Playing },
			{ (GameState.Revivable, FSMEvent.die), GameState.Dead }, { (GameState.Revivable, FSMEvent.resume), GameState.Playing },
			{ (GameState.Revivable, FSMEvent.paused), GameState.Pause }, { (GameState.Dead, FSMEvent.paused), GameState.Pause },
			{ (GameState.Dead, FSMEvent.resume), GameState.Playing } };
		// Events that lead from Pause into each state, applied in order, e.g. Dead: resume to
		// Playing, stumble to Revivable, die to Dead.
		var way = new Dictionary<GameState, FSMEvent[]> {
			{ GameState.Pause, new FSMEvent[0] }, { GameState.Playing, new[] { FSMEvent.resume } },
			{ GameState.Revivable, new[] { FSMEvent.resume, FSMEvent.stumble } },
			{ GameState.Dead, new[] { FSMEvent.resume, FSMEvent.stumble, FSMEvent.die } } };
		// Events that lead from each state back to Pause; Revivable goes through Dead first (die,
		// then paused).
		var home = new Dictionary<GameState, FSMEvent[]> {
			{ GameState.Pause, new FSMEvent[0] }, { GameState.Playing, new[] { FSMEvent.paused } },
			{ GameState.Revivable, new[] { FSMEvent.die, FSMEvent.paused } }, { GameState.Dead, new[] { FSMEvent.paused } } };
		int warnings = 0;
		Application.logMessageReceived += (text, stack, type) => { if (type == LogType.Warning) warnings++; };
		var fsm = FSM.Instance;
		// Both path tables start from Pause, so the machine must begin there.
		Assert.Equal(GameState.Pause, fsm.CurrentState);
		foreach (var from in way.Keys)
			foreach (FSMEvent e in Enum.GetValues(typeof(FSMEvent)))
			{
				foreach (var step in way[from]) fsm.TriggerEvent(step);
				// Taken after the walk, so a refused event must leave PreviousState exactly as the
				// walk left it.
				var before = fsm.PreviousState;
				int warned = warnings;
				fsm.TriggerEvent(e);
				bool allowed = table.TryGetValue((from, e), out var to);
				// Example: (Playing, die) is not in table, so the state stays Playing,
				// PreviousState stays Pause from the resume step, and warnings rises by one.
				Assert.True((allowed ? to : from) == fsm.CurrentState, from + " + " + e + " gave " + fsm.CurrentState);
				Assert.Equal(allowed ? from : before, fsm.PreviousState);
				Assert.Equal(allowed ? warned : warned + 1, warnings);
				// Keyed by the state actually reached, so a pair that moved (e.g. Revivable + die
				// to Dead) is walked home from the new state.
				foreach (var step in home[fsm.CurrentState]) fsm.TriggerEvent(step);
			}
	}

	/// <summary>
	/// Dialogs fill slots and close topmost first. A dialog closes only if it has a callback. The
	/// recorded "open" shows that the callback runs while the panel is still active, and the panel
	/// is inactive afterwards.
	/// </summary>
	[Fact]
	public void OpenDialogsCloseTopmostFirstAndOnlyThroughTheirCallback()
	{
		Engine.Reset();
		var dialogs = new GameObject("Dialogs").AddComponent<CurrentOpenDialog>();
		var order = new List<string>();
		GameObject Open(string name, bool callback)
		{
			var panel = new GameObject(name);
			dialogs.SetOpenDialog(panel, callback ? () => order.Add(name + (panel.activeSelf ? " open" : " shut")) : (Action)null);
			return panel;
		}
		var options = Open("options", true);
		var credits = Open("credits", true);
		// credits was opened last, so the argument-less close takes it and reports success.
		Assert.True(dialogs.CloseOpenDialog());
		Assert.False(credits.activeSelf);
		Assert.False(dialogs.CloseOpenDialog(credits)); // already closed: the dialog in slot 0 stays
		Assert.True(options.activeSelf);
		var sticky = Open("sticky", false); // takes the freed slot
		// sticky is now topmost and has no callback, so the close fails and it stays active.
		Assert.False(dialogs.CloseOpenDialog());
		Assert.True(sticky.activeSelf);
		// A named dialog can still be closed while a dialog without a callback sits on top.
		Assert.True(dialogs.CloseOpenDialog(options));
		Assert.False(options.activeSelf);
		Assert.Equal(new[] { "credits open", "options open" }, order);
		// Only sticky remains, and it still has no callback.
		Assert.False(dialogs.CloseOpenDialog());
	}

	/// <summary>
	/// Only three characters stay in the draw, weighted 0.8, 0.1 and 0.1. Over 1000 draws each
	/// count must land within 50 of its share, e.g. Dog 100 ± 50. A drawn character stays in the
	/// pool, or the counts could not reach these ranges. Dog is drawn at least 50 times, so it must
	/// end up unlocked and saved.
	/// </summary>
	[Fact]
	public void CharacterDrawsKeepToTheirKinds()
	{
		Begin();
		var select = CharacterSelect.Instance;
		var all = select.mCharactersAvailable.Select(c => c.GetComponent<PlayerBehaviour>()).ToList();
		foreach (var p in all) p.mUnlockable = false;
		var weights = new Dictionary<CharacterNames, float> { { CharacterNames.Unicorn, 0.8f }, { CharacterNames.Builder, 0.1f }, { CharacterNames.Dog, 0.1f } };
		foreach (var w in weights)
		{
			// Indexing by the enum value relies on mCharactersAvailable being in CharacterNames
			// order.
			all[(int)w.Key].mUnlockable = true;
			all[(int)w.Key].mUnlockProbability = w.Value;
		}
		var drawn = Enumerable.Range(0, 1000).Select(i => select.UnlockRandomBasedOnProbabilityChar().GetComponent<PlayerBehaviour>().mName).ToList();
		foreach (var w in weights)
			Assert.InRange(drawn.Count(n => n == w.Key), 1000 * w.Value - 50, 1000 * w.Value + 50);
		// The newest unlocked index follows the last draw, not the first unlock.
		Assert.Equal((int)drawn.Last(), select.mNewesUnlockedChar);
		Assert.True(all[(int)CharacterNames.Dog].mUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("DogUnlocked"));

		// Four distinct characters are asked for, none of them Random or the excluded Unicorn.
		var others = select.GetRandomCharacters(4, "Unicorn").Select(c => c.GetComponent<PlayerBehaviour>()).ToList();
		Assert.Equal(4, others.Select(p => p.mName).Distinct().Count());
		Assert.DoesNotContain(others, p => p.mRandom || p.mName == CharacterNames.Unicorn);

		// Repeated 50 times because both picks are random; one pass could miss a wrong pick.
		for (int i = 0; i < 50; i++)
		{
			var mine = select.GetRandomUnlockedChar().GetComponent<PlayerBehaviour>();
			Assert.True(mine.mUnlocked && !mine.mRandom, mine.mName + " is not an owned character");
			var test = select.GetTestChar().GetComponent<PlayerBehaviour>();
			Assert.True(!test.mUnlocked && test.Testable && !test.mHidden, test.mName + " is no test character");
			// GetTestChar also stores the index of the character it returned.
			Assert.Same(select.mCharactersAvailable[select.mTestCharIndex], test.gameObject);
		}
		foreach (var p in all.Where(p => p.Testable)) p.Testable = false;
		// With no testable character left there is nothing to pick, and null comes back.
		Assert.Null(select.GetTestChar());
	}

	/// <summary>
	/// All characters that start unlockable are taken out of the draw, and 21 of them are marked
	/// owned. Then the first two are offered one at a time. After the opening press, each of four
	/// more presses drops one shown candidate, but never the one being drawn. The unlock toasts
	/// come with the fourth press. The second unlock reaches 25 owned and also grants QuestionMark,
	/// which is why that press shows two toasts.
	/// </summary>
	[Fact]
	public void GachaponDropsOneCandidateAPressRetriesAndGrantsTheQuestionMarkAt25Unlocked()
	{
		var g = Begin();
		var all = CharacterSelect.Instance.mCharactersAvailable.Select(c => c.GetComponent<PlayerBehaviour>()).ToList();
		var locked = all.Where(p => p.mUnlockable).ToList();
		foreach (var p in locked) p.mUnlockable = false;
		// Skips the first two, so those remain locked for the two draws below.
		foreach (var p in locked.Skip(2).Take(21)) p.mUnlocked = true; // 23 owned, with Kangaroo and Random
		Points.Instance.AddCoins(152);
		var lines = g.Run("wait 0.1", "click GachaponButton");
		foreach (var draw in locked.Take(2))
		{
			// The only unlockable character, so this draw must pick it.
			draw.mUnlockable = true;
			g.Run("click DiceButton", "wait 2");
			var shown = UnityEngine.Object.FindObjectsOfType<PlayerBehaviour>().ToList();
			for (int drops = 1; drops <= 4; drops++)
			{
				lines = g.Run("click DiceButton");
				// After the nth press exactly n shown characters have gravity switched on.
				Assert.Equal(drops, shown.Count(p => p.GetComponent<Rigidbody>().useGravity));
				Assert.False(shown.Single(p => p.mName == draw.mName).GetComponent<Rigidbody>().useGravity);
			}
			// Taken out again so the second round cannot draw it a second time.
			draw.mUnlockable = false;
			Assert.Equal(draw == locked[0] ? 1 : 2, lines.Count(l => l.StartsWith("toast: ") && l.EndsWith(T("Unlocked"))));
			// At 24 owned the QuestionMark is still locked, and retry reloads the Gachapon scene
			// for the second draw.
			if (draw == locked[0])
			{
				Assert.DoesNotContain(lines, l => l.StartsWith("UnlockedCharacterText"));
				Assert.False(Prefab(CharacterNames.QuestionMark).mUnlocked);
				lines = g.Run("click RetryButton", "wait 0.1");
				Assert.Contains("scene: Gachapon", lines);
			}
		}
		// lines holds the second draw's fourth press, where the 25th unlock grants QuestionMark.
		Assert.Contains("UnlockedCharacterText: " + T("YouUnlocked") + T("Character.Questionmark") + " !", lines);
		Assert.Equal(1, PlayerPrefs.GetInt("QuestionMarkUnlocked"));
		Assert.False(Prefab(CharacterNames.QuestionMark).mHidden);
		// Retry is switched off after this unlock.
		Assert.False(Obj("RetryButton").GetComponent<UnityEngine.UI.Button>().interactable);

		g.Run("click PlayUnlockedButton", "wait 0.1");
		Assert.Equal(CharacterNames.QuestionMark, Player.mName);
	}

	/// <summary>
	/// mNextFreeGift is set in the past so the gift is ready. Each use must set exactly one entry
	/// of mSunkFlags, or IndexOf returns -1 and the count throws. Expected odds are 28, 28, 28, 11
	/// and 5 percent. Per 1000 draws each count must be within 45 of its share, e.g. the last gift
	/// 50 ± 45.
	/// </summary>
	[Fact]
	public void FreeGiftPicksByItsOdds()
	{
		var g = Begin(() => PlayerPrefs.SetString("mNextFreeGift", Past));
		g.Run("wait 0.1", "click FreeGiftButton");
		var gifts = UnityEngine.Object.FindObjectOfType<SpawnFreeGifts>();
		var picks = new int[5];
		var output = Console.Out;
		// Console output is muted for the 1000 draws and restored in finally even if a draw
		// throws.
		Console.SetOut(TextWriter.Null);
		try
		{
			for (int i = 0; i < 1000; i++)
			{
				gifts.UseGachaPon();
				picks[Array.IndexOf(gifts.mSunkFlags, true)]++;
			}
		}
		finally
		{
			Console.SetOut(output);
		}
		int[] percent = { 28, 28, 28, 11, 5 };
		for (int i = 0; i < 5; i++)
			Assert.InRange(picks[i], percent[i] * 10 - 45, percent[i] * 10 + 45);
	}

	[Fact]
	public void QuestKeepsTodaysStateResetsOnANewDayAndCountsOnlyTodaysAcceptedQuest()
	{
		// Quests are indexed by the day of the week; other is tomorrow's slot, seeded as accepted
		// to show it is ignored.
		int day = (int)DateTime.Now.DayOfWeek, other = (day + 1) % 7;
		Action saved(DateTime last) => () =>
		{
			PlayerPrefs.SetInt("QuestAccepted" + day, 1);
			PlayerPrefs.SetInt("QuestProgress" + day, 1);
			PlayerPrefs.SetInt("QuestAccepted" + other, 1);
			PlayerPrefs.SetString("QuestmLastCompleted" + day, last.ToString());
		};
		// A last completion dated yesterday makes today's quest start over: progress 0 in memory
		// and in prefs, and not accepted.
		var g = Begin(saved(DateTime.Now.AddDays(-1)));
		var quest = QuestManager.Instance.mCurrentQuest;
		Assert.Same(QuestManager.Instance.mQuests[day], quest);
		Assert.Equal(new[] { 0, 0 }, new[] { quest.mProgress, PlayerPrefs.GetInt("QuestProgress" + day) });
		Assert.False(quest.mQuestAccepted);
		g.Run("click GooglePlayButton", "click QuestButton", "click AcceptButton");
		// Accepting today's quest also clears the accepted key of the other day.
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("QuestAccepted" + day), PlayerPrefs.GetInt("QuestAccepted" + other) });

		// A last completion dated today keeps the saved accepted flag and progress of 1.
		g = Begin(saved(DateTime.Now));
		quest = QuestManager.Instance.mCurrentQuest;
		Assert.True(quest.mQuestAccepted);
		Assert.Equal(1, quest.mProgress);
		// Progress reported to a quest that is not today's is dropped.
		QuestManager.Instance.mQuests[other].ReportProgress(99);
		Assert.Equal(0, QuestManager.Instance.mQuests[other].mProgress);
		int target = quest.mCompleteProgress;
		// From 1 this reaches target - 1; e.g. target 10 saves 9 and fills the bar to 0.9.
		quest.ReportProgress(target - 2);
		Assert.Equal(target - 1, PlayerPrefs.GetInt("QuestProgress" + day));
		Assert.Equal((target - 1f) / target, QuestManager.Instance.mProgressbar.fillAmount, 3);
		Assert.False(quest.mQuestCompleted);

		var lines = g.Run("click GooglePlayButton", "click QuestButton");
		Assert.Contains("QuestProgressText: " + (target - 1) + "/" + target, lines);
		// The quest is already accepted, so the panel shows progress without an accept button.
		Assert.Null(Obj("AcceptButton"));
		quest.ReportProgress(1);
		// The first report reaches the target and completes the quest; the second must not push
		// progress past it.
		quest.ReportProgress(1);
		Assert.True(quest.mQuestCompleted);
		Assert.Equal(target, quest.mProgress);
		Assert.Equal(1, PlayerPrefs.GetInt("QuestCompleted" + day));
		// Completion adds the quest's reward to the coins once.
		Assert.Equal(48 + quest.mReward, Points.Instance.Coins);
	}

	[Fact]
	public void FreeGiftCountsDownToItsSavedTimeWithAReminderOnTheFirstStart()
	{
		// A first start sets the gift about ten minutes ahead, shows the countdown and schedules a
		// reminder repeating every 3600 s while the button stays disabled.
		var lines = new Game().Start();
		Assert.StartsWith("00:09:5", lines.After("FreeGiftTimeText: "));
		Assert.Contains(lines, l => l.StartsWith("notification: 2 \"" + T("Notification.FreeGiftTitle")) && l.EndsWith("every 3600 s"));
		Assert.False(Obj("FreeGiftButton").GetComponent<UnityEngine.UI.Button>().interactable);

		// A saved time one hour ahead is shown as it stands, and no reminder is scheduled on a
		// later start.
		Begin(() => PlayerPrefs.SetString("mNextFreeGift", DateTime.Now.AddHours(1).ToString()));
		Assert.StartsWith("00:59:5", Shown("FreeGiftTimeText"));
		Assert.Empty(UTNotifications.Manager.Instance.Scheduled);
	}

	[Fact]
	public void InvitePanelComesAfterADeathOnceItsTimeHasComeAndSharesTheHighscore()
	{
		// With no saved invite time, a death brings no invite panel.
		var g = Begin();
		var lines = g.Run(Seq(Go, Hops(2), Die));
		Assert.DoesNotContain(lines, l => l.StartsWith("InvitePanelText"));

		g = Begin(() => PlayerPrefs.SetString("showInvitePanel", Past));
		lines = g.Run(Seq(Go, Hops(2), Die));
		Assert.Contains("InvitePanelText: " + T("Share.YouLike"), lines);
		// Showing the panel moves the next invite roughly a year ahead.
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("showInvitePanel")) - DateTime.Now).TotalDays, 364, 367);
		lines = g.Run("click InviteButton", "click InviteCloseButton", "wait 1");
		// The shared text is formatted with 2, the hops of the round just played.
		Assert.Contains("share: " + string.Format(T("Share.InviteShareText"), 2), lines);
		Assert.Null(Obj("InvitePanel"));
	}

	[Fact]
	public void SocialMediaPanelComesAfterADeathWhenDueLinksOutAndCanBeTurnedOff()
	{
		// A due social media panel replaces the main menu after the end screen closes. Each button
		// opens its link. Turning it off closes the panel, brings back the menu and moves the next
		// showing about three days ahead.
		var g = Begin(() => PlayerPrefs.SetString("mNextSocialMediaPanelShow", Past));
		var lines = g.Run(Seq(Go, Hops(2), Die, "click EndscreenCloseButton"));
		Assert.Contains("SocialMediaHeader: " + T("SocialMedia.Header"), lines);
		Assert.Null(Obj("PlayButton"));
		lines = g.Run("click TwitterButton", "click FacebookButton", "click InstaButton", "click DontShowAnymoreButton");
		Assert.Contains("open url: https://twitter.com/examplestudio", lines);
		Assert.Contains("open url: https://facebook.com/1000000000000002", lines);
		Assert.Contains("open url: https://www.instagram.com/examplegame/", lines);
		Assert.Null(Obj("SocialMediaPanel"));
		Assert.NotNull(Obj("PlayButton"));
		Assert.NotNull(Obj("GetCoinsButton"));
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("mNextSocialMediaPanelShow")) - DateTime.Now).TotalDays, 2.9, 3);

		// With mMayShowSocialMediaPanel at 0 the panel stays away even when it is due.
		g = Begin(() => { PlayerPrefs.SetString("mNextSocialMediaPanelShow", Past); PlayerPrefs.SetInt("mMayShowSocialMediaPanel", 0); });
		g.Run(Seq(Go, Hops(2), Die));
		Assert.Null(Obj("SocialMediaPanel"));
	}

	[Fact]
	public void TestPlayWaitsFiveMinutesFromTheFirstStart()
	{
		var g = Begin();
		var lines = g.Run(Seq(Go, Hops(2), Die, "click EndscreenCloseButton", "wait 0.1"));
		Assert.DoesNotContain(lines, l => l.StartsWith("TestText"));
		// The next test play is saved about five minutes ahead, so nothing is offered after the
		// first round.
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("mNextTestPlay")) - DateTime.Now).TotalSeconds, 290, 300);
	}

	[Fact]
	public void HighscoreCountsEveryRoundAndItsPanelNeedsAnEarlierOneBeatenAboveTheMinimum()
	{
		var g = Begin();
		var next = new[] { "click EndscreenCloseButton", "click PlayButton", "wait 0.1" };
		// Rounds of 2 and 4 hops: 4 beats 2, yet no panel appears, while 7 below does; the minimum
		// is passed above 4 and at most at 7.
		var lines = g.Run(Seq(Go, Hops(2), Die, next, Hops(4), Die));
		Assert.DoesNotContain(lines, l => l.StartsWith("HighscorePanel2Text"));
		lines = g.Run(Seq(next, Hops(7), Die));
		Assert.Contains("HighscorePanel2Text: " + string.Format(T("Text.Highscore2"), 7), lines);
		lines = g.Run("click HighscoreShareButton", "click HighscoreCloseButton");
		Assert.Contains("share: " + string.Format(T("Share.NewHighscore"), 7) + " [image 360x640]", lines);
		Assert.Null(Obj("HighscorePanel"));

		lines = g.Run(Seq(next, Hops(6), Die)); // beats the rounds before the last, not the highscore
		Assert.DoesNotContain(lines, l => l.StartsWith("HighscorePanel2Text"));
		var stats = AnalyticsManager.Instance;
		// 2 + 4 + 7 + 6 = 19 hops in 4 rounds; the integer average is 19 / 4 = 4, and the
		// highscore stays 7.
		Assert.Equal(new[] { 19, 4, 7, 7 }, new[] { stats.mTotalHops, stats.mAverageHops, stats.mPersonalHighscoreHops, stats.mOldPersonalHighscore });
		Assert.Equal(new[] { 19, 4, 7 }, new[] { "TotalHops", "RoundsCounted", "PersonalHighscoreHops" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void EndscreenCloseShowsAnInterstitialEveryFifthTimeAndTheAdHintAfterFiveRoundsOr500Hops()
	{
		// The counter starts at 4. The first close only raises it to 5. The next close shows the
		// video and sets it back to 1. With three rounds counted, the second of these rounds makes
		// five, which brings the ad hint.
		var g = Begin(() => PlayerPrefs.SetInt("ShowInterstitialCount", 4));
		RoundsPlayedCounter.mRoundsPlayed = 3;
		var next = new[] { "click PlayButton", "wait 0.1" };
		var lines = g.Run(Seq(Go, Hops(1), Die, "click EndscreenCloseButton"));
		Assert.DoesNotContain("ad: video", lines);
		Assert.Null(Obj("AdsHintPanel"));
		Assert.Equal(5, PlayerPrefs.GetInt("ShowInterstitialCount"));

		lines = g.Run(Seq(next, Hops(1), Die, "click EndscreenCloseButton"));
		Assert.Contains("ad: video", lines);
		Assert.Equal(1, PlayerPrefs.GetInt("ShowInterstitialCount"));
		Assert.Contains("AdHintText: " + T("Text.AdHint"), lines);
		lines = g.Run("click AdHintYesButton");
		Assert.Contains("ad: rewardedVideo", lines);
		// Watching the hint's rewarded video pays coins, and then the menu comes back.
		Assert.Equal(60, Points.Instance.Coins);
		Assert.Null(Obj("AdsHintPanel"));
		Assert.NotNull(Obj("MainMenuPanel"));
		// After the hint the counters start over: no rounds, five rounds to play, no hops.
		Assert.Equal(new[] { 0, 5, 0 }, new[] { RoundsPlayedCounter.mRoundsPlayed, RoundsPlayedCounter.mRoundsToPlay, RoundsPlayedCounter.mCurrentHops });

		// 499 plus one hop reaches 500, which brings the hint again without five rounds.
		RoundsPlayedCounter.mCurrentHops = 499;
		g.Run(Seq(next, Hops(1), Die, "click EndscreenCloseButton"));
		Assert.NotNull(Obj("AdsHintPanel"));
		g.Run("click AdHintNoButton");
		Assert.NotNull(Obj("MainMenuPanel"));
	}

	[Fact]
	public void EveryObstacleAndTheLeftEdgeOfferARevivePaidOnlyByAWatchedVideo()
	{
		var g = Begin();
		g.Run(Go);
		// Each obstacle and the left edge must lead to Revivable with the revive panel. Restart
		// begins a new round, so each hit gets a fresh revive.
		foreach (var hit in new[] { "collide Water", "collide Train", "collide Fence", "enter LeftEdge" })
		{
			g.Run(Seq(Hops(1), hit));
			Assert.True(GameState.Revivable == FSM.Instance.CurrentState, hit);
			Assert.NotNull(Obj("RevivePanel"));
			g.Run("click ReviveYesButton", "click RestartButton", "wait 0.1");
			Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
		}

		// With no ad ready the revive button is disabled.
		Advertisement.TestReady = false;
		var lines = g.Run(Seq(Hops(1), "collide Water", "click ReviveYesButton"));
		Assert.Contains("ReviveYesButton is not interactable", lines);
		Advertisement.TestReady = true; // ready by the next death of this round
		lines = g.Run(Seq("click PauseButton", "click PlayButton", Hops(1), "collide Water", "click ReviveYesButton"));
		Assert.Contains("ad: rewardedVideo", lines);
		Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
		// A second fatal hit in the same round goes straight to Dead, because one revive per round
		// was taken.
		g.Run(Seq(Hops(1), "collide Water")); // the round's revive is used
		Assert.Equal(GameState.Dead, FSM.Instance.CurrentState);

		g.Run("collide StartGround", "wait 2", "click EndscreenCloseButton", "click PlayButton", "wait 0.1");
		// A skipped or failed video shows its own error toast, keeps the player Revivable and
		// leaves the No answer available.
		foreach (var answer in new[] { ShowResult.Skipped, ShowResult.Failed })
		{
			Advertisement.TestResult = answer;
			lines = g.Run(Seq(Hops(1), "collide Water", "click ReviveYesButton"));
			Assert.Contains("toast: " + T(answer == ShowResult.Skipped ? "Error:VideoCancelled" : "Error:VideoCanNotBeShown"), lines);
			Assert.Equal(GameState.Revivable, FSM.Instance.CurrentState);
			Assert.NotNull(Obj("ReviveNoButton")); // the player can still answer
			g.Run("click ReviveNoButton", "collide StartGround", "wait 2", "click EndscreenCloseButton", "click PlayButton", "wait 0.1");
		}
	}

	[Fact]
	public void ShopPlaysHiddenOnesBuysOnlyWhatTheStoreCompletesAndGrantsTheQuestionMarkAt25()
	{
		var g = Begin();
		// Marks 22 unlockable characters as owned, JackInTheBox excluded so it can be bought
		// below.
		foreach (var p in Prefabs.Characters.Select(c => c.GetComponent<PlayerBehaviour>())
			.Where(p => p.mUnlockable && p.mName != CharacterNames.JackInTheBox).Take(22))
			PlayerPrefs.SetInt(p.mName + "Unlocked", 1);
		StandardPurchasingModule.TestStoreReachable = StandardPurchasingModule.TestCompletePurchases = true;
		// Sixteen Next presses land on a hidden character. Playing it loads Scene1 without any
		// toast, and the character is then unlocked and no longer hidden.
		var lines = g.Run(Seq("click ShopButton", Enumerable.Repeat("click NextButton", 16), "click PlayOrBuyButton", "wait 0.5"));
		Assert.Contains("scene: Scene1", lines);
		Assert.DoesNotContain(lines, l => l.StartsWith("toast:"));
		Assert.True(Player.mUnlocked && !Player.mHidden);

		// One step back is JackInTheBox; with the store completing the purchase, buying it reaches
		// 25 owned and grants QuestionMark as well.
		lines = g.Run("click PauseButton", "click ShopButton", "click PrevButton", "click PlayOrBuyButton", "wait 0.6");
		Assert.True(Prefab(CharacterNames.JackInTheBox).mUnlocked);
		Assert.Equal(1, PlayerPrefs.GetInt("JackInTheBoxUnlocked"));
		Assert.Contains("toast: " + T("QuestionMark") + T("Unlocked"), lines);
		Assert.Contains("UnlockedCharacterText: " + T("YouUnlocked") + T("Character.Questionmark") + " !", lines);
		Assert.Contains("QuestionMarkEntry: " + T("Character.Questionmark") + " (" + T("Shop.Owned") + ")", lines);
		Assert.Contains("CharsOwnedText: 25/54", lines);
		Assert.Equal(1, PlayerPrefs.GetInt("QuestionMarkUnlocked"));

		g.Run("click PlayUnlockedButton", "wait 0.5");
		Assert.Equal(CharacterNames.QuestionMark, Player.mName);
	}

	[Fact]
	public void SpeedRisesToItsCapMovesTheCameraOnlyWhilePlayingAndResetsForANewRound()
	{
		var g = Begin();
		var cam = Camera.main.transform;
		float x = cam.position.x;
		g.Run("wait 1");
		Assert.Equal(x, cam.position.x);
		g.Run(Go);
		// After 25 raises the factor is at its cap, so the 26th leaves it unchanged.
		for (int i = 0; i < 25; i++) SpeedScript.Instance.RaiseSpeed();
		float top = SpeedScript.Instance.mSpeedFactor;
		SpeedScript.Instance.RaiseSpeed();
		Assert.Equal(top, SpeedScript.Instance.mSpeedFactor);
		Assert.InRange(top, 2.95f, 3.1f);
		// The stage starts at 1, as the reset below shows, and every one of the 26 calls adds to
		// it, the capped one included.
		Assert.Equal(27, SpeedScript.Instance.mStage);
		// Gravity is scaled by the speed factor, e.g. a factor of 3 gives -29.43.
		Assert.Equal(-9.81f * top, Physics.gravity.y, 2);
		x = cam.position.x;
		g.Run("wait 1");
		// The camera moves 2 × factor per second while playing, e.g. about 6 units at a factor of
		// 3; before Go it did not move at all.
		Assert.Equal(x + 2 * top, cam.position.x, 1);

		g.Run("click RestartButton", "wait 0.1");
		Assert.Equal(new[] { 1f, 1f }, new[] { SpeedScript.Instance.mSpeedFactor, SpeedScript.Instance.mStage });
	}

	[Fact]
	public void UnlocksProgressAndSettingsAreKeptForTheNextStart()
	{
		// Run inside a temporary folder with a prefs file, so the second Game reads what the first
		// one wrote.
		InTempFolder(() =>
		{
			var g = new Game();
			g.Start(withPrefsFile: true);
			StandardPurchasingModule.TestStoreReachable = StandardPurchasingModule.TestCompletePurchases = true;
			// Turns notifications off, gets coins, buys and plays the next shop character, plays 3
			// hops, sets the sound slider to -40 and quits.
			g.Run(Seq("click OptionsButton", "click NotificationButton", "click CloseOptionsButton", "click GetCoinsButton", "click ShopButton",
				"click NextButton", "click PlayOrBuyButton", "click PlayOrBuyButton", "wait 0.5", Hops(3), Die, "click EndscreenCloseButton",
				"click OptionsButton", "slide SoundSlider -40", "click CloseOptionsButton", "click QuitButton", "click QuitYesButton"));
			Assert.True(g.Stopped);
			g.Stop(); // the tutorial seen and the volume are saved as the game quits

			g = new Game();
			g.Start(withPrefsFile: true);
			// Coins, hop stats, the chosen character and the SFX volume are all read back after
			// the restart.
			Assert.Equal(60, Points.Instance.Coins);
			Assert.Equal(new[] { 3, 3, 3 }, new[] { AnalyticsManager.Instance.mTotalHops, AnalyticsManager.Instance.mAverageHops, AnalyticsManager.Instance.mPersonalHighscoreHops });
			Assert.Equal(CharacterNames.Unicorn, Player.mName);
			Build.Mixer.GetFloat("SFXVolume", out float sfx);
			Assert.Equal(-40f, sfx);
			g.Run("click OptionsButton");
			Assert.Equal(new[] { T("OFF"), T("OFF") }, new[] { Shown("NotificationText"), Shown("TutorialText") });
			g.Run("click CloseOptionsButton", "click PlayButton");
			// Play goes straight to Playing because the tutorial is recorded as seen.
			Assert.Equal(GameState.Playing, FSM.Instance.CurrentState);
		});
	}
}
