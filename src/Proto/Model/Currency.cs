/*
 * Holds one currency amount read from a tagged byte range. ParseFrom walks field headers in order,
 * filling type (field 1) and count (field 2) and setting each has_ flag as the field is read.
 * PriceLabel joins the count with the symbol CurrencyType gives for the type.
 */
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// 一种货币及其数量：字段 1 货币类型（见 CurrencyType），字段 2 数量。
	/// </summary>
	public class Currency
	{
		public bool has_type = false;
		public int type;
		public bool has_count = false;
		public long count;

		public Currency()
		{
		}

		public Currency(int type, long count)
		{
			this.type = type;
			this.count = count;
			has_type = true;
			has_count = true;
		}

		/// <summary>
		/// 数量加货币符号，例如 1000 金币显示为 "1000金币"。
		/// </summary>
		public string PriceLabel
		{
			get
			{
				// An unknown type adds no symbol, so count 30 with type 7 gives "30".
				return count + CurrencyType.GetCurrencySymbol(type);
			}
		}

		public static Currency ParseFrom(byte[] buf, int offset, int size)
		{
			Currency currency = new Currency();
			// end is exclusive. An empty range (size 0) skips the loop and returns a Currency with
			// both has_ flags false.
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
						currency.type = ProtoBasic.GetInt(buf, pos);
						currency.has_type = true;
						pos += varint_leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 2:
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, pos);
						currency.count = ProtoBasic.GetLong(buf, pos);
						currency.has_count = true;
						pos += varint_leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				// Parsing stops at the first field number other than 1 or 2 and returns what was
				// read so far, so any later fields are not read.
				default:
					return currency;
				}
			}
			return currency;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("Currency:");
			sb.Append("type=" + type);
			sb.Append(",count=" + count);
			return sb.ToString();
		}
	}
}
