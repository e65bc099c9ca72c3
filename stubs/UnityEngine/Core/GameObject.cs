// Stand-in for the Unity engine: GameObject, Component and Behaviour
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> mComponents = new List<Component>();
		internal Transform mTransform;
		internal bool mActive = true, mPrefab, mDontDestroy, mDying;

		public GameObject(string name) : this(name, null) { }

		public GameObject(string name, params Type[] components)
		{
			mName = name;
			mTransform = components != null && Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			mPrefab = Engine.sPrefabScope > 0;
			Engine.sObjects.Add(this);
			if (components != null)
				foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted here; Unity throws when a tag not defined in the project is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy { get { return mActive && (mTransform.mParent is null || mTransform.mParent.mGameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			mActive = value;
			Engine.RefreshTree(this);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(mTransform is RectTransform)) ToRect();
			if (typeof(Transform).IsAssignableFrom(type)) return mTransform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			if (c is MonoBehaviour b)
			{
				Engine.sBehaviours.Add(b);
				b.Refresh();
			}
			return c;
		}

		void ToRect()
		{
			Transform o = mTransform;
			var r = new RectTransform { mGameObject = this, mParent = o.mParent, mChildren = o.mChildren, mPos = o.mPos, mRot = o.mRot, localScale = o.localScale };
			foreach (Transform c in r.mChildren) c.mParent = r;
			if (o.mParent is not null) o.mParent.mChildren[o.mParent.mChildren.IndexOf(o)] = r;
			mComponents[mComponents.IndexOf(o)] = r;
			o.mDestroyed = true;
			mTransform = r;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in mComponents)
				if (c is T t) return t;
			return default;
		}

		public Component GetComponent(Type type) { return mComponents.Find(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return mComponents.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] a = GetComponentsInChildren<T>(includeInactive);
			return a.Length > 0 ? a[0] : default;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Gather(this, includeInactive, l);
			return l.ToArray();
		}

		static void Gather<T>(GameObject g, bool inactive, List<T> l)
		{
			if (!inactive && !g.activeInHierarchy) return;
			foreach (Component c in g.mComponents)
				if (c is T t) l.Add(t);
			foreach (Transform c in g.mTransform.mChildren) Gather(c.mGameObject, inactive, l);
		}

		/// <summary>
		/// A name no script has is skipped in silence here; Unity's default SendMessage logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in mComponents.ToArray())
				if (c is MonoBehaviour b && !b.mDestroyed) Engine.CallByName(b, methodName, value);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return Engine.FindGameObjects(g => g.tag == tag).Find(g => true); }
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.mTransform; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public bool CompareTag(string t) { return mGameObject.CompareTag(t); }
		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				(this as MonoBehaviour)?.Refresh();
			}
		}

		public bool isActiveAndEnabled { get { return mEnabled && mGameObject.activeInHierarchy; } }
	}
}
