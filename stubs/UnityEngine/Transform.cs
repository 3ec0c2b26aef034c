// Stand-in for the Unity 4 engine (UnityEngine.dll): Transform -- the parent / child tree, local and
// world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] Transform parentTra;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		[NonSerialized] Vector3 localPos;
		[NonSerialized] Quaternion localRot = Quaternion.identity;
		[NonSerialized] Vector3 localScl = Vector3.one;
		// The euler angles last written, read back as written (as Unity keeps them).
		[NonSerialized] internal Vector3? eulerHint;

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; eulerHint = null; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles
		{
			get { return eulerHint ?? localRot.eulerAngles; }
			set { localRot = Quaternion.Euler(value); eulerHint = value; }
		}

		public Vector3 position
		{
			get { return parentTra == null ? localPos : parentTra.TransformPoint(localPos); }
			set { localPos = parentTra == null ? value : parentTra.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTra == null ? localRot : parentTra.rotation * localRot; }
			set { localRotation = parentTra == null ? value : Quaternion.Inverse(parentTra.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTra == null ? localScl : Vector3.Scale(parentTra.lossyScale, localScl); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale, p); }

		// a / b per axis; an axis of b that is 0 keeps the fallback's value.
		static Vector3 Divide(Vector3 a, Vector3 b, Vector3 fallback)
		{
			return new Vector3(b.x != 0 ? a.x / b.x : fallback.x, b.y != 0 ? a.y / b.y : fallback.y, b.z != 0 ? a.z / b.z : fallback.z);
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return parentTra; }
			set
			{
				if (ReferenceEquals(value, parentTra)) return;
				for (Transform t = value; t != null; t = t.parentTra)
					if (ReferenceEquals(t, this))
					{
						Debug.LogError("Cannot make '" + name + "' a child of itself or of its own child.");
						return;
					}
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				SetParentRaw(value);
				bool top = (object)value == null;
				localPos = top ? wp : value.InverseTransformPoint(wp);
				localRot = top ? wr : Quaternion.Inverse(value.rotation) * wr;
				localScl = top ? ws : Divide(ws, value.lossyScale, localScl);
				eulerHint = null;
				gameObject.Sync();
			}
		}

		internal void SetParentRaw(Transform p)
		{
			if ((object)parentTra != null) parentTra.children.Remove(this);
			parentTra = p;
			if ((object)p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Finds a child by name, or by a path of names separated by '/'.</summary>
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		/// <summary>Unity 4's two-argument form: turns by angle radians about a world axis through the object's own position.</summary>
		public void RotateAround(Vector3 axis, float angle)
		{
			rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;
		}
	}
}
