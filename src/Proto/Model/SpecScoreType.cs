/*
 * Decodes one special-score-type entry, a type number and a length-prefixed name, with the same
 * header-by-header loop used for currency types.
 */
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// 专有积分类型：大厅数据里的一条（字段 1 类型编号，字段 2 名称）。
	/// </summary>
	public class SpecScoreType
	{
		public bool has_type = false;
		public int type;
		public bool has_name = false;
		public string name;

		public SpecScoreType()
		{
		}

		public static SpecScoreType ParseFrom(byte[] buf, int offset, int size)
		{
			SpecScoreType st = new SpecScoreType();
			// end is exclusive, so size 0 returns an entry with both has_ flags false.
			int end = offset + size;
			int pos = offset;
			while (pos < end)
			{
				int header_leng = ProtoBasic.GetHeaderLength(buf, pos);
				int field_num = ProtoBasic.GetFieldNum(buf, pos);
				WireType wire_type = ProtoBasic.GetWireType(buf, pos);
				pos += header_leng;

				switch (field_num)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
						st.type = ProtoBasic.GetInt(buf, pos);
						st.has_type = true;
						pos += varint_leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
						int leng = ProtoBasic.GetInt(buf, pos);
						pos += varint_leng;
						// A length below zero or past end ends parsing early, and has_name then
						// stays false.
						if (leng < 0 || leng > end - pos) return st;
						st.name = ProtoBasic.GetString(buf, pos, leng);
						st.has_name = true;
						pos += leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				// An unknown field number ends the loop and returns the partly filled entry.
				default:
					return st;
				}
			}
			return st;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SpecScoreType:");
			sb.Append("type=" + type);
			sb.Append(",name=" + name);
			return sb.ToString();
		}
	}
}
