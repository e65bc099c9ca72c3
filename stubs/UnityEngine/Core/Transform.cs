// Stand-in for the Unity engine: Transform and RectTransform. The hierarchy is kept simply: the stored
// position is the world position, moving a parent moves its children by the same amount, local
// positions are relative to the parent's position; rotation and scale are not composed with the parent's.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();
		internal Vector3 mPos;
		internal Quaternion mRot = Quaternion.identity;

		internal Transform() { }

		public Vector3 position { get { return mPos; } set { Move(value - mPos); } }

		void Move(Vector3 d)
		{
			mPos += d;
			foreach (Transform c in mChildren) c.Move(d);
		}

		public Vector3 localPosition
		{
			get { return mParent is null ? mPos : mPos - mParent.mPos; }
			set { position = mParent is null ? value : mParent.mPos + value; }
		}

		public Quaternion rotation { get { return mRot; } set { mRot = value; } }
		public Vector3 eulerAngles { get { return mRot.eulerAngles; } set { mRot = Quaternion.Euler(value); } }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 forward { get { return mRot * Vector3.forward; } }
		public Vector3 right { get { return mRot * Vector3.right; } }
		public Vector3 up { get { return mRot * Vector3.up; } }

		public Transform parent { get { return mParent; } set { SetParent(value); } }

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.mParent is not null) t = t.mParent;
				return t;
			}
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 local = localPosition;
			mParent?.mChildren.Remove(this);
			mParent = p ? p : null;
			mParent?.mChildren.Add(this);
			if (!worldPositionStays) localPosition = local;
			Engine.RefreshTree(mGameObject);
		}

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.mChildren.Find(c => c.name == part)) is null) return null;
			return t;
		}

		public void Translate(Vector3 translation) { position += mRot * translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Rotate(Vector3 eulers) { mRot = mRot * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - mPos;
			float yaw = (float)Math.Atan2(d.x, d.z), pitch = -(float)Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z));
			if (d.magnitude > 0) mRot = Quaternion.Euler(pitch * Mathf.Rad2Deg, yaw * Mathf.Rad2Deg, 0);
		}
	}

	public class RectTransform : Transform
	{
		internal RectTransform() { }
		public Vector2 anchoredPosition { get; set; }
		public Vector2 sizeDelta { get; set; }
		public Vector2 anchorMin { get; set; }
		public Vector2 anchorMax { get; set; }
	}
}
