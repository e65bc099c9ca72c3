// Stand-in for the Unity engine: Transform and RectTransform. The hierarchy is kept simply: the stored
// position is the world position, moving a parent moves its children by the same amount, local
// positions are relative to the parent's position; rotation and scale are not composed with the parent's.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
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
		public Vector3 localScale { get; set; } = Vector3.one;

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

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
				if ((t = t.mChildren.Find(c => c.name == part)) is null) return null;
			return t;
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
