// Stands in for UnitySpeex, the plugin that turns an AudioClip into a Speex stream and back. The
// codec is the plain one of Speex.cs: frames of 16-bit PCM, so a clip comes back as it went in,
// to 16-bit precision, on its first channel.
using Speex;
using UnityEngine;

namespace UnitySpeex {
	public class ClipEncoder {
		/// <summary>
		/// The number of frames in Data.
		/// </summary>
		public int Count;
		/// <summary>
		/// The stream, for Speex.OggSpeexDecoder.
		/// </summary>
		public byte[] Data;

		public ClipEncoder(AudioClip clip) {
			float[] samples = new float[clip.samples * clip.channels];
			clip.GetData(samples, 0);
			OggSpeexEncoder encoder = new OggSpeexEncoder(clip.frequency);
			for (int start = 0; start < clip.samples; start += OggSpeexEncoder.FRAME_SAMPLES) {
				int n = Mathf.Min(OggSpeexEncoder.FRAME_SAMPLES, clip.samples - start);
				byte[] frame = new byte[n * 2];
				for (int i = 0; i < n; i++) {
					short s = (short)Mathf.RoundToInt(Mathf.Clamp(samples[(start + i) * clip.channels], -1f, 1f) * short.MaxValue);
					frame[i * 2] = (byte)s;
					frame[i * 2 + 1] = (byte)(s >> 8);
				}
				encoder.AddFrame(frame);
			}
			Count = encoder.Count;
			Data = encoder.GetData();
		}
	}

	public class ClipDecoder {
		private readonly SpeexFrames frames;

		public ClipDecoder(SpeexFrames frames) {
			this.frames = frames;
		}

		/// <summary>
		/// A mono clip at the stream's rate holding every frame's samples in order.
		/// </summary>
		public AudioClip GetClip() {
			int total = 0;
			foreach (byte[] frame in frames.frames) {
				total += frame.Length / 2;
			}
			float[] samples = new float[total];
			int k = 0;
			foreach (byte[] frame in frames.frames) {
				for (int i = 0; i + 1 < frame.Length; i += 2) {
					samples[k++] = (short)(frame[i] | (frame[i + 1] << 8)) / (float)short.MaxValue;
				}
			}
			AudioClip clip = AudioClip.Create("Speex", total, 1, frames.rate, false, false);
			clip.SetData(samples, 0);
			return clip;
		}
	}
}
