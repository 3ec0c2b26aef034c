// Stand-in for the Unity 4 engine (UnityEngine.dll): the base Object with Unity's null semantics,
// Destroy / DestroyImmediate / Instantiate, plus the small attributes and enums the game names.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's Object: a destroyed object compares equal to null, Destroy is queued on the
	/// frame loop while DestroyImmediate acts at once, and Instantiate goes through Cloner, which
	/// rebuilds the hierarchy, copies serialized fields and re-points references into the copy.
	/// </summary>
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objName = string.Empty;

		public virtual string name { get { return objName; } set { objName = value; } }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		// Unity's overloaded ==: a destroyed object equals null.
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		/// <summary>Takes effect at the end of the current frame (or of the next one, if called between frames).</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			FrameLoop.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, t > 0 ? Time.now + t : double.NegativeInfinity));
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }

		internal virtual void DestroyNow() { destroyed = true; }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return Cloner.Clone(original);
		}
		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	/// <summary>Instantiate: copies an object with its children and components. Public and
	/// [SerializeField] fields are copied as Unity serializes them; references into the original
	/// are re-pointed into the copy; Awake runs on the copy.</summary>
	static class Cloner
	{
		public static Object Clone(Object original)
		{
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			if (go == null) go = comp.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject root = CopyTree(go, null, map);
			foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map, 0);
			root.name = go.name + "(Clone)";
			root.Sync();
			return go == original ? (Object)root : (Object)map[comp];
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name);
			dst.layer = src.layer;
			dst.activeSelf = src.activeSelf;
			map[src] = dst;
			map[src.transform] = dst.transform;
			Transform st = src.transform, dt = dst.transform;
			dt.SetParentRaw(parent);
			dt.localPosition = st.localPosition;
			dt.localRotation = st.localRotation;
			dt.localScale = st.localScale;
			dt.eulerHint = st.eulerHint;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = dst.AddComponentQuiet(c.GetType());
			foreach (Transform child in st.children)
				CopyTree(child.gameObject, dt, map);
			return dst;
		}

		// Fields Unity would serialize: public or [SerializeField], not [NonSerialized]; the stand-in's
		// own components keep all their fields (they have no inspector split).
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
			{
				bool own = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
					if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v;
					if (Remap(f.GetValue(src), map, depth, out v)) f.SetValue(dst, v);
				}
			}
		}

		static bool Remap(object v, Dictionary<object, object> map, int depth, out object result)
		{
			result = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			object mapped;
			if (v is Object) { if (map.TryGetValue(v, out mapped)) result = mapped; return true; }
			if (depth > 7 || v is Delegate) return false;
			Type type = v.GetType();
			if (type.IsArray)
			{
				Array src = (Array)v, dst = (Array)src.Clone();
				for (int i = 0; i < src.Length; i++)
				{
					object e;
					dst.SetValue(Remap(src.GetValue(i), map, depth + 1, out e) ? e : null, i);
				}
				result = dst;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList src = (IList)v, dst = (IList)Activator.CreateInstance(type);
				foreach (object item in src)
				{
					object e;
					dst.Add(Remap(item, map, depth + 1, out e) ? e : null);
				}
				result = dst;
				return true;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false))
			{
				object dst = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(v, null);
				CopyFields(v, dst, map, depth + 1);
				result = dst;
				return true;
			}
			return false;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public enum DeviceType { Handheld = 1, Desktop = 3 }

	public enum RuntimePlatform
	{
		OSXEditor = 0, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11
	}

	public enum KeyCode { Return = 13, Escape = 27, Mouse1 = 324, Mouse2 = 325 }
}
