// Stand-in for the Unity engine: the player loop, Time, and the host API that the start and the tests drive
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		public static bool QuitRequested;

		internal static readonly List<GameObject> sObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> sStarts = new List<MonoBehaviour>();
		internal static readonly List<MonoBehaviour> sDeferred = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> sRoutines = new List<Coroutine>();
		internal static readonly List<Invocation> sInvokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, double>> sDestroy = new List<KeyValuePair<Object, double>>();
		internal static int sLoading, sPrefabScope;

		internal sealed class Invocation
		{
			internal MonoBehaviour mOwner;
			internal string mName;
			internal double mDue, mRate;
		}

		/// <summary>Destroys every object (prefabs too, without messages) and clears scenes, PlayerPrefs, time, input and the quit flag.</summary>
		public static void Reset()
		{
			foreach (GameObject g in sObjects)
			{
				g.mDestroyed = true;
				g.mComponents.ForEach(c => c.mDestroyed = true);
			}
			sObjects.Clear();
			sBehaviours.Clear();
			sStarts.Clear();
			sDeferred.Clear();
			sRoutines.Clear();
			sInvokes.Clear();
			sDestroy.Clear();
			sLoading = sPrefabScope = 0;
			QuitRequested = false;
			Application.Reset();
			SceneManager.Reset();
			PlayerPrefs.Reset();
			Time.Reset();
			StandIns.Reset();
		}

		/// <summary>One frame: pending loads, Starts, FixedUpdate and physics, Update, coroutines, Invokes, LateUpdate, OnGUI, end of frame, destroys.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.sTime += 0.02;
			Time.sFixed += 0.02;
			SceneManager.LoadPending();
			Advertisements.Advertisement.Ended();
			while (sStarts.Count > 0)
			{
				MonoBehaviour b = sStarts[0];
				sStarts.RemoveAt(0);
				if (!b.mOn || b.mStarted) continue;
				b.mStarted = true;
				if (Call(b, Start) is IEnumerator e) b.StartCoroutine(e);
			}
			for (; Time.fixedDeltaTime > 0 && Time.sFixed >= Time.fixedDeltaTime - 1e-6; Time.sFixed -= Time.fixedDeltaTime)
			{
				Each(FixedUpdate);
				Rigidbody.Step(Time.fixedDeltaTime);
			}
			Each(Update);
			foreach (Coroutine c in sRoutines.ToArray())
				if (c.mFrame < Time.frameCount && Ready(c)) Resume(c);
			foreach (Invocation i in sInvokes.ToArray())
			{
				if (Time.sTime < i.mDue - 1e-6 || !sInvokes.Contains(i)) continue;
				i.mDue += i.mRate;
				CallByName(i.mOwner, i.mName, null);
			}
			Each(LateUpdate);
			Each(OnGUI);
			sRoutines.FindAll(c => c.mWait is WaitForEndOfFrame).ForEach(Resume);
			for (int i = 0; i < sDestroy.Count;)
			{
				if (sDestroy[i].Value > Time.sTime + 1e-6) { i++; continue; }
				Object o = sDestroy[i].Key;
				sDestroy.RemoveAt(i);
				Kill(o);
			}
			Input.EndFrame();
			GUI.EndFrame();
		}

		static void RunFrames(int n)
		{
			for (int i = 0; i < n && !QuitRequested; i++) Frame();
		}

		public static void RunSeconds(float s) { RunFrames((int)Math.Ceiling(s / FrameTime - 1e-3)); }

		/// <summary>The start ends as the game quits: the live objects are disabled and destroyed, then PlayerPrefs are written to their file.</summary>
		public static void Stop()
		{
			sObjects.FindAll(g => g.mTransform.mParent is null && !g.mPrefab).ForEach(Kill);
			PlayerPrefs.Save();
		}

		/// <summary>While the scope is not disposed, every new GameObject is a prefab asset: outside every scene, never updated or found, only copied by Instantiate.</summary>
		public static IDisposable Prefabs()
		{
			sPrefabScope++;
			return new Scope();
		}

		sealed class Scope : IDisposable
		{
			bool mDone;
			public void Dispose() { if (!mDone) sPrefabScope--; mDone = true; }
		}

		public static bool IsPrefab(GameObject go) { return go.transform.root.gameObject.mPrefab; }

		// Runs a scene builder: Awake/OnEnable of what it adds run after it returns, in creation order.
		internal static void Build(Action build)
		{
			sLoading++;
			try { build(); }
			finally { sLoading--; }
			if (sLoading > 0) return;
			MonoBehaviour[] l = sDeferred.ToArray();
			sDeferred.Clear();
			foreach (MonoBehaviour b in l)
			{
				b.mDeferred = false;
				b.Refresh();
			}
		}

		internal static void RefreshTree(GameObject g)
		{
			foreach (Component c in g.mComponents.ToArray()) (c as MonoBehaviour)?.Refresh();
			foreach (Transform t in g.mTransform.mChildren.ToArray()) RefreshTree(t.mGameObject);
		}

		internal static void Collect(GameObject g, List<GameObject> l)
		{
			l.Add(g);
			foreach (Transform t in g.mTransform.mChildren) Collect(t.mGameObject, l);
		}

		internal static List<GameObject> FindGameObjects(Predicate<GameObject> p)
		{
			return sObjects.FindAll(g => g.activeInHierarchy && !IsPrefab(g) && p(g));
		}

		internal static List<Object> Find(Type type, bool all, bool first)
		{
			var l = new List<Object>();
			foreach (GameObject g in sObjects)
			{
				if (!all && (!g.activeInHierarchy || IsPrefab(g))) continue;
				if (type.IsInstanceOfType(g)) l.Add(g);
				l.AddRange(g.mComponents.FindAll(type.IsInstanceOfType));
				if (first && l.Count > 0) break;
			}
			return l;
		}

		// Destroys at once: OnDisable and OnDestroy of every script in the hierarchy, then the objects.
		internal static void Kill(Object o)
		{
			if (!o) return;
			if (o is GameObject g)
			{
				if (g.mDying) return;
				var gos = new List<GameObject>();
				Collect(g, gos);
				gos.ForEach(x => x.mDying = true);
				var bs = new List<MonoBehaviour>();
				gos.ForEach(x => bs.AddRange(x.GetComponents<MonoBehaviour>()));
				foreach (MonoBehaviour b in bs) Disable(b);
				foreach (MonoBehaviour b in bs) if (b.mAwoken && !b.mDestroyed) Call(b, OnDestroy);
				g.mTransform.mParent?.mChildren.Remove(g.mTransform);
				foreach (GameObject x in gos)
				{
					sObjects.Remove(x);
					x.mComponents.ForEach(Dead);
					x.mDestroyed = true;
				}
			}
			else if (o is Component c)
			{
				// Destroying a Transform is silently ignored here; Unity refuses it too but logs
				// an error.
				if (c is Transform) return;
				if (c is MonoBehaviour b)
				{
					Disable(b);
					if (b.mAwoken) Call(b, OnDestroy);
				}
				c.mGameObject.mComponents.Remove(c);
				Dead(c);
			}
			else o.mDestroyed = true;
		}

		static void Disable(MonoBehaviour b)
		{
			if (!b.mOn) return;
			b.mOn = false;
			Call(b, OnDisable);
		}

		static void Dead(Component c)
		{
			if (c is MonoBehaviour b)
			{
				sBehaviours.Remove(b);
				b.StopAllCoroutines();
				b.CancelInvoke();
			}
			c.mDestroyed = true;
		}

		// Messages, found by name at any visibility and cached per type.
		internal const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5, OnGUI = 6, OnDisable = 7, OnDestroy = 8;
		static readonly string[] sMessages = { "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnGUI", "OnDisable", "OnDestroy" };
		static readonly Dictionary<Type, MethodInfo[]> sMsgs = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<(Type, string), MethodInfo> sByName = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMethod(Type type, string name, int maxArgs)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxArgs) return m;
			return null;
		}

		internal static object Call(MonoBehaviour b, int message)
		{
			Type t = b.GetType();
			if (!sMsgs.TryGetValue(t, out MethodInfo[] ms))
				sMsgs[t] = ms = Array.ConvertAll(sMessages, n => FindMethod(t, n, 0));
			return ms[message] == null ? null : Invoke(b, ms[message], null);
		}

		internal static object CallByName(MonoBehaviour b, string name, object arg)
		{
			var key = (b.GetType(), name);
			if (!sByName.TryGetValue(key, out MethodInfo m)) sByName[key] = m = FindMethod(key.Item1, name, 1);
			return m == null ? null : Invoke(b, m, m.GetParameters().Length == 0 ? null : new[] { arg });
		}

		// As in Unity, an exception in a script is logged and the frame goes on.
		static object Invoke(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		static void Each(int message)
		{
			foreach (MonoBehaviour b in sBehaviours.ToArray())
				if (b.mOn && b.mStarted) Call(b, message);
		}

		// Coroutines: run up to the next yield; what it yields says when it goes on.
		internal static void Step(Coroutine c)
		{
			bool more;
			try { more = c.mRoutine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (c.mDone) return;
			if (!more)
			{
				Stop(c);
				return;
			}
			object y = c.mRoutine.Current;
			c.mFrame = Time.frameCount;
			if (y is WaitForSeconds w) c.mWake = Time.sTime + w.mSeconds;
			c.mWait = y;
		}

		static bool Ready(Coroutine c)
		{
			object y = c.mWait;
			if (y is WaitForSeconds) return Time.sTime >= c.mWake - 1e-6;
			// Any other yield, a Coroutine or AsyncOperation included, resumes on the next frame
			// here, while Unity waits for that coroutine or operation to finish.
			return !(y is WaitForEndOfFrame);
		}

		static void Resume(Coroutine c)
		{
			if (c.mDone) return;
			if (c.mOwner.mDestroyed || !c.mOwner.mGameObject.activeInHierarchy) Stop(c);
			else Step(c);
		}

		internal static void Stop(Coroutine c)
		{
			c.mDone = true;
			sRoutines.Remove(c);
		}
	}

	public static class Time
	{
		internal static double sTime, sFixed;

		public static float time { get { return (float)sTime; } }
		/// <summary>
		/// Always 0.02 here, whatever time really passes, while Unity measures each frame; inside
		/// FixedUpdate Unity gives fixedDeltaTime, which here may differ once it is changed.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameTime; } }
		public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
		public static int frameCount { get; internal set; }

		internal static void Reset()
		{
			sTime = sFixed = 0;
			fixedDeltaTime = Engine.FrameTime;
			frameCount = 0;
		}
	}
}
