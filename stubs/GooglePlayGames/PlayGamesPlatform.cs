// Sign-in service stand-in for GooglePlayGames: a local player signs in at once; scores, achievements
// and events are kept per id on this platform object and printed as `play games: ...` lines.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Events;
using GooglePlayGames.BasicApi.Quests;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform sInstance;

		public static bool DebugLogEnabled { get; set; }

		// One platform a start (Engine.Reset begins a new one, signed out, nothing reported).
		public static PlayGamesPlatform Instance {
			get { return sInstance ?? (sInstance = new PlayGamesPlatform()); }
		}

		// A later call keeps the platform that is there, and its signed-in player.
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
			sInstance = sInstance ?? new PlayGamesPlatform();
		}

		// For Engine.Reset (called from the engine stand-in's StandIns.Reset).
		internal static void Reset()
		{
			sInstance = null;
		}

		public static PlayGamesPlatform Activate()
		{
			UnityEngine.Social.Active = Instance;
			return Instance;
		}

		readonly PlayGamesLocalUser mLocalUser = new PlayGamesLocalUser();

		public ILocalUser localUser { get { return mLocalUser; } }
		public EventsClient Events { get; } = new EventsClient();
		public QuestsClient Quests { get; } = new QuestsClient();
		// Best score per leaderboard id; achievement value per id (percent for ReportProgress, steps for IncrementAchievement).
		readonly Dictionary<string, long> mScores = new Dictionary<string, long>();
		readonly Dictionary<string, double> mAchievements = new Dictionary<string, double>();

		public bool IsAuthenticated()
		{
			return mLocalUser.authenticated;
		}

		public void SignOut()
		{
			mLocalUser.mAuthenticated = false;
			Console.Out.WriteLine("play games: signed out");
		}

		bool SignedIn(Action<bool> callback)
		{
			if (!IsAuthenticated() && callback != null)
				callback(false);
			return IsAuthenticated();
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!SignedIn(callback))
				return;
			long best;
			mScores[board] = mScores.TryGetValue(board, out best) ? Math.Max(best, score) : score;
			Console.Out.WriteLine("play games: score " + board + " = " + score + " (best " + mScores[board] + ")");
			if (callback != null)
				callback(true);
		}

		public void ReportProgress(string achievementId, double progress, Action<bool> callback)
		{
			if (!SignedIn(callback))
				return;
			double old;
			mAchievements[achievementId] = mAchievements.TryGetValue(achievementId, out old) ? Math.Max(old, progress) : progress;
			Console.Out.WriteLine("play games: achievement " + achievementId + " = " + mAchievements[achievementId] + "%");
			if (callback != null)
				callback(true);
		}

		public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
		{
			if (!SignedIn(callback))
				return;
			double old;
			mAchievements.TryGetValue(achievementId, out old);
			mAchievements[achievementId] = old + steps;
			Console.Out.WriteLine("play games: achievement " + achievementId + " = " + mAchievements[achievementId] + " steps");
			if (callback != null)
				callback(true);
		}

		public void ShowAchievementsUI()
		{
			Console.Out.WriteLine("play games: achievements ui");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Console.Out.WriteLine("play games: leaderboard ui " + leaderboardId);
		}
	}

	public class PlayGamesLocalUser : ILocalUser
	{
		internal bool mAuthenticated;

		public bool authenticated { get { return mAuthenticated; } }

		// Sign-in always succeeds for the local player.
		public void Authenticate(Action<bool> callback)
		{
			if (!mAuthenticated)
				Console.Out.WriteLine("play games: signed in as Player");
			mAuthenticated = true;
			if (callback != null)
				callback(true);
		}
	}
}
