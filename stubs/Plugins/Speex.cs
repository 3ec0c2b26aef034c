// Stands in for the Speex codec library's Ogg Speex stream reader (Speex.OggSpeexDecoder) and the
// stream writer UnitySpeex.ClipEncoder uses. No served package does Speex, so the stream here is a
// plain one: the magic "Speex   ", the sample rate and the frame count (32-bit little-endian), then
// each frame as a 16-bit little-endian length and that many bytes. A frame holds up to
// FRAME_SAMPLES mono samples as 16-bit little-endian PCM, as a narrowband Speex frame holds 20 ms.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Speex {
	/// <summary>
	/// The frames of one stream and the rate they were recorded at.
	/// </summary>
	public class SpeexFrames {
		public int rate;
		public List<byte[]> frames = new List<byte[]>();
	}

	public class OggSpeexEncoder {
		public const string MAGIC = "Speex   ";
		public const int FRAME_SAMPLES = 160;

		private readonly List<byte> data = new List<byte>();
		private readonly int rate;
		private int count;

		public OggSpeexEncoder(int rate) {
			this.rate = rate;
		}

		public int Count {
			get { return count; }
		}

		public void AddFrame(byte[] frame) {
			data.Add((byte)frame.Length);
			data.Add((byte)(frame.Length >> 8));
			data.AddRange(frame);
			count++;
		}

		/// <summary>
		/// The whole stream: header, then the frames added so far.
		/// </summary>
		public byte[] GetData() {
			List<byte> stream = new List<byte>(Encoding.ASCII.GetBytes(MAGIC));
			stream.AddRange(System.BitConverter.GetBytes(rate));
			stream.AddRange(System.BitConverter.GetBytes(count));
			stream.AddRange(data);
			return stream.ToArray();
		}
	}

	public class OggSpeexDecoder {
		private readonly byte[] data;

		public OggSpeexDecoder(byte[] data) {
			this.data = data ?? new byte[0];
		}

		/// <summary>
		/// The frames of the stream. A stream without the header gives no frames; one cut short gives
		/// the whole frames before the cut. Both are logged as errors.
		/// </summary>
		public SpeexFrames GetSpeexFrames() {
			SpeexFrames result = new SpeexFrames();
			int magicLength = OggSpeexEncoder.MAGIC.Length;
			if (data.Length < magicLength + 8 || Encoding.ASCII.GetString(data, 0, magicLength) != OggSpeexEncoder.MAGIC) {
				Debug.LogError("not a speex stream (" + data.Length + " bytes)");
				return result;
			}
			result.rate = System.BitConverter.ToInt32(data, magicLength);
			int count = System.BitConverter.ToInt32(data, magicLength + 4);
			int pos = magicLength + 8;
			for (int i = 0; i < count; i++) {
				int length = pos + 2 <= data.Length ? data[pos] | (data[pos + 1] << 8) : -1;
				if (length < 0 || pos + 2 + length > data.Length) {
					Debug.LogError("speex stream cut short at frame " + i + " of " + count);
					break;
				}
				byte[] frame = new byte[length];
				System.Array.Copy(data, pos + 2, frame, 0, length);
				result.frames.Add(frame);
				pos += 2 + length;
			}
			return result;
		}
	}
}
