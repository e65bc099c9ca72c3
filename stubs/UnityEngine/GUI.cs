// Stand-in for the Unity engine: immediate-mode GUI buttons; nothing is drawn, the host presses a label.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		static readonly HashSet<string> sPressed = new HashSet<string>();

		/// <summary>True once for a label the host pressed for this frame.</summary>
		public static bool Button(Rect position, string text) { return sPressed.Remove(text); }

		/// <summary>Host: presses the button with this label in the next frame's OnGUI.</summary>
		public static void Press(string label) { sPressed.Add(label); }

		internal static void EndFrame() { sPressed.Clear(); }
	}
}
