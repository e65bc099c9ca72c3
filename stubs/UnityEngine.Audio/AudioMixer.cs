// Stand-in for the Unity engine: audio mixer assets; exposed parameters are kept, nothing is heard.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		readonly Dictionary<string, float> mValues = new Dictionary<string, float>();

		public bool SetFloat(string name, float value) { mValues[name] = value; return true; }
		public bool GetFloat(string name, out float value) { return mValues.TryGetValue(name, out value); }
	}

	public class AudioMixerSnapshot : Object
	{
		public void TransitionTo(float timeToReach) { }
	}
}
