// Stand-in for the Unity 4 engine (UnityEngine.dll): Time, Input, Application, SystemInfo, Debug and
// Resources. What a device or the editor would provide (keys, platform, the Resources folder) the
// host sets through the few members marked "host".
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	/// <summary>Moved only by the frame loop.</summary>
	public static class Time
	{
		internal static double now;
		static float delta;
		static int frames;

		public static float time { get { return (float)now; } }
		public static float deltaTime { get { return delta; } }
		/// <summary>No pause or time scale here: the same clock as time.</summary>
		public static float realtimeSinceStartup { get { return (float)now; } }
		public static int frameCount { get { return frames; } }

		internal static void Advance(float dt)
		{
			frames++;
			delta = dt;
			now += dt;
		}
		/// <summary>Whether game time has reached t (give or take the rounding of the frame steps).</summary>
		internal static bool Reached(double t) { return now + 1e-5 >= t; }
		internal static void Reset() { now = 0; delta = 0; frames = 0; }
	}

	/// <summary>Keys and mouse position. The host presses and releases keys and moves the mouse; each
	/// change shows from the next frame on.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		static Vector3 mouse, nextMouse;

		/// <summary>host: the key goes down at the next frame.</summary>
		public static void PressKey(KeyCode key) { nextDown.Add(key); }
		/// <summary>host: the key comes up at the next frame.</summary>
		public static void ReleaseKey(KeyCode key) { nextUp.Add(key); }
		/// <summary>host: the mouse is at this screen position from the next frame on.</summary>
		public static void MoveMouse(Vector3 position) { nextMouse = position; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static Vector3 mousePosition { get { return mouse; } }

		internal static void NextFrame()
		{
			down.Clear(); up.Clear();
			down.UnionWith(nextDown);
			up.UnionWith(nextUp);
			nextDown.Clear(); nextUp.Clear();
			mouse = nextMouse;
		}
		internal static void Reset()
		{
			down.Clear(); up.Clear(); nextDown.Clear(); nextUp.Clear();
			mouse = nextMouse = Vector3.zero;
		}
	}

	public static class Application
	{
		/// <summary>Set by the host; a desktop player by default.</summary>
		public static RuntimePlatform platform = RuntimePlatform.WindowsPlayer;
		/// <summary>host: every URL the game asked to open, in order.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}
		internal static void Reset() { platform = RuntimePlatform.WindowsPlayer; OpenedURLs.Clear(); }
	}

	public static class SystemInfo
	{
		/// <summary>Set by the host; Desktop by default.</summary>
		public static DeviceType deviceType = DeviceType.Desktop;
		/// <summary>Set by the host; by default a hash of this machine's and user's names, as stable as Unity's.</summary>
		public static string deviceUniqueIdentifier = MachineId();

		static string MachineId()
		{
			byte[] h = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
			return Convert.ToHexString(h).ToLowerInvariant();
		}
		internal static void Reset() { deviceType = DeviceType.Desktop; deviceUniqueIdentifier = MachineId(); }
	}

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	/// <summary>Writes to the console and keeps a record the host can read (Entries).</summary>
	public static class Debug
	{
		public struct Entry
		{
			public LogType type;
			public string message;
			public override string ToString() { return type + ": " + message; }
		}
		static readonly List<Entry> entries = new List<Entry>();

		/// <summary>host: a copy of everything logged since the last FrameLoop.Clear().</summary>
		public static List<Entry> Entries { get { lock (entries) return new List<Entry>(entries); } }
		/// <summary>host: the messages logged as errors or exceptions.</summary>
		public static List<string> Errors
		{
			get
			{
				List<string> list = new List<string>();
				foreach (Entry e in Entries)
					if (e.type == LogType.Error || e.type == LogType.Exception) list.Add(e.message);
				return list;
			}
		}

		public static void Log(object message) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		static void Write(LogType type, object message)
		{
			Entry e = new Entry { type = type, message = message == null ? "Null" : message.ToString() };
			lock (entries)
			{
				entries.Add(e);
				Console.WriteLine(type == LogType.Log ? e.message : e.ToString());
			}
		}
		internal static void Reset() { lock (entries) entries.Clear(); }
	}

	/// <summary>The Resources folder. Loading it is the host's part: the host registers each asset
	/// under its path; a registered GameObject is a prefab, whose scripts never run.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		/// <summary>host: Time.time at each UnloadUnusedAssets call.</summary>
		public static readonly List<float> UnloadTimes = new List<float>();

		/// <summary>host: an empty prefab registered under path (e.g. "Prefabs/ForegroundUI/Panel-Settings")
		/// and named after its last part. Children parented to it, and components added to it, are part
		/// of the prefab and never run.</summary>
		public static GameObject NewPrefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			go.isAsset = true;
			assets[path] = go;
			return go;
		}

		public static Object Load(string path)
		{
			Object o;
			return assets.TryGetValue(path, out o) && o ? o : null;
		}

		/// <summary>Frees assets nothing uses any more; done from the next frame on.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			UnloadTimes.Add(Time.time);
			return new AsyncOperation();
		}
		internal static void Reset() { assets.Clear(); UnloadTimes.Clear(); }
	}
}
