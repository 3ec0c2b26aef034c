// Stand-in for the Unity 4 engine (UnityEngine.dll): textures, materials and shaders as plain
// holders; AudioClip, AudioSource (records what it plays), Microphone (a device that "records" the
// samples the host hands it) and WWW (reads file:// URLs).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }

		/// <summary>Takes PNG or JPEG bytes; the size is read from the image header.</summary>
		public bool LoadImage(byte[] bytes)
		{
			int w, h;
			if (!ImageSize(bytes, out w, out h)) return false;
			width = w;
			height = h;
			return true;
		}

		static bool ImageSize(byte[] b, out int w, out int h)
		{
			w = h = 0;
			if (b == null) return false;
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
			{
				w = Big(b, 16, 4);
				h = Big(b, 20, 4);
				return true;
			}
			if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8) return false;
			for (int i = 2; i + 9 < b.Length;)
			{
				if (b[i] != 0xFF) return false;
				int marker = b[i + 1];
				if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
				{
					h = Big(b, i + 5, 2);
					w = Big(b, i + 7, 2);
					return true;
				}
				i += 2 + Big(b, i + 2, 2);
			}
			return false;
		}
		static int Big(byte[] b, int at, int n)
		{
			int v = 0;
			for (int i = 0; i < n; i++) v = (v << 8) | b[at + i];
			return v;
		}
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		Shader() { }
		public static Shader Find(string name)
		{
			Shader s;
			if (!known.TryGetValue(name, out s) || !s) known[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Texture mainTexture;

		public Material(Shader shader) { this.shader = shader; name = string.Empty; }
		public Material(Material source)
		{
			shader = source.shader;
			mainTexture = source.mainTexture;
			name = source.name;
		}
	}

	public sealed class AudioClip : Object
	{
		[NonSerialized] float[] data = new float[0];
		[NonSerialized] int sampleCount, channelCount, freq;

		public int samples { get { return sampleCount; } }
		public int channels { get { return channelCount; } }
		public int frequency { get { return freq; } }
		public float length { get { return freq > 0 ? (float)sampleCount / freq : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.sampleCount = lengthSamples;
			c.channelCount = channels;
			c.freq = frequency;
			c.data = new float[lengthSamples * channels];
			return c;
		}

		/// <summary>Copies the clip's samples, from offsetSamples on, into data.</summary>
		public bool GetData(float[] data, int offsetSamples)
		{
			int from = offsetSamples * channelCount;
			if (from < 0 || from > this.data.Length) return false;
			Array.Copy(this.data, from, data, 0, Math.Min(data.Length, this.data.Length - from));
			return true;
		}
		/// <summary>Writes data into the clip, from offsetSamples on.</summary>
		public bool SetData(float[] data, int offsetSamples)
		{
			int to = offsetSamples * channelCount;
			if (to < 0 || to > this.data.Length) return false;
			Array.Copy(data, 0, this.data, to, Math.Min(data.Length, this.data.Length - to));
			return true;
		}
		internal void Write(int sample, float value) { if (data.Length > 0) data[(sample % sampleCount) * channelCount] = value; }
	}

	/// <summary>Plays nothing aloud: it keeps what it plays (PlayedClips) and how long it plays.</summary>
	public sealed class AudioSource : Behaviour
	{
		/// <summary>host: every clip any source started, in order.</summary>
		public static readonly List<AudioClip> PlayedClips = new List<AudioClip>();

		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		[NonSerialized] bool playing;
		[NonSerialized] double startedAt, oneShotsUntil;

		public bool isPlaying
		{
			get
			{
				if (Time.now < oneShotsUntil) return true;
				return playing && clip != null && (loop || Time.now < startedAt + clip.length);
			}
		}

		public void Play()
		{
			if (clip == null) return;
			PlayedClips.Add(clip);
			playing = true;
			startedAt = Time.now;
		}
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) return;
			PlayedClips.Add(clip);
			oneShotsUntil = Math.Max(oneShotsUntil, Time.now + clip.length);
		}
		public void Stop() { playing = false; oneShotsUntil = 0; }
	}

	/// <summary>One recording device. While it records, it writes into the clip, as frames pass, the
	/// samples the host fed it (silence once they run out).</summary>
	public static class Microphone
	{
		static readonly Queue<float> fed = new Queue<float>();
		static AudioClip clip;
		static bool recording, looping;
		static double startedAt;
		static int written;

		/// <summary>host: samples the microphone hears next.</summary>
		public static void Feed(float[] samples) { foreach (float s in samples) fed.Enqueue(s); }

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			clip = AudioClip.Create("Microphone", lengthSec * frequency, 1, frequency, false, false);
			recording = true;
			looping = loop;
			startedAt = Time.now;
			written = 0;
			return clip;
		}
		public static void End(string deviceName) { Capture(); recording = false; }
		public static bool IsRecording(string deviceName) { Capture(); return recording; }

		internal static void Capture()
		{
			if (!recording) return;
			int target = (int)((Time.now - startedAt) * clip.frequency + 1e-6);
			if (!looping) target = Math.Min(target, clip.samples);
			for (; written < target; written++) clip.Write(written, fed.Count > 0 ? fed.Dequeue() : 0f);
			if (!looping && written >= clip.samples) recording = false;
		}
		internal static void Reset() { fed.Clear(); clip = null; recording = false; }
	}

	/// <summary>Reads file:// URLs (done at once); there is no network, so other URLs, like a file that
	/// cannot be read, end with nothing read (logged as a warning).</summary>
	public sealed class WWW : IDisposable
	{
		readonly byte[] data;

		public WWW(string url)
		{
			if (!url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				Debug.LogWarning("WWW: only file:// URLs can be read here: " + url);
				return;
			}
			try { data = File.ReadAllBytes(Uri.UnescapeDataString(url.Substring(7))); }
			catch (Exception e) { Debug.LogWarning("WWW: " + e.Message); }
		}

		public bool isDone { get { return true; } }
		/// <summary>A new texture at each read, as in Unity; null when nothing was read.</summary>
		public Texture2D texture
		{
			get
			{
				if (data == null) return null;
				Texture2D t = new Texture2D(8, 8);
				t.LoadImage(data);
				return t;
			}
		}
		public void Dispose() { }
	}
}
