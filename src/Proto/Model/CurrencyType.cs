/*
 * Decodes one currency-type entry (a type number and a name) from a byte range, and maps the three
 * known type numbers to the symbol printed after a price. The parser reads tag headers in a loop.
 * Field 1 is a varint. Field 2 is a string whose byte length is a varint read just before its
 * bytes.
 */
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
	/// <summary>
	/// 货币类型：大厅数据里的一条（字段 1 类型编号，字段 2 名称），
	/// 也提供按编号取货币符号的 GetCurrencySymbol。
	/// </summary>
	public class CurrencyType
	{
		public const int C_COIN = 0;	// 金币
		public const int C_CASH = 1;	// 钻石
		public const int C_RMB = 2;		// 人民币

		public bool has_type = false;
		public int type;
		public bool has_name = false;
		public string name;

		public CurrencyType()
		{
		}

		/// <summary>
		/// 价格后面跟的货币符号；不认识的编号没有符号。
		/// </summary>
		public static string GetCurrencySymbol(int currency_type)
		{
			switch (currency_type)
			{
			case C_COIN:
				return "金币";
			case C_CASH:
				return "钻石";
			case C_RMB:
				return "元";
			default:
				// Currency.PriceLabel uses this, so any other type leaves the price label as the
				// bare number.
				return string.Empty;
			}
		}

		public static CurrencyType ParseFrom(byte[] buf, int offset, int size)
		{
			CurrencyType ct = new CurrencyType();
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
						ct.type = ProtoBasic.GetInt(buf, pos);
						ct.has_type = true;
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
						// A negative length, or one longer than the bytes left before end, stops
						// parsing and returns the fields read so far. This keeps the bytes asked
						// of GetString inside this message.
						if (leng < 0 || leng > end - pos) return ct;
						ct.name = ProtoBasic.GetString(buf, pos, leng);
						ct.has_name = true;
						pos += leng;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return ct;
				}
			}
			return ct;
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("CurrencyType:");
			sb.Append("type=" + type);
			sb.Append(",name=" + name);
			return sb.ToString();
		}
	}
}
