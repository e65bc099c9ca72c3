// Stand-in for the Unity engine: keyboard and touch input, set by the host (the start or a test) for one frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Escape = 27, A = 97, D = 100
	}

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> sDown = new HashSet<KeyCode>(), sUp = new HashSet<KeyCode>();
		static readonly List<Touch> sTouches = new List<Touch>();

		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return sUp.Contains(key); }
		public static int touchCount { get { return sTouches.Count; } }
		public static Touch[] touches { get { return sTouches.ToArray(); } }

		/// <summary>Host: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key) { sDown.Add(key); }

		/// <summary>Host: the key goes up in the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { sUp.Add(key); }

		/// <summary>Host: a touch at x pixel x (mid height) in the next frame; a second call in the same frame adds a second finger.</summary>
		public static void SetTouch(float x, TouchPhase phase)
		{
			sTouches.Add(new Touch { position = new Vector2(x, Screen.height / 2f), phase = phase });
		}

		/// <summary>Clears this frame's key changes and touches (called at the end of each frame).</summary>
		internal static void EndFrame() { sDown.Clear(); sUp.Clear(); sTouches.Clear(); }

	}
}
