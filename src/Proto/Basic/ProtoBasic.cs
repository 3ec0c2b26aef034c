using System;
using System.Collections.Generic;
using System.Text;

namespace Proto.Basic
{
	/// <summary>
	/// protobuf 线上格式的编码与读取。
	/// 编码：EncoderBody(字段号, 值) 得到 字段头(field &lt;&lt; 3 | 线上类型) + 值。
	/// 读取：都从 buf 的 pos 处读一个值，不移动位置，调用者自己按 GetHeaderLength /
	/// GetVarintDataLeng 前进。越过 buf 末尾的 varint 只读到末尾为止。
	/// </summary>
	public static class ProtoBasic
	{
		/// <summary>
		/// varint 最多 10 个字节（64 位）。
		/// </summary>
		private const int MAX_VARINT_LENG = 10;

		#region 编码
		/// <summary>
		/// int32：负数按 protobuf 的做法符号扩展到 64 位，占 10 个字节。
		/// </summary>
		public static byte[] EncoderBody(int field, int value)
		{
			return Join(Header(field, WireType.Varint), GetBytesArray(value));
		}

		public static byte[] EncoderBody(int field, long value)
		{
			return Join(Header(field, WireType.Varint), EncodeVarint((ulong)value));
		}

		/// <summary>
		/// UTF-8 字符串，长度前缀。null 按空串发送。
		/// </summary>
		public static byte[] EncoderBody(int field, string value)
		{
			return EncoderBody(field, Encoding.UTF8.GetBytes(value ?? string.Empty));
		}

		/// <summary>
		/// 字节串（也用于嵌套消息），长度前缀。null 按空串发送。
		/// </summary>
		public static byte[] EncoderBody(int field, byte[] value)
		{
			if (value == null)
			{
				value = new byte[0];
			}
			return Join(Header(field, WireType.Length_delimited), GetBytesArray(value.Length), value);
		}

		/// <summary>
		/// double：8 字节小端。
		/// </summary>
		public static byte[] EncoderBody(int field, double value)
		{
			byte[] body = BitConverter.GetBytes(value);
			if (!BitConverter.IsLittleEndian)
			{
				Array.Reverse(body);
			}
			return Join(Header(field, WireType.Bit64), body);
		}

		/// <summary>
		/// float：4 字节小端。
		/// </summary>
		public static byte[] EncoderBody(int field, float value)
		{
			byte[] body = BitConverter.GetBytes(value);
			if (!BitConverter.IsLittleEndian)
			{
				Array.Reverse(body);
			}
			return Join(Header(field, WireType.Bit32), body);
		}

		/// <summary>
		/// 一个 int 的 varint 编码；负数 10 个字节。其长度就是这个值在线上占的字节数。
		/// </summary>
		public static byte[] GetBytesArray(int value)
		{
			return EncodeVarint((ulong)(long)value);
		}

		private static byte[] Header(int field, WireType type)
		{
			return EncodeVarint((ulong)(uint)((field << 3) | (int)type));
		}

		private static byte[] EncodeVarint(ulong value)
		{
			List<byte> bytes = new List<byte>(MAX_VARINT_LENG);
			while (value >= 0x80)
			{
				bytes.Add((byte)(value | 0x80));
				value >>= 7;
			}
			bytes.Add((byte)value);
			return bytes.ToArray();
		}

		private static byte[] Join(params byte[][] parts)
		{
			int total = 0;
			foreach (byte[] p in parts)
			{
				total += p.Length;
			}
			byte[] ret = new byte[total];
			int pos = 0;
			foreach (byte[] p in parts)
			{
				Buffer.BlockCopy(p, 0, ret, pos, p.Length);
				pos += p.Length;
			}
			return ret;
		}
		#endregion

		#region 读取
		/// <summary>
		/// pos 处 varint 占的字节数：到第一个最高位为 0 的字节为止，最多 10 个，不越过 buf 末尾。
		/// </summary>
		public static int GetVarintDataLeng(byte[] buf, int pos)
		{
			int leng = 0;
			while (pos + leng < buf.Length && leng < MAX_VARINT_LENG)
			{
				byte b = buf[pos + leng];
				leng++;
				if ((b & 0x80) == 0)
				{
					break;
				}
			}
			return leng;
		}

		/// <summary>
		/// 字段头（本身是 varint）的字节数。
		/// </summary>
		public static int GetHeaderLength(byte[] buf, int pos)
		{
			return GetVarintDataLeng(buf, pos);
		}

		public static int GetFieldNum(byte[] buf, int pos)
		{
			return (int)(ReadVarint(buf, pos) >> 3);
		}

		public static WireType GetWireType(byte[] buf, int pos)
		{
			return (WireType)(int)(ReadVarint(buf, pos) & 0x07);
		}

		/// <summary>
		/// varint 取低 32 位：10 字节的负数还原为原来的负 int。
		/// </summary>
		public static int GetInt(byte[] buf, int pos)
		{
			return (int)ReadVarint(buf, pos);
		}

		public static long GetLong(byte[] buf, int pos)
		{
			return (long)ReadVarint(buf, pos);
		}

		/// <summary>
		/// 从 pos 起 leng 个字节按 UTF-8 解码。超出 buf 的部分不读，负的长度当 0。
		/// </summary>
		public static string GetString(byte[] buf, int pos, int leng)
		{
			if (pos < 0 || pos > buf.Length)
			{
				return string.Empty;
			}
			leng = Math.Max(0, Math.Min(leng, buf.Length - pos));
			return Encoding.UTF8.GetString(buf, pos, leng);
		}

		/// <summary>
		/// 8 字节小端 double。
		/// </summary>
		public static double GetDouble(byte[] buf, int pos)
		{
			byte[] body = new byte[8];
			Buffer.BlockCopy(buf, pos, body, 0, 8);
			if (!BitConverter.IsLittleEndian)
			{
				Array.Reverse(body);
			}
			return BitConverter.ToDouble(body, 0);
		}

		private static ulong ReadVarint(byte[] buf, int pos)
		{
			ulong value = 0;
			int leng = GetVarintDataLeng(buf, pos);
			for (int i = 0; i < leng; i++)
			{
				value |= (ulong)(buf[pos + i] & 0x7F) << (7 * i);
			}
			return value;
		}
		#endregion
	}
}
