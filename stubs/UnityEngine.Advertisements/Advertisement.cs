// Ad service stand-in for UnityEngine.Advertisements (Unity Ads): a video is ready and finishes as the next frame begins unless a
// test sets TestReady or TestResult; each show prints `ad: PLACEMENT`, banners print `ad: banner PLACEMENT shown` and `ad: banner hidden`.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		/// <summary>Test: whether videos are ready (true by default).</summary>
		public static bool TestReady = true;

		/// <summary>Test: how a shown video ends (Finished by default).</summary>
		public static ShowResult TestResult = ShowResult.Finished;

		public static bool IsReady(string placementId = "video") { return TestReady; }

		static Action sEnded;

		/// <summary>Plays the video, which ends as the next frame begins; not ready ends it as Failed.</summary>
		public static void Show(string placementId = "video", ShowOptions showOptions = null)
		{
			Console.Out.WriteLine("ad: " + placementId + (TestReady ? "" : " (not ready)"));
			ShowResult result = TestReady ? TestResult : ShowResult.Failed;
			if (showOptions != null && showOptions.resultCallback != null)
				sEnded += () => showOptions.resultCallback(result);
		}

		/// <summary>Engine: hands the videos shown since the last frame their result.</summary>
		internal static void Ended()
		{
			Action ended = sEnded;
			sEnded = null;
			if (ended != null) ended();
		}

		public static class Banner
		{
			public static void Show(string placementId = "banner") { Console.Out.WriteLine("ad: banner " + placementId + " shown"); }
			public static void Hide(bool destroy = false) { Console.Out.WriteLine("ad: banner hidden"); }
		}

		internal static void Reset() { TestReady = true; TestResult = ShowResult.Finished; sEnded = null; }
	}
}
