// Part of the stand-in servers: reads the requests and writes the replies field by field with the
// game's own Proto.Basic codec, for the messages whose class only goes the other way (a request
// class has GetData but no ParseFrom, a reply class ParseFrom but no GetData).
using System.Collections.Generic;
using System.Text;
using Proto.Basic;

namespace Servers {
	public class MessageWriter {
		private readonly ProtoBuffer buffer = new ProtoBuffer();

		public MessageWriter Int(int field, int value) {
			buffer.AddBytes(ProtoBasic.EncoderBody(field, value));
			return this;
		}

		public MessageWriter Long(int field, long value) {
			buffer.AddBytes(ProtoBasic.EncoderBody(field, value));
			return this;
		}

		public MessageWriter Double(int field, double value) {
			buffer.AddBytes(ProtoBasic.EncoderBody(field, value));
			return this;
		}

		/// <summary>
		/// A null string is left out.
		/// </summary>
		public MessageWriter Str(int field, string value) {
			if (value != null) {
				buffer.AddBytes(ProtoBasic.EncoderBody(field, value));
			}
			return this;
		}

		/// <summary>
		/// A nested message (or bytes); null is left out.
		/// </summary>
		public MessageWriter Msg(int field, byte[] message) {
			if (message != null) {
				buffer.AddBytes(ProtoBasic.EncoderBody(field, message));
			}
			return this;
		}

		public byte[] GetData() {
			return buffer.GetData();
		}
	}

	/// <summary>
	/// Every field of a message by number: varints as long, length-delimited ones as bytes. A
	/// repeated field keeps all its values in order; the single getters give the last one.
	/// </summary>
	public class MessageReader {
		private readonly Dictionary<int, List<object>> fields = new Dictionary<int, List<object>>();

		public MessageReader(byte[] buf) : this(buf, 0, buf.Length) {
		}

		public MessageReader(byte[] buf, int offset, int size) {
			int end = offset + size;
			int pos = offset;
			while (pos < end) {
				int num = ProtoBasic.GetFieldNum(buf, pos);
				WireType type = ProtoBasic.GetWireType(buf, pos);
				pos += ProtoBasic.GetHeaderLength(buf, pos);
				object value;
				if (type == WireType.Varint) {
					value = ProtoBasic.GetLong(buf, pos);
					pos += ProtoBasic.GetVarintDataLeng(buf, pos);
				} else if (type == WireType.Length_delimited) {
					int leng = ProtoBasic.GetInt(buf, pos);
					pos += ProtoBasic.GetVarintDataLeng(buf, pos);
					if (leng < 0 || leng > end - pos) {
						return;
					}
					byte[] bytes = new byte[leng];
					System.Array.Copy(buf, pos, bytes, 0, leng);
					pos += leng;
					value = bytes;
				} else if (type == WireType.Bit64 && pos + 8 <= end) {
					value = ProtoBasic.GetDouble(buf, pos);
					pos += 8;
				} else {
					return;	// a wire type the game never sends: the rest can't be read
				}
				List<object> list;
				if (!fields.TryGetValue(num, out list)) {
					fields[num] = list = new List<object>();
				}
				list.Add(value);
			}
		}

		public bool Has(int field) {
			return fields.ContainsKey(field);
		}

		public long Long(int field) {
			return Has(field) ? (long)Last(field) : 0;
		}

		public int Int(int field) {
			return (int)Long(field);
		}

		public byte[] Bytes(int field) {
			return Has(field) ? (byte[])Last(field) : null;
		}

		public string Str(int field) {
			byte[] b = Bytes(field);
			return b == null ? null : Encoding.UTF8.GetString(b);
		}

		/// <summary>
		/// Every value of a repeated text field, in order (none: empty).
		/// </summary>
		public List<string> Strs(int field) {
			List<string> all = new List<string>();
			if (Has(field)) {
				foreach (object v in fields[field]) {
					all.Add(Encoding.UTF8.GetString((byte[])v));
				}
			}
			return all;
		}

		private object Last(int field) {
			List<object> list = fields[field];
			return list[list.Count - 1];
		}
	}
}
