// Stand-in for the Unity 4 engine's player loop (not Unity API): the host-facing class that runs
// frames and clears the scene, plus the reflection that calls scripts by method name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Runs the scene's frames. Tests and the host move time only through Step / Run.</summary>
	public static class FrameLoop
	{
		internal struct Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static bool inStep, inEndOfFrame;

		/// <summary>One frame: time moves by deltaTime; Start for scripts that have not started, Update,
		/// due invokes, coroutines, LateUpdate, end-of-frame coroutines, then due destroys.</summary>
		public static void Step(float deltaTime)
		{
			inStep = true;
			try
			{
				Time.Advance(deltaTime);
				Input.NextFrame();
				Microphone.Capture();
				behaviours.RemoveAll(b => b.destroyed);
				MonoBehaviour[] scripts = behaviours.ToArray();
				foreach (MonoBehaviour b in scripts)
					if (b.running && !b.started && !b.destroyed)
					{
						b.started = true;
						Scripts.Call(b, "Start");
					}
				Each(scripts, "Update");
				RunInvokes();
				RunCoroutines(false);
				Each(scripts, "LateUpdate");
				inEndOfFrame = true;
				RunCoroutines(true);
				inEndOfFrame = false;
				RunDestroys();
			}
			finally { inStep = inEndOfFrame = false; }
		}

		/// <summary>Steps for the given seconds of game time.</summary>
		public static void Run(float seconds, float deltaTime = 0.02f)
		{
			int frames = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < frames; i++) Step(deltaTime);
		}

		/// <summary>Empties the scene (no script is called) and resets Time, Input, Resources,
		/// Application, SystemInfo, the audio records and the Debug record.</summary>
		public static void Clear()
		{
			foreach (GameObject go in objects.ToArray())
			{
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			pendingDestroys.Clear();
			inStep = inEndOfFrame = false;
			Time.Reset();
			Input.Reset();
			Resources.Reset();
			Application.Reset();
			SystemInfo.Reset();
			AudioSource.PlayedClips.Clear();
			Microphone.Reset();
			Debug.Reset();
		}

		static void Each(MonoBehaviour[] scripts, string method)
		{
			foreach (MonoBehaviour b in scripts)
				if (b.running && b.started && !b.destroyed) Scripts.Call(b, method);
		}

		static void RunInvokes()
		{
			List<Invocation> due = invokes.FindAll(i => Time.Reached(i.due));
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation inv in due)
			{
				int at = invokes.IndexOf(inv);
				if (at < 0) continue; // cancelled by an earlier one
				if (inv.repeat > 0)
				{
					Invocation next = inv;
					next.due += inv.repeat;
					invokes[at] = next;
				}
				else invokes.RemoveAt(at);
				if (inv.target.destroyed) continue;
				if (!Scripts.Call(inv.target, inv.method))
					Debug.LogError("Trying to Invoke method: " + inv.target.GetType().Name + "." + inv.method + " couldn't be called.");
			}
			invokes.RemoveAll(i => i.target.destroyed);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if (endOfFrame ? co.endOfFrame && Time.frameCount >= co.endFrame : co.Ready) co.Advance();
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in coroutines)
				if (ReferenceEquals(co.owner, owner)) co.done = true;
		}

		static void RunDestroys()
		{
			while (true)
			{
				List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => Time.Reached(p.Value));
				if (due.Count == 0) return;
				pendingDestroys.RemoveAll(p => Time.Reached(p.Value));
				foreach (KeyValuePair<Object, double> p in due) Object.DestroyImmediate(p.Key);
			}
		}
	}

	/// <summary>Calls script methods by name, as Unity does: private ones too, the most derived
	/// declaration first (an override or a hiding method wins over the base's); a method returning IEnumerator is started as a coroutine.</summary>
	static class Scripts
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();

		static MethodInfo[] Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo[] found;
			lock (cache)
			{
				if (cache.TryGetValue(key, out found)) return found;
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				cache[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls the method without arguments; false if the script has none of that name.</summary>
		internal static bool Call(MonoBehaviour mb, string name)
		{
			foreach (MethodInfo m in Find(mb.GetType(), name))
				if (m.GetParameters().Length == 0) { Invoke(mb, m, null); return true; }
			return false;
		}

		/// <summary>SendMessage to one script: a one-parameter method that takes the value, else a
		/// method without parameters.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object value)
		{
			MethodInfo none = null, one = null;
			foreach (MethodInfo m in Find(mb.GetType(), name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) { if (none == null) none = m; }
				else if (one == null && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) one = m;
			}
			if (one != null && (value != null || none == null)) Invoke(mb, one, new[] { value });
			else if (none != null) Invoke(mb, none, null);
			else return false;
			return true;
		}

		static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				IEnumerator routine = m.Invoke(mb, args) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
	}
}
