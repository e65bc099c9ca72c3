// Stand-in for the Unity engine: scene management; the start registers a builder for each scene
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		internal Scene(string name) { this.name = name; }

		public string name { get; }
	}

	public static class SceneManager
	{
		static readonly List<KeyValuePair<string, Action>> sScenes = new List<KeyValuePair<string, Action>>();
		static readonly List<AsyncOperation> sPending = new List<AsyncOperation>();
		static Scene sActive = new Scene("");

		/// <summary>Host: the scene NAME is made by BUILD.</summary>
		public static void Register(string name, Action build)
		{
			int i = sScenes.FindIndex(s => s.Key == name);
			if (i >= 0) sScenes[i] = new KeyValuePair<string, Action>(name, build);
			else sScenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static Scene GetActiveScene() { return sActive; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName); }

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			int index = sScenes.FindIndex(s => s.Key == sceneName);
			if (index < 0)
			{
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return null;
			}
			// Progress starts at 0.9, and the load waits only for the next frame and
			// allowSceneActivation; Unity's background load climbs toward 0.9 first.
			var op = new AsyncOperation { mScene = index, progress = 0.9f };
			sPending.Add(op);
			return op;
		}

		// At the start of a frame: loads in order, while activation is allowed.
		internal static void LoadPending()
		{
			while (sPending.Count > 0 && sPending[0].allowSceneActivation)
			{
				AsyncOperation op = sPending[0];
				sPending.RemoveAt(0);
				foreach (GameObject g in Engine.sObjects.ToArray())
					if (g.transform.parent is null && !g.mPrefab && !g.mDontDestroy) Engine.Kill(g);
				sActive = new Scene(sScenes[op.mScene].Key);
				Engine.Build(sScenes[op.mScene].Value);
				op.progress = 1;
				op.isDone = true;
			}
		}

		internal static void Reset()
		{
			sScenes.Clear();
			sPending.Clear();
			sActive = new Scene("");
		}
	}
}
