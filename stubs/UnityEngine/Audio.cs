// Stand-in for the Unity engine: audio sources and clips; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play() { }
		public void Stop() { }
	}
}
