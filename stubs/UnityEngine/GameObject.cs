// Stand-in for the Unity 4 engine (UnityEngine.dll): GameObject -- components, activity, layer,
// SendMessage / BroadcastMessage by method name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's GameObject: a component list that always starts with its own Transform,
	/// activity inherited from parents, message delivery by method name through Scripts.Send, and
	/// teardown of the whole subtree.
	/// </summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] readonly Transform tra;
		[NonSerialized] internal bool isAsset, dying;
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			tra = new Transform();
			tra.AttachTo(this);
			components.Add(tra);
			FrameLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tra; } }

		/// <summary>A registered prefab (and everything under it) is an asset: its scripts never run.</summary>
		internal bool IsAsset
		{
			get
			{
				for (Transform t = tra; t != null; t = t.parent)
					if (t.gameObject.isAsset) return true;
				return false;
			}
		}

		public bool activeSelf { get; internal set; } = true;
		/// <summary>
		/// Internal here, while Unity's activeInHierarchy is public, so game code can read it only
		/// through the obsolete active.
		/// </summary>
		internal bool activeInHierarchy
		{
			get { return activeSelf && (tra.parent == null || tra.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>Unity 4's obsolete flag: reads whether the object is active in the scene, writes SetActive.</summary>
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			Sync();
		}

		/// <summary>Brings the scripts of this object and its children in line with their state:
		/// Awake on first activity, OnEnable / OnDisable, coroutines stop when the object goes inactive.</summary>
		internal void Sync()
		{
			if (destroyed) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) mb.SyncState();
			}
			foreach (Transform child in tra.children.ToArray()) child.gameObject.Sync();
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = AddComponentQuiet(type);
			Sync();
			return c;
		}
		internal Component AddComponentQuiet(Type type)
		{
			if (type == typeof(Transform)) return tra;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.AttachTo(this);
			components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null) FrameLoop.behaviours.Add(mb);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T) list.Add((T)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}
		/// <summary>The components of type T on this object and its children, skipping inactive ones.</summary>
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list) where T : Component
		{
			if (!go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.tra.children) Collect(child.gameObject, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Broadcast(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		bool Broadcast(string methodName, object value)
		{
			bool got = Deliver(methodName, value);
			foreach (Transform child in tra.children.ToArray())
				got |= child.gameObject.Broadcast(methodName, value);
			return got;
		}

		// Messages reach every script on an active object, enabled or not.
		bool Deliver(string methodName, object value)
		{
			if (destroyed || !activeInHierarchy) return false;
			bool got = false;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.destroyed) got |= Scripts.Send(mb, methodName, value);
			}
			return got;
		}

		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			foreach (Transform child in tra.children.ToArray()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToArray())
				if (!ReferenceEquals(c, tra)) c.DestroyNow();
			tra.SetParentRaw(null);
			tra.destroyed = true;
			destroyed = true;
			FrameLoop.objects.Remove(this);
		}
	}
}
