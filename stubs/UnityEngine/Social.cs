// Stand-in for the Unity engine: UnityEngine.Social, served by the active social platform (a local one whose
// user never signs in, until GooglePlayGames' PlayGamesPlatform.Activate replaces it).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static ISocialPlatform Active { get; set; } = new Local();

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }

		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}
