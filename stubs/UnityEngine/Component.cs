// Stand-in for the Unity 4 engine (UnityEngine.dll): Component, Behaviour, MonoBehaviour (lifecycle,
// Invoke, coroutines), the yield instructions, Collider and BoxCollider.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] GameObject go;
		internal void AttachTo(GameObject owner) { go = owner; }

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Collider collider { get { return go.collider; } }
		public AudioSource audio { get { return go.audio; } }

		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			if (this is Transform && !go.destroyed)
			{
				Debug.LogError("Can't destroy Transform component of '" + go.name + "'. Destroy the GameObject instead.");
				return;
			}
			destroyed = true;
			go.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				m_Enabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb != null) mb.SyncState();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, running, dying;

		/// <summary>Awake on first activity, then OnEnable / OnDisable as the script's enabled state and
		/// its object's activity change. Coroutines stop when the object goes inactive.</summary>
		internal void SyncState()
		{
			for (int guard = 0; guard < 8; guard++)
			{
				if (destroyed || dying) return;
				bool live = gameObject.activeInHierarchy && !gameObject.IsAsset;
				if (!live) FrameLoop.StopCoroutines(this);
				if (live && !awoken)
				{
					awoken = true;
					Scripts.Call(this, "Awake");
					continue;
				}
				bool want = live && enabled;
				if (want == running) return;
				running = want;
				Scripts.Call(this, want ? "OnEnable" : "OnDisable");
			}
		}

		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			if (running) { running = false; Scripts.Call(this, "OnDisable"); }
			if (awoken) Scripts.Call(this, "OnDestroy");
			FrameLoop.StopCoroutines(this);
			CancelInvoke();
			base.DestroyNow();
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			FrameLoop.invokes.Add(new FrameLoop.Invocation { target = this, method = methodName, due = Time.now + Math.Max(0f, time), repeat = repeatRate });
		}
		public void CancelInvoke() { FrameLoop.invokes.RemoveAll(i => ReferenceEquals(i.target, this)); }
		public void CancelInvoke(string methodName)
		{
			FrameLoop.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName);
		}

		/// <summary>Runs the routine at once up to its first yield, then from the frame loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine(this, routine);
			FrameLoop.coroutines.Add(co);
			co.Advance();
			return co;
		}
		public void StopAllCoroutines() { FrameLoop.StopCoroutines(this); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// In this stub an AsyncOperation does no work and counts as done from the frame after it
		/// is created, unlike Unity, where isDone turns true only when the real operation finishes.
		/// </summary>
		readonly int doneFrame = Time.frameCount + 1;
		/// <summary>Done from the next frame on.</summary>
		public bool isDone { get { return Time.frameCount >= doneFrame; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		int readyFrame;
		double readyTime;
		internal bool endOfFrame, done;
		internal int endFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		/// <summary>Whether the thing it last yielded lets it go on this frame.</summary>
		internal bool Ready
		{
			get
			{
				if (done || endOfFrame || Time.frameCount < readyFrame) return false;
				if (wait is WaitForSeconds) return Time.Reached(readyTime);
				if (wait is Coroutine) return ((Coroutine)wait).done;
				if (wait is WWW) return ((WWW)wait).isDone;
				if (wait is AsyncOperation) return ((AsyncOperation)wait).isDone;
				return true;
			}
		}

		internal void Advance()
		{
			wait = null;
			endOfFrame = false;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) done = true;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
				readyFrame = Time.frameCount + 1;
				if (y is WaitForEndOfFrame)
				{
					endOfFrame = true;
					endFrame = FrameLoop.inStep && !FrameLoop.inEndOfFrame ? Time.frameCount : Time.frameCount + 1;
					return;
				}
				if (y is WaitForSeconds) readyTime = Time.now + ((WaitForSeconds)y).seconds;
				wait = y;
				return;
			}
		}
	}

	public class Collider : Component
	{
		[SerializeField] bool m_Enabled = true;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}
}
