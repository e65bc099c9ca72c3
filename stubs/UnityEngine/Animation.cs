// Stand-in for the Unity engine: legacy Animation with clip states by name, Animator and clips; nothing moves.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object { }

	public class AnimationState
	{
		public int layer;
		public float speed = 1;

		public void AddMixingTransform(Transform mix, bool recursive = true) { }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();

		/// <summary>The state of the clip added under this name, or null.</summary>
		public AnimationState this[string name] { get { AnimationState s; mStates.TryGetValue(name, out s); return s; } }

		public void AddClip(AnimationClip clip, string newName) { mStates[newName] = new AnimationState(); }
		public bool Play(string animation) { return mStates.ContainsKey(animation); }
		public void CrossFade(string animation, float fadeLength = 0.3f) { }
		public void Stop() { }

		protected internal override void OnCloned(Object source)
		{
			var states = mStates;
			mStates = new Dictionary<string, AnimationState>();
			foreach (var kv in states)
				mStates[kv.Key] = new AnimationState { layer = kv.Value.layer, speed = kv.Value.speed };
		}
	}

	public class Animator : Behaviour
	{
		public void SetTrigger(string name) { }
		public void Play(string stateName) { }
	}
}
