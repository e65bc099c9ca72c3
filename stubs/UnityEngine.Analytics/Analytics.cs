// Stand-in for the Unity engine: Unity Analytics; each custom event is printed as `analytics: NAME {key=value, ...}`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.Out.WriteLine("analytics: " + customEventName + " {"
				+ string.Join(", ", eventData.Select(kv => kv.Key + "=" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture))) + "}");
		}
	}
}
