/*
 * Decodes the table-related replies and broadcasts from the game server, and builds one outgoing
 * request, JShowStats. Every class except JShowStats has the same decoder: ParseFrom walks a byte
 * slice one field at a time. It reads each field header through ProtoBasic to get the field number
 * and wire type. It then reads either a varint or a length-prefixed payload, and hands the payload
 * to ProtoBasic.GetString or to a nested model's ParseFrom (CTable, CUser, CListEntry). Optional
 * fields get a has_ flag only when decoded, repeated fields are appended in wire order, and
 * ToString prints only flagged fields. No parser keeps state between calls.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.GUCmd
{
	/// <summary>
	/// 游戏服务器的登录结果。断线后重新登录时，正在进行的桌子放在 table 里。
	/// </summary>
	public class SLoginResult
	{
		/// <summary>
		/// There is no has_ flag here, so a reply without field 1 leaves result at 0, which looks
		/// the same as an explicit 0.
		/// </summary>
		public int result;	// 结果，见 Proto.ResultType
		public bool has_table = false;
		/// <summary>
		/// Null unless has_table is true. A second field 2 in the same message replaces the first
		/// table.
		/// </summary>
		public Proto.Model.CTable table;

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

			// end is exclusive. The length checks below compare against end, not buf.Length, so a
			// payload must fit inside this message's own slice.
			int end = offset + size;
			// With size 0 the loop never runs, and the caller gets a message with every field at
			// its default.
			while (offset < end)
			{
				// All three header reads start at the same position. offset moves only once, by
				// the header's byte count, after the field number and wire type are known.
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						// GetVarintDataLeng says how many bytes the varint spans and GetInt reads
						// it from the same position. offset then steps past exactly those bytes.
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
						// A length-delimited field is a varint length prefix followed by that many
						// payload bytes. After the prefix, offset points at the first payload
						// byte.
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						// Example: end = 20 and offset = 12 after the prefix. A length of 9
						// exceeds 20 - 12 = 8, so decoding stops; a length of 8 is accepted and
						// ends exactly at end. Writing the test as end - offset avoids forming
						// offset + value, which could overflow for a huge length. value < 0
						// rejects a prefix that decodes as negative.
						if (value < 0 || value > end - offset) return msg;
						// CTable.ParseFrom gets only the payload's slice. offset then jumps by the
						// full length, however much of it CTable used.
						msg.table = Proto.Model.CTable.ParseFrom(buf, offset, value);
						offset += value;
						// has_table is set only after the bounds check passes. A payload that
						// CTable only partly decodes still counts as present.
						msg.has_table = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					// Returning here also drops any known fields that come after the unknown one.
					return msg;
				}
			}

			return msg;
		}

		/// <summary>
		/// result is always printed. table appears only when has_table is set, through CTable's own
		/// ToString.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SLoginResult:");
			sb.Append("result=" + result);
			if (has_table)
			{
				sb.Append(",table=" + table);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 当前房间的桌子列表（UShowRoom 的回复），按消息里的顺序。
	/// </summary>
	public class SShowRoom
	{
		public int result;	// 结果，见 Proto.ResultType
		/// <summary>
		/// Created with the object, so a reply with no field 2 gives an empty list, never null.
		/// </summary>
		public List<Proto.Model.CTable> tables = new List<Proto.Model.CTable>();

		public SShowRoom()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SShowRoom ParseFrom(byte[] buf, int offset, int size)
		{
			SShowRoom msg = new SShowRoom();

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
						// Each field-2 occurrence adds one table, so list order is wire order. If
						// a later bounds check fails, the tables already added are kept.
						msg.tables.Add(Proto.Model.CTable.ParseFrom(buf, offset, value));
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

		/// <summary>
		/// Each table is wrapped in brackets with no separator. An empty list prints just
		/// ",tables=".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SShowRoom:");
			sb.Append("result=" + result);
			sb.Append(",tables=");
			foreach (var item in tables)
			{
				sb.Append("[" + item + "]");
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 一张桌子有变化（一般是开了新局）的广播，带整张桌子。
	/// </summary>
	public class BTableChanged
	{
		public bool has_table = false;
		/// <summary>
		/// Null unless has_table is true. A repeated field 1 keeps only the last table.
		/// </summary>
		public Proto.Model.CTable table;

		public BTableChanged()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BTableChanged ParseFrom(byte[] buf, int offset, int size)
		{
			BTableChanged msg = new BTableChanged();

			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;

				// Field 1 is the only known field and there is no result field. Any other field
				// number ends decoding immediately.
				switch (fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.table = Proto.Model.CTable.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_table = true;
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

		/// <summary>
		/// With no table decoded, the output is just the type prefix.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BTableChanged:");
			if (has_table)
			{
				sb.Append("table=" + table);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 天梯信息（ULadderInfo 的回复）：积分名称、排行榜，以及我的积分和名次。
	/// </summary>
	public class SRankList
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_score_name = false;
		/// <summary>
		/// Null unless has_score_name is true.
		/// </summary>
		public string score_name;
		/// <summary>
		/// One CListEntry per field-3 occurrence, in wire order. It is an empty list, not null,
		/// when none arrive.
		/// </summary>
		public List<Proto.Model.CListEntry> scores = new List<Proto.Model.CListEntry>();
		public bool has_my_score = false;
		/// <summary>
		/// my_score and my_rank hold 0 until fields 4 and 5 arrive. Check has_my_score and
		/// has_my_rank before using them.
		/// </summary>
		public int my_score;
		public bool has_my_rank = false;
		public int my_rank;

		public SRankList()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SRankList ParseFrom(byte[] buf, int offset, int size)
		{
			SRankList msg = new SRankList();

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
						// GetString reads exactly value bytes from the payload. A zero length
						// passes the bounds check.
						msg.score_name = ProtoBasic.GetString(buf, offset, value);
						offset += value;
						msg.has_score_name = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 3:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// Field 3 repeats: each occurrence is decoded from its own slice and
						// appended.
						msg.scores.Add(Proto.Model.CListEntry.ParseFrom(buf, offset, value));
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 4:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						// my_score and my_rank are varints read like result but, unlike result,
						// they carry has_ flags, so their absence can be detected.
						msg.my_score = value;
						msg.has_my_score = true;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 5:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.my_rank = value;
						msg.has_my_rank = true;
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

		/// <summary>
		/// Fields are printed in field-number order. scores is always labelled, even when empty;
		/// the optional fields appear only when flagged.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SRankList:");
			sb.Append("result=" + result);
			if (has_score_name)
			{
				sb.Append(",score_name=" + score_name);
			}
			sb.Append(",scores=");
			foreach (var item in scores)
			{
				sb.Append("[" + item + "]");
			}
			if (has_my_score)
			{
				sb.Append(",my_score=" + my_score);
			}
			if (has_my_rank)
			{
				sb.Append(",my_rank=" + my_rank);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 进桌结果（UChooseTable 的回复）；成功时带进入的桌子。
	/// </summary>
	public class SChooseTableResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_table = false;
		/// <summary>
		/// Null unless has_table is true, for example when result reports a failure and no table is
		/// sent.
		/// </summary>
		public Proto.Model.CTable table;

		public SChooseTableResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SChooseTableResult ParseFrom(byte[] buf, int offset, int size)
		{
			SChooseTableResult msg = new SChooseTableResult();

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
						// Same bounded nested decode as SLoginResult: CTable sees only [offset,
						// offset + value).
						msg.table = Proto.Model.CTable.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_table = true;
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
			StringBuilder sb = new StringBuilder("SChooseTableResult:");
			sb.Append("result=" + result);
			if (has_table)
			{
				sb.Append(",table=" + table);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 离桌结果（ULeaveTable 的回复）；成功时带房间里的桌子列表。
	/// </summary>
	public class SLeaveTableResult
	{
		public int result;	// 结果，见 Proto.ResultType
		/// <summary>
		/// Created with the object. A reply that carries no tables leaves it empty.
		/// </summary>
		public List<Proto.Model.CTable> tables = new List<Proto.Model.CTable>();

		public SLeaveTableResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SLeaveTableResult ParseFrom(byte[] buf, int offset, int size)
		{
			SLeaveTableResult msg = new SLeaveTableResult();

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
						// Each field-2 occurrence appends one table in wire order. A failed bounds
						// check returns the tables read so far.
						msg.tables.Add(Proto.Model.CTable.ParseFrom(buf, offset, value));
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
			StringBuilder sb = new StringBuilder("SLeaveTableResult:");
			sb.Append("result=" + result);
			sb.Append(",tables=");
			foreach (var item in tables)
			{
				sb.Append("[" + item + "]");
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 桌子信息（UShowTable 的回复）。
	/// </summary>
	public class SShowTableResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_table = false;
		/// <summary>
		/// Null unless has_table is true. A repeated field 2 keeps the last table.
		/// </summary>
		public Proto.Model.CTable table;

		public SShowTableResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SShowTableResult ParseFrom(byte[] buf, int offset, int size)
		{
			SShowTableResult msg = new SShowTableResult();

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
						msg.table = Proto.Model.CTable.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_table = true;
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
			StringBuilder sb = new StringBuilder("SShowTableResult:");
			sb.Append("result=" + result);
			if (has_table)
			{
				sb.Append(",table=" + table);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 有人进出桌子的广播：in_or_out 1 进 0 出，桌子 id、桌上人数和这个用户。
	/// </summary>
	public class BTableInOut
	{
		/// <summary>
		/// in_or_out, table_id and table_player_count have no has_ flags. A message missing field 1
		/// decodes as in_or_out 0, the same as a leave event.
		/// </summary>
		public int in_or_out;
		/// <summary>
		/// long because field 2 is read with GetLong, while the other varints here use GetInt.
		/// </summary>
		public long table_id;
		public int table_player_count;
		public bool has_user = false;
		public Proto.Model.CUser user;

		public BTableInOut()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BTableInOut ParseFrom(byte[] buf, int offset, int size)
		{
			BTableInOut msg = new BTableInOut();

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
						msg.in_or_out = value;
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
						// GetLong is used only for the table id in this message, so ids beyond the
						// int range keep their value.
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
						msg.table_id = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 3:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						msg.table_player_count = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 4:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
						if (value < 0 || value > end - offset) return msg;
						// CUser.ParseFrom decodes only this payload. has_user is set after the
						// bounds check, even if the user was only partly decoded.
						msg.user = Proto.Model.CUser.ParseFrom(buf, offset, value);
						offset += value;
						msg.has_user = true;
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

		/// <summary>
		/// The three plain fields are always printed. user is printed only when has_user is set.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BTableInOut:");
			sb.Append("in_or_out=" + in_or_out);
			sb.Append(",table_id=" + table_id);
			sb.Append(",table_player_count=" + table_player_count);
			if (has_user)
			{
				sb.Append(",user=" + user);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 踢人计数的广播：哪个座位，还能踢几次。
	/// </summary>
	public class BKickOutCounter
	{
		/// <summary>
		/// Neither field has a has_ flag, so an empty message decodes as seat 0 with count 0.
		/// </summary>
		public int seat;
		public int count;

		public BKickOutCounter()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BKickOutCounter ParseFrom(byte[] buf, int offset, int size)
		{
			BKickOutCounter msg = new BKickOutCounter();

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
						msg.seat = value;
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
						msg.count = value;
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
			StringBuilder sb = new StringBuilder("BKickOutCounter:");
			sb.Append("seat=" + seat);
			sb.Append(",count=" + count);
			return sb.ToString();
		}
	}

	/// <summary>
	/// 踢人结果（UKickOut 的回复）；带剩下的踢人卡数。
	/// </summary>
	public class SKickOutResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_left_count = false;
		/// <summary>
		/// Holds 0 until field 2 arrives. Read it only when has_left_count is true.
		/// </summary>
		public int left_count;

		public SKickOutResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SKickOutResult ParseFrom(byte[] buf, int offset, int size)
		{
			SKickOutResult msg = new SKickOutResult();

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
						// A repeated field 2 overwrites the earlier value, so the last one wins.
						msg.left_count = value;
						msg.has_left_count = true;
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
			StringBuilder sb = new StringBuilder("SKickOutResult:");
			sb.Append("result=" + result);
			if (has_left_count)
			{
				sb.Append(",left_count=" + left_count);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 有人被踢出桌子的广播：被踢的座位和用户名。
	/// </summary>
	public class BKickOut
	{
		public int seat;
		public bool has_username = false;
		/// <summary>
		/// Null unless has_username is true.
		/// </summary>
		public string username;

		public BKickOut()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static BKickOut ParseFrom(byte[] buf, int offset, int size)
		{
			BKickOut msg = new BKickOut();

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
						msg.seat = value;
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
						// username is read with GetString from exactly value bytes of the slice.
						msg.username = ProtoBasic.GetString(buf, offset, value);
						offset += value;
						msg.has_username = true;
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
			StringBuilder sb = new StringBuilder("BKickOut:");
			sb.Append("seat=" + seat);
			if (has_username)
			{
				sb.Append(",username=" + username);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 出逃结果（UEscape 的回复）；带扣的赔偿。
	/// </summary>
	public class SEscapeResult
	{
		public int result;	// 结果，见 Proto.ResultType
		public bool has_compensation = false;
		/// <summary>
		/// Holds 0 until field 2 arrives. Read it only when has_compensation is true.
		/// </summary>
		public int compensation;

		public SEscapeResult()
		{
		}

		/// <summary>
		/// Decodes buf[offset, offset + size). An unknown field number, or a length that runs past
		/// the slice, ends decoding and returns the fields read so far.
		/// </summary>
		public static SEscapeResult ParseFrom(byte[] buf, int offset, int size)
		{
			SEscapeResult msg = new SEscapeResult();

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
						// The last field-2 value wins if it repeats.
						msg.compensation = value;
						msg.has_compensation = true;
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
			StringBuilder sb = new StringBuilder("SEscapeResult:");
			sb.Append("result=" + result);
			if (has_compensation)
			{
				sb.Append(",compensation=" + compensation);
			}
			return sb.ToString();
		}
	}

	/// <summary>
	/// 裁判请求显示牌局统计，type 为统计的种类（回来的 BShowStats 带同一个 type）。
	/// </summary>
	public class JShowStats
	{
		/// <summary>
		/// Set by the constructor and read again on every GetData call. Changing it afterwards
		/// changes the next encoding.
		/// </summary>
		public int type;

		public JShowStats(int type)
		{
			this.type = type;
		}

		/// <summary>
		/// This is the only encoder in the file. Each call starts a new ProtoBuffer holding only
		/// field 1, so calls share no state.
		/// </summary>
		public byte[] GetData()
		{
			ProtoBuffer buf = new ProtoBuffer();
			// EncoderBody gets field number 1 and the value, and its bytes are appended unchanged.
			buf.AddBytes(ProtoBasic.EncoderBody(1, this.type));

			return buf.GetData();
		}
	}
}
