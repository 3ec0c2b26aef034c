/*
 * Decodes a bag message: each length-delimited field 1 is one CBagItem, parsed from its own slice
 * and appended to items in wire order.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// 背包：字段 1 重复，每次一个 CBagItem，按消息里的顺序加入 items。
	/// </summary>
	public class CBag
	{
		/// <summary>
		/// 随对象创建，没有物品时是空表而不是 null。
		/// </summary>
		public List<CBagItem> items = new List<CBagItem>();

		public CBag()
		{
		}

		public static CBag ParseFrom(byte[] buf, int offset, int size)
		{
			CBag bag = new CBag();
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
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
						int leng = ProtoBasic.GetInt(buf, pos);
						pos += varint_leng;
						// Example: pos = 5, end = 10 and leng = 6. Since 6 exceeds 10 - 5 = 5, the
						// items parsed so far are returned.
						if (leng < 0 || leng > end - pos) return bag;
						bag.items.Add(CBagItem.ParseFrom(buf, pos, leng));
						pos += leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return bag;
				}
			}
			return bag;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("CBag:");
			// The items' strings are concatenated with no separator between them.
			foreach (CBagItem item in items)
			{
				sb.Append(item.ToString());
			}
			return sb.ToString();
		}
	}
}
