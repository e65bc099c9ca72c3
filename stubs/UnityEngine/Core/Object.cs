// Stand-in for the Unity engine: Object (null semantics of destroyed objects, Instantiate, Destroy, Find)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int sNextId;
		int mId = ++sNextId;
		internal string mName = "";
		internal bool mDestroyed;

		public string name
		{
			get { return this is Component c && c.mGameObject is not null ? c.mGameObject.mName : mName; }
			set { if (this is Component c && c.mGameObject is not null) c.mGameObject.mName = value; else mName = value; }
		}

		public int GetInstanceID() { return mId; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return mId; }

		static bool IsNull(Object o) { return o is null || o.mDestroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>Called on each copy that Instantiate made, after the fields were copied and remapped.</summary>
		protected internal virtual void OnCloned(Object source) { }

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, false, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Clone(original, null, true, position, rotation); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Clone(original, parent, false, default, default); }

		public static void Destroy(Object obj, float t = 0)
		{
			if (obj) Engine.sDestroy.Add(new KeyValuePair<Object, double>(obj, Time.sTime + t));
		}

		public static void DestroyImmediate(Object obj) { Engine.Kill(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// The root is always marked here, whereas Unity warns and does nothing when the object
			// is not a root.
			if (g) g.transform.root.gameObject.mDontDestroy = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { List<Object> l = Engine.Find(type, false, true); return l.Count > 0 ? l[0] : null; }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find(typeof(T), false, false).ConvertAll(o => (T)o).ToArray(); }

		// Deep copy of a GameObject hierarchy (or a plain copy of any other Object); references that lead
		// into the copied hierarchy are pointed at the copies, arrays and List<T> become new collections.
		static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<KeyValuePair<Object, Object>>();
			var gos = new List<GameObject>();
			if (src is null) pairs.Add(new KeyValuePair<Object, Object>(original, original.MemberwiseClone() as Object));
			else
			{
				Engine.Collect(src, gos);
				foreach (GameObject g in gos)
				{
					pairs.Add(new KeyValuePair<Object, Object>(g, g.MemberwiseClone() as Object));
					foreach (Component c in g.mComponents) pairs.Add(new KeyValuePair<Object, Object>(c, c.MemberwiseClone() as Object));
				}
			}
			foreach (var p in pairs) map[p.Key] = p.Value;
			foreach (var p in pairs)
			{
				Object o = p.Value;
				o.mId = ++sNextId;
				o.mDestroyed = false;
				// Every reference field is copied and remapped, private ones included, unlike
				// Unity, whose Instantiate copies only serialized fields and gives the others a
				// fresh instance's values.
				foreach (FieldInfo f in Fields(o.GetType())) Remap(f, o, map);
				if (o is GameObject g)
				{
					g.mPrefab = g.mDontDestroy = g.mDying = false;
					Engine.sObjects.Add(g);
				}
				else if (o is MonoBehaviour b)
				{
					b.mAwoken = b.mOn = b.mStarted = b.mDeferred = false;
					Engine.sBehaviours.Add(b);
				}
			}
			Object copy = map[original];
			foreach (var p in pairs) p.Value.OnCloned(p.Key);
			if (src is null)
			{
				copy.mName = original.mName + "(Clone)";
				return copy;
			}
			var root = (GameObject)map[src];
			root.mName = src.mName + "(Clone)";
			root.mPrefab = Engine.sPrefabScope > 0;
			Transform t = root.transform;
			t.mParent = null;
			if (parent)
			{
				Vector3 local = src.transform.localPosition;
				t.SetParent(parent);
				// Only the parent's position is added to the source's local position, ignoring the
				// parent's rotation and scale, while Unity keeps local position, rotation and
				// scale under the full parent transform.
				t.position = parent.position + local;
			}
			if (place)
			{
				t.position = position;
				t.rotation = rotation;
			}
			Engine.RefreshTree(root);
			return copy;
		}

		static readonly Dictionary<Type, FieldInfo[]> sFields = new Dictionary<Type, FieldInfo[]>();

		static FieldInfo[] Fields(Type type)
		{
			if (sFields.TryGetValue(type, out FieldInfo[] r)) return r;
			var l = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.FieldType.IsValueType && f.FieldType != typeof(string)) l.Add(f);
			return sFields[type] = l.ToArray();
		}

		static object Map(object v, Dictionary<Object, Object> map)
		{
			return v is Object o && map.TryGetValue(o, out Object n) ? n : v;
		}

		static void Remap(FieldInfo f, Object o, Dictionary<Object, Object> map)
		{
			object v = f.GetValue(o);
			if (v is Object)
				f.SetValue(o, Map(v, map));
			else if (v is Array a && a.Rank == 1)
			{
				var n = (Array)a.Clone();
				if (!a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < n.Length; i++) n.SetValue(Map(n.GetValue(i), map), i);
				f.SetValue(o, n);
			}
			else if (v is IList l && v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in l) n.Add(Map(e, map));
				f.SetValue(o, n);
			}
		}
	}
}
