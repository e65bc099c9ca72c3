// Stand-in for the Unity engine: MonoBehaviour (messages, coroutines, Invoke) and the yield instructions
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mOn, mStarted, mDeferred;

		// Runs Awake on first activation and OnEnable/OnDisable when "active and enabled" changes.
		internal void Refresh()
		{
			if (mDestroyed || mGameObject.mDying || Engine.IsPrefab(mGameObject)) return;
			if (Engine.sLoading > 0)
			{
				if (!mDeferred) Engine.sDeferred.Add(this);
				mDeferred = true;
				return;
			}
			bool active = mGameObject.activeInHierarchy;
			if (active && !mAwoken)
			{
				mAwoken = true;
				Engine.Call(this, Engine.Awake);
				if (mDestroyed) return;
				active = mGameObject.activeInHierarchy;
			}
			bool on = active && mEnabled;
			if (on != mOn)
			{
				mOn = on;
				Engine.Call(this, on ? Engine.OnEnable : Engine.OnDisable);
				if (on && !mStarted) Engine.sStarts.Add(this);
			}
			if (!active) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { mRoutine = routine, mOwner = this };
			Engine.sRoutines.Add(c);
			Engine.Step(c);
			return c;
		}

		public void StopAllCoroutines() { Engine.sRoutines.FindAll(c => ReferenceEquals(c.mOwner, this)).ForEach(Engine.Stop); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			// A name with no matching method is later skipped in silence here, where Unity logs
			// that it couldn't be called.
			Engine.sInvokes.Add(new Engine.Invocation { mOwner = this, mName = methodName, mDue = Time.sTime + time, mRate = repeatRate });
		}

		public void CancelInvoke() { Engine.sInvokes.RemoveAll(i => ReferenceEquals(i.mOwner, this)); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal object mWait;
		internal double mWake;
		internal int mFrame;
		internal bool mDone;

		internal Coroutine() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal int mScene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}
