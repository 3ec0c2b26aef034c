/*
 * Decodes one user record by splitting its 17 field numbers into two kinds: length-delimited
 * strings (1, 2, 4, 16, 17) and varints (all the rest). Each kind checks its wire type and reads
 * its value once. A switch then stores the value in the matching field and sets its has_ flag. To
 * add a field, update the range check, the isString list and the right switch together.
 */
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// 一个用户的公开信息：登录结果、桌子上的四个座位、裁判和观众列表里都是它。
	/// 每个字段都有 has_ 标记，只有收到该字段时才为 true。
	/// </summary>
	public class CUser
	{
		public bool has_username = false;
		public string username;			// 1 用户名
		public bool has_nickname = false;
		public string nickname;			// 2 昵称
		public bool has_gender = false;
		public int gender;				// 3 性别 1男
		public bool has_description = false;
		public string description;		// 4 个人描述
		public bool has_level = false;
		public int level;				// 5 等级
		public bool has_exp = false;
		public long exp;				// 6 经验
		public bool has_money = false;
		public long money;				// 7 金币
		public bool has_cash = false;
		public long cash;				// 8 钻石
		public bool has_vip_level = false;
		public int vip_level;			// 9 VIP 等级
		public bool has_win_count = false;
		public int win_count;			// 10 胜局
		public bool has_lose_count = false;
		public int lose_count;			// 11 负局
		public bool has_escape_count = false;
		public int escape_count;		// 12 逃跑局数
		public bool has_ready = false;
		public int ready;				// 13 是否准备 1准备
		public bool has_temp_leave = false;
		public int temp_leave;			// 14 是否暂离 1暂离
		public bool has_race_score = false;
		public int race_score;			// 15 比赛积分
		public bool has_desk_item = false;
		public string desk_item;		// 16 桌面道具
		public bool has_email = false;
		public string email;			// 17 邮箱

		public CUser()
		{
		}

		/// <summary>
		/// 解析 buf[offset, offset+size)。未知字段号结束解析，长度超出范围时返回已读到的部分。
		/// 线上类型不对的字段记一条 error。
		/// </summary>
		public static CUser ParseFrom(byte[] buf, int offset, int size)
		{
			CUser user = new CUser();
			int end = offset + size;
			int pos = offset;
			while (pos < end)
			{
				int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
				int field_num = ProtoBasic.GetFieldNum(buf, pos);
				WireType wire_type = ProtoBasic.GetWireType(buf, pos);
				pos += header_leng;

				// A field number outside 1..17, including 0, stops decoding. Fields already set
				// are kept.
				if (field_num < 1 || field_num > 17)
				{
					return user;
				}
				// Any number in range that is not listed here is treated as a varint.
				bool isString = field_num == 1 || field_num == 2 || field_num == 4 || field_num == 16 || field_num == 17;
				if (isString)
				{
					if (wire_type != WireType.Length_delimited)
					{
						Debug.LogError("error");
						continue;
					}
					int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
					int leng = ProtoBasic.GetInt(buf, pos);
					pos += varint_leng;
					// A length of 0 is accepted. A negative length, or one longer than end - pos,
					// returns the user with the fields set so far.
					if (leng < 0 || leng > end - pos) return user;
					string str = ProtoBasic.GetString(buf, pos, leng);
					pos += leng;
					switch (field_num)
					{
					case 1: user.username = str; user.has_username = true; break;
					case 2: user.nickname = str; user.has_nickname = true; break;
					case 4: user.description = str; user.has_description = true; break;
					case 16: user.desk_item = str; user.has_desk_item = true; break;
					case 17: user.email = str; user.has_email = true; break;
					}
				}
				else
				{
					if (wire_type != WireType.Varint)
					{
						Debug.LogError("error");
						continue;
					}
					int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
					// Every varint is read as a long. exp, money and cash keep the full value; the
					// other fields are cast to int.
					long value = ProtoBasic.GetLong(buf, pos);
					pos += varint_leng;
					switch (field_num)
					{
					case 3: user.gender = (int)value; user.has_gender = true; break;
					case 5: user.level = (int)value; user.has_level = true; break;
					case 6: user.exp = value; user.has_exp = true; break;
					case 7: user.money = value; user.has_money = true; break;
					case 8: user.cash = value; user.has_cash = true; break;
					case 9: user.vip_level = (int)value; user.has_vip_level = true; break;
					case 10: user.win_count = (int)value; user.has_win_count = true; break;
					case 11: user.lose_count = (int)value; user.has_lose_count = true; break;
					case 12: user.escape_count = (int)value; user.has_escape_count = true; break;
					case 13: user.ready = (int)value; user.has_ready = true; break;
					case 14: user.temp_leave = (int)value; user.has_temp_leave = true; break;
					case 15: user.race_score = (int)value; user.has_race_score = true; break;
					}
				}
			}
			return user;
		}

		public override string ToString()
		{
			// username and nickname are appended even when never received; a null string adds no
			// text, so the label stays empty. Of the other fields, only level, money, vip_level
			// (labelled vip) and ready are shown.
			StringBuilder sb = new StringBuilder("CUser:");
			sb.Append("username=" + username);
			sb.Append(",nickname=" + nickname);
			if (has_level) sb.Append(",level=" + level);
			if (has_money) sb.Append(",money=" + money);
			if (has_vip_level) sb.Append(",vip=" + vip_level);
			if (has_ready) sb.Append(",ready=" + ready);
			return sb.ToString();
		}
	}
}
