// Stand-in for the Unity engine: UnityEvent and UnityAction (runtime listeners only).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		List<Delegate> mCalls = new List<Delegate>();

		protected void Add(Delegate call) { mCalls.Add(call); }
		protected Delegate[] Calls { get { return mCalls.ToArray(); } }

		/// <summary>A copy with its own listener list (for a copied UI component).</summary>
		internal T Copy<T>() where T : UnityEventBase
		{
			var c = (T)MemberwiseClone();
			c.mCalls = new List<Delegate>(mCalls);
			return c;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { Add(call); }
		public void Invoke() { foreach (UnityAction a in Calls) a(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in Calls) a(arg0); }
	}
}
