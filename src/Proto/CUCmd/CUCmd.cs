/*
 * Defines the chat-server messages as plain classes that either encode themselves or decode
 * themselves from a byte slice. Classes with GetData add one EncoderBody result per field to a
 * fresh ProtoBuffer, in field-number order, and return its bytes. Classes with ParseFrom walk a
 * slice of a shared buffer, reading each field's header and then either its varint value or its
 * length prefix and payload, and fill a new instance. Nested Mail and CGift values are decoded by
 * their own ParseFrom on exactly the sub-slice their length prefix names. Fields never seen keep
 * their defaults, and optional ones have a has_ flag that is set only on decode.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using Proto.Model;
using UnityEngine;

namespace Proto.CUCmd
{
	/// <summary>
	/// 登录聊天服务器：用户名和登录时拿到的 token。
	/// </summary>
	public class ULogin
	{
		public string username;
		public string token;

		public ULogin(string username, string token)
		{
			this.username = username;
			this.token = token;
		}

		/// <summary>
		/// Username goes out as field 1 and token as field 2, in that order, because the bytes
		/// follow the order of the AddBytes calls.
		/// </summary>
		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.username));
			buf.AddBytes(ProtoBasic.EncoderBody(2, this.token));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 聊天服务器的登录结果。
	/// </summary>
	public class SLoginResult
	{
		/// <summary>
		/// Stays 0 when field 1 is absent from the slice.
		/// </summary>
		public int result;	// 结果，见 Proto.ResultType

		public SLoginResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SLoginResult ParseFrom(byte[] buf, int offset, int size)
		{
			SLoginResult msg = new SLoginResult();

			// end is an exclusive bound inside buf, not the end of buf. The loop runs while offset
			// is below it, so size 0 returns a message with every field at its default.
			int end = offset + size;
			while (offset < end)
			{
				// All three header reads use the same offset, so they must come before offset
				// moves past the header to the field's value.
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						// The varint's byte count is read first, so offset can skip exactly the
						// bytes that GetInt decodes from the same position.
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						// A repeated field 1 simply overwrites, so the last occurrence in the
						// slice wins.
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				// This returns instead of skipping the field, so known fields that follow an
				// unknown one are never read.
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SLoginResult:");
			sb.Append("result=" + result);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 发文字消息：发送者、收听者的用户名列表、内容。
	/// </summary>
	public class USendTextMsg
	{
		public string from_username;
		/// <summary>
		/// The constructor replaces this list with the caller's own list. Changes the caller makes
		/// to that list before GetData therefore show up in the encoded message.
		/// </summary>
		public List<string> to_usernames = new List<string>();
		public string content;

		public USendTextMsg(string from_username, List<string> to_usernames, string content)
		{
			this.from_username = from_username;
			this.to_usernames = to_usernames;
			this.content = content;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.from_username));
			// Each recipient becomes its own field 2 entry, in list order. So ["a", "b"] encodes
			// as field 1, field 2, field 2, field 3, and an empty list writes no field 2 at all.
			foreach (string item in this.to_usernames)
			{
				buf.AddBytes(ProtoBasic.EncoderBody(2, item));
			}
			buf.AddBytes(ProtoBasic.EncoderBody(3, this.content));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 发语音消息：发送者、收听者的用户名列表、编码后的语音。
	/// </summary>
	public class USendVoiceMsg
	{
		public string from_username;
		public List<string> to_usernames = new List<string>();
		public byte[] content;

		public USendVoiceMsg(string from_username, List<string> to_usernames, byte[] content)
		{
			this.from_username = from_username;
			this.to_usernames = to_usernames;
			this.content = content;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.from_username));
			foreach (string item in this.to_usernames)
			{
				buf.AddBytes(ProtoBasic.EncoderBody(2, item));
			}
			// Same layout as USendTextMsg, except that field 3 holds the raw voice bytes through
			// the byte-array overload.
			buf.AddBytes(ProtoBasic.EncoderBody(3, this.content));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 发语音的结果，带剩下的喇叭数。
	/// </summary>
	public class SVoiceResult
	{
		public int result;	// 结果，见 Proto.ResultType
		/// <summary>
		/// Set only when field 2 is decoded, so a count of 0 and a missing count can be told apart.
		/// </summary>
		public bool has_speaker_left_count = false;
		public int speak_left_count;

		public SVoiceResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SVoiceResult ParseFrom(byte[] buf, int offset, int size)
		{
			SVoiceResult msg = new SVoiceResult();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						// The count is stored and the flag set together, and only when field 2
						// arrives as a varint.
						msg.speak_left_count = value;
						msg.has_speaker_left_count = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SVoiceResult:");
			sb.Append("result=" + result);
			// Optional fields appear in the text only when their flag is set.
			if (has_speaker_left_count)
			{
				sb.Append(",speak_left_count=" + speak_left_count);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 别人（或自己）发来的文字消息。
	/// </summary>
	public class BTextMsg
	{
		public string from_username;
		public string content;

		public BTextMsg()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BTextMsg ParseFrom(byte[] buf, int offset, int size)
		{
			BTextMsg msg = new BTextMsg();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					// String and bytes fields arrive length-delimited: a varint length, then that
					// many bytes.
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						// The length must fit in what is left of the slice. With offset 10, end 15
						// and a length of 7, 7 > 5, so decoding stops here and returns what it
						// has. A negative length stops it too.
						if (value < 0 || value > end - offset) return msg;
						// GetString reads exactly value bytes from offset, and offset then skips
						// them to reach the next header.
						msg.from_username = ProtoBasic.GetString(buf, offset, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// A second field 2 replaces the earlier content rather than appending to
						// it.
						msg.content = ProtoBasic.GetString(buf, offset, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BTextMsg:");
			sb.Append("from_username=" + from_username);
			sb.Append(",content=" + content);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 别人（或自己）发来的语音消息。
	/// </summary>
	public class BVoiceMsg
	{
		public string from_username;
		public byte[] content;

		public BVoiceMsg()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BVoiceMsg ParseFrom(byte[] buf, int offset, int size)
		{
			BVoiceMsg msg = new BVoiceMsg();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.from_username = ProtoBasic.GetString(buf, offset, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// The voice bytes are copied into a new array, so the message keeps them
						// even after buf is reused or changed.
						msg.content = new byte[value];
						System.Array.Copy(buf, offset, msg.content, 0, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BVoiceMsg:");
			sb.Append("from_username=" + from_username);
			// A message without field 2 has null content, which is shown as length 0.
			sb.Append(",content length=" + (content == null ? 0 : content.Length));
			return sb.ToString();
		}
	}

	/// <summary>
	/// 系统文字消息（滚动新闻）。
	/// </summary>
	public class BSysTextMsg
	{
		public string msg;

		public BSysTextMsg()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BSysTextMsg ParseFrom(byte[] buf, int offset, int size)
		{
			BSysTextMsg msg = new BSysTextMsg();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// The field shares its name with the message variable, so msg.msg is the
						// text.
						msg.msg = ProtoBasic.GetString(buf, offset, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BSysTextMsg:");
			sb.Append("msg=" + msg);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 系统语音消息，可带一个显示用的昵称。
	/// </summary>
	public class BSysVoiceMsg
	{
		public byte[] content;
		/// <summary>
		/// Set only alongside from_nickname, so a nickname missing from the wire leaves this false
		/// and from_nickname null.
		/// </summary>
		public bool has_from_nickname = false;
		public string from_nickname;

		public BSysVoiceMsg()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BSysVoiceMsg ParseFrom(byte[] buf, int offset, int size)
		{
			BSysVoiceMsg msg = new BSysVoiceMsg();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// A zero length is allowed and gives an empty array rather than null.
						msg.content = new byte[value];
						System.Array.Copy(buf, offset, msg.content, 0, value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.from_nickname = ProtoBasic.GetString(buf, offset, value);
						offset += value;
						msg.has_from_nickname = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BSysVoiceMsg:");
			sb.Append("content length=" + (content == null ? 0 : content.Length));
			if (has_from_nickname)
			{
				sb.Append(",from_nickname=" + from_nickname);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 心跳请求：两边都可以发，对方用带同一个时间戳的 UHBRes 回应。
	/// </summary>
	public class SHBReq
	{
		/// <summary>
		/// Encoded as a 64-bit varint: written with the long overload of EncoderBody and read back
		/// with GetLong.
		/// </summary>
		public long timestamp;

		public SHBReq()
		{
		}

		public SHBReq(long timestamp)
		{
			this.timestamp = timestamp;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.timestamp));

			return buf.GetData();
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SHBReq ParseFrom(byte[] buf, int offset, int size)
		{
			SHBReq msg = new SHBReq();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						// GetLong rather than GetInt keeps the full 64-bit timestamp.
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
						msg.timestamp = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SHBReq:");
			sb.Append("timestamp=" + timestamp);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 心跳回应，时间戳与请求的相同。
	/// </summary>
	public class UHBRes
	{
		public long timestamp;

		public UHBRes()
		{
		}

		public UHBRes(long timestamp)
		{
			this.timestamp = timestamp;
		}

		/// <summary>
		/// Encodes exactly like SHBReq, with the timestamp as field 1, so only the class tells the
		/// two apart.
		/// </summary>
		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.timestamp));

			return buf.GetData();
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static UHBRes ParseFrom(byte[] buf, int offset, int size)
		{
			UHBRes msg = new UHBRes();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
						msg.timestamp = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("UHBRes:");
			sb.Append("timestamp=" + timestamp);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 请求邮箱（邮件列表），没有字段。
	/// </summary>
	public class UMailBox
	{

		public UMailBox()
		{
		}

		public byte[] GetData()
		{
			// With no fields to add, the result is whatever an empty ProtoBuffer returns.
			ProtoBuffer buf = new ProtoBuffer();

			return buf.GetData();
		}
	}

	/// <summary>
	/// 邮件列表（列表里的邮件不带正文）。
	/// </summary>
	public class SMailBox
	{
		public int result;	// 结果，见 Proto.ResultType
		/// <summary>
		/// Starts empty and is never null, so a reply with no mails gives an empty list.
		/// </summary>
		public List<Mail> mails = new List<Mail>();

		public SMailBox()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SMailBox ParseFrom(byte[] buf, int offset, int size)
		{
			SMailBox msg = new SMailBox();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// Each field 2 occurrence is one Mail, decoded from exactly its value
						// bytes and appended, so mails keep wire order.
						msg.mails.Add(Mail.ParseFrom(buf, offset, value));
						// Offset advances by the declared length whatever Mail.ParseFrom consumed,
						// so a nested decode that stops early does not shift the outer fields.
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SMailBox:");
			sb.Append("result=" + result);
			sb.Append(",mails=");
			foreach (var item in mails)
			{
				// Each mail is bracketed and rendered through its own ToString.
				sb.Append("[" + item + "]");
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 读一封邮件。
	/// </summary>
	public class UReadMail
	{
		public string mail_id;

		public UReadMail(string mail_id)
		{
			this.mail_id = mail_id;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			// The mail id is sent as given, as field 1.
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.mail_id));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 一封邮件的全部内容。
	/// </summary>
	public class SMailDetail
	{
		public int result;	// 结果，见 Proto.ResultType
		/// <summary>
		/// mail stays null unless field 2 was decoded, so check has_mail before using it.
		/// </summary>
		public bool has_mail = false;
		public Mail mail;

		public SMailDetail()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SMailDetail ParseFrom(byte[] buf, int offset, int size)
		{
			SMailDetail msg = new SMailDetail();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// Unlike SMailBox, a second field 2 replaces the first mail instead of
						// adding to a list.
						msg.mail = Mail.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_mail = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SMailDetail:");
			sb.Append("result=" + result);
			if (has_mail)
			{
				sb.Append(",mail=" + mail);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 提交推广码。
	/// </summary>
	public class USubmitPromtCode
	{
		public string code;

		public USubmitPromtCode(string code)
		{
			this.code = code;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			// The code is sent as given, as field 1.
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.code));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 推广码的结果；成功时带得到的礼包。
	/// </summary>
	public class SPromtCodeResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_gift = false;
		/// <summary>
		/// Null unless has_gift is true.
		/// </summary>
		public CGift gift;

		public SPromtCodeResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SPromtCodeResult ParseFrom(byte[] buf, int offset, int size)
		{
			SPromtCodeResult msg = new SPromtCodeResult();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// CGift.ParseFrom sees only the gift's own bytes, bounded by the length
						// checked just above.
						msg.gift = CGift.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_gift = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SPromtCodeResult:");
			sb.Append("result=" + result);
			if (has_gift)
			{
				sb.Append(",gift=" + gift);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 领取邮件附带的奖励。
	/// </summary>
	public class URequestReward
	{
		public string mail_id;

		public URequestReward(string mail_id)
		{
			this.mail_id = mail_id;
		}

		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			// Same single-string layout as UReadMail: the mail id as field 1.
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.mail_id));

			return buf.GetData();
		}
	}

	/// <summary>
	/// 领取奖励的结果；成功时带得到的礼包。
	/// </summary>
	public class SRewardResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_gift = false;
		public CGift gift;

		public SRewardResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SRewardResult ParseFrom(byte[] buf, int offset, int size)
		{
			SRewardResult msg = new SRewardResult();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.gift = CGift.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_gift = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SRewardResult:");
			sb.Append("result=" + result);
			if (has_gift)
			{
				sb.Append(",gift=" + gift);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 服务器发下的奖励通知：礼包和说明。
	/// </summary>
	public class SReward
	{
		/// <summary>
		/// Has no result field. Gift and msg are each optional and have their own flag.
		/// </summary>
		public bool has_gift = false;
		public CGift gift;
		public bool has_msg = false;
		public string msg;

		public SReward()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SReward ParseFrom(byte[] buf, int offset, int size)
		{
			SReward msg = new SReward();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// A later field 1 replaces the earlier gift, as in SRewardResult.
						msg.gift = CGift.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_gift = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.msg = ProtoBasic.GetString(buf, offset, value);
						offset += value;
						msg.has_msg = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return msg;
				}
			}

			return msg;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SReward:");
			// Each optional field is appended only when it is present.
			if (has_gift)
			{
				sb.Append("gift=" + gift);
			}
			if (has_msg)
			{
				sb.Append(",msg=" + msg);
			}
			return sb.ToString();
		}
	}
}
