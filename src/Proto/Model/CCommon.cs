/*
 * Decodes records from slices of a byte buffer laid out in a protobuf-style wire format, one class
 * per record shape. Each class's static ParseFrom starts at offset, reads a field header through
 * ProtoBasic, switches on the field number, checks the wire type, decodes the value and advances
 * readPos until offset + size is reached. Nested records (bag items, currencies, poker patterns,
 * SMS pay codes) are decoded by handing a length-bounded sub-slice to that type's own ParseFrom,
 * after which the caller skips past the sub-slice itself. Presence is tracked by has_ flags in
 * most classes, and a wire-type mismatch is reported only through Unity's Debug.LogError.
 * PlayingData also builds its ToString text while parsing, so its printable form is fixed when
 * decoding ends.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using UnityEngine;

namespace Proto.Model
{
    /// <summary>
    /// One decoded record. Scalar fields pair with a has_ flag that ParseFrom sets only when the
    /// field arrives with the expected wire type, so a real 0 or empty string can be told apart
    /// from an absent field. Four of the flags are private, so outside code can read them only
    /// through ToString.
    /// </summary>
    public class CCommodity
    {
        /// <summary>
        /// Private presence flag. Outside this class it shows only as whether ToString prints the
        /// cname entry.
        /// </summary>
        private bool has_cname = false;
        public string cname = "";
        private bool has_type = false;
        public int type = 0;
        public bool has_display_name = false;
        public string display_name = "";
        private bool has_price = false;
        public int price = 0;
        private bool has_buy_mode = false;
        public int buy_mode = 0;
        public bool has_description = false;
        public string description = "";
        /// <summary>
        /// Repeated field. Each field-7 varint appends one value in wire order, and the list is
        /// private, so within the shown code only ParseFrom touches it.
        /// </summary>
        private List<int> permitted_currency = new List<int>();
        public bool has_ios_product_id = false;
        public string ios_product_id = "";
        public bool hasMinAmount = false;//是否有最小兑换金额
        public int minAmount = 0;//最小兑换金额    对rmb制定的最小兑换金额（仅限金额兑换的物品使用）
        public bool hasTagID = false; //标签名
        public int tagID = 0;        //标签编号，用于商城的分类判断(0：想模块购买   1：热点推荐   2：精品热卖)
        public bool has_pre_price = false;              //座位价格（RMB）
        public int pre_price = 0;   
        public bool has_discount_description = false;   //	预留优惠描述字段
        public string discount_description = "";
        public bool has_sales_volume = false;           //	销售量
        public long sales_volume = 0;
        public bool has_vip_level = false;              //	VIP等级 (0,1,2,3,4,5,6,7,8)
        public int vip_level = 0;
        public bool has_currency_type = false;          //C_CODIN = 0 C_RMB = 2  购买方式
        public int currency_type = 0;
        
        /// <summary>
        /// Leaves every field at its initializer default. Only ParseFrom sets the has_ flags.
        /// </summary>
        public CCommodity()
        {
        }

        /// <summary>
        /// Decodes the bytes in [offset, offset + size) into a new CCommodity and always returns
        /// it, even if it is empty. Absent fields keep their defaults. A scalar field that appears
        /// twice is overwritten, so the last occurrence wins.
        /// </summary>
        public static CCommodity ParseFrom(byte[] buf, int offset, int size)
        {
            CCommodity retObj = new CCommodity();
            int readPos = offset;
            // The end is absolute, so a call with offset 10 and size 20 reads headers while
            // readPos is below 30. With size 0 the loop never runs and a default object is
            // returned.
            while (readPos < offset + size)
            {
                int fieldNum;
                // The three header helpers all read at the same readPos without moving it. readPos
                // is advanced once by the header's byte length, so all three must be called before
                // that addition.
                int headerLeng = ProtoBasic.GetHeaderLength(buf, readPos);
                fieldNum = ProtoBasic.GetFieldNum(buf, readPos);
                WireType wType = ProtoBasic.GetWireType(buf, readPos);
                readPos += headerLeng;
                switch (fieldNum)
                {
                    case 1:
                        #region cname
                        if (wType == WireType.Length_delimited)
                        {
                            // A length-delimited value is a varint length prefix followed by the
                            // payload. dataLeng is the prefix's own byte count, and nameLeng is
                            // the number it encodes.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int nameLeng = ProtoBasic.GetInt(buf, readPos);
                            // Skip the prefix and then read the payload. If the prefix is 1 byte
                            // encoding 5, readPos moves 1 here, the string is read from the next 5
                            // bytes, and readPos moves 5 more.
                            readPos += dataLeng;
                            retObj.cname = ProtoBasic.GetString(buf, readPos, nameLeng);
                            retObj.has_cname = true;
                            readPos += nameLeng;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 2:
                        #region type
                        if (wType == WireType.Varint)
                        {
                            // For a varint, GetVarintDataLeng gives how many bytes the number
                            // occupies, and GetInt decodes it from the same position. readPos is
                            // then moved past exactly those bytes.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int data = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.type = data;
                            retObj.has_type = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 3:
                        #region display_name
                        if (wType == WireType.Length_delimited)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int displayNameLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.display_name = ProtoBasic.GetString(buf, readPos, displayNameLeng);
                            readPos += displayNameLeng;
                            retObj.has_display_name = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 4:
                        #region price
                        // Same varint handling as type. The flag is private, so presence of price
                        // is visible only through ToString.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int price = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.price = price;
                            retObj.has_price = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 5:
                        #region buy_mode
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int buyMode = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.buy_mode = buyMode;
                            retObj.has_buy_mode = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 6:
                        #region description
                        if (wType == WireType.Length_delimited)
                        {
                            // Description follows the same prefix-then-payload pattern as cname,
                            // with the string read before readPos skips the payload.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int descriptionLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.description = ProtoBasic.GetString(buf, readPos, descriptionLeng);
                            retObj.has_description = true;
                            readPos += descriptionLeng;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 7:
                        #region permitted_currency
                        // Unlike the scalar cases, no has_ flag is set here. An empty list means
                        // no field 7 arrived.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int currency = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.permitted_currency.Add(currency);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 8:
                        #region ios_product_id
                        // Decodes the string at field 8 exactly like the other length-delimited
                        // text fields.
                        if (wType == WireType.Length_delimited)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int ios_product_idLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.ios_product_id = ProtoBasic.GetString(buf, readPos, ios_product_idLen);
                            retObj.has_ios_product_id = true;
                            readPos += ios_product_idLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 9:
                        #region minAmount
                        // Field 9 fills minAmount. Its flag keeps the camel-case naming used by
                        // the field declaration.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int minAmount = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.hasMinAmount = true;
                            retObj.minAmount = minAmount;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 10: //标签ID
                        #region tagID
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int tagID = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.hasTagID = true;
                            retObj.tagID = tagID;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 11:
                        #region 座位价格RMB
                        // Field 11 is a plain varint like price, stored in pre_price with its own
                        // flag.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int pre_price = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_pre_price = true;
                            retObj.pre_price = pre_price;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 12:
                        #region RMB折扣说明
                        // Field 12 fills discount_description. The flag is set before the string
                        // is read, which makes no difference since nothing between can fail
                        // silently here.
                        if (wType == WireType.Length_delimited)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int discount_descriptionLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_discount_description = true;
                            retObj.discount_description=ProtoBasic.GetString(buf, readPos, discount_descriptionLen);
                            readPos += discount_descriptionLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 13:
                        #region 销量
                        if (wType == WireType.Varint)
                        {
                            // The value is decoded with GetInt and widened to long on assignment,
                            // so through this path sales_volume holds only values within int
                            // range.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int sales_volume = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_sales_volume = true;
                            retObj.sales_volume = sales_volume;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 14:
                        #region vip等级
                        if (wType == WireType.Varint)
                        {
                            // Field 14 fills vip_level. Any decoded integer is stored as is, with
                            // no range check against the levels listed on the field.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int vip_level = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_vip_level = true;
                            retObj.vip_level = vip_level;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 15:
                        #region 支付类型
                        if (wType == WireType.Varint)
                        {
                            // Field 15 stores the raw decoded integer in currency_type. It is not
                            // mapped to any named constant here.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int currency_type = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_currency_type = true;
                            retObj.currency_type = currency_type;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    // An unrecognised field number ends parsing at once. Later fields in the slice
                    // are never read, so a field 16 placed before field 4 leaves price at 0 and
                    // has_price false.
                    default:
                        return retObj;
                }
            }

            return retObj;
        }

        /// <summary>
        /// Prints only cname, type, display_name, price, buy_mode and description, each only when
        /// its flag is set. The cname entry has no leading comma, so an object with only type 3
        /// prints "CCommodity:,type=3".
        /// </summary>
        public override string ToString()
        {
            StringBuilder retStr = new StringBuilder("CCommodity:");
            if (has_cname)
            {
                retStr.Append("cname=");
                retStr.Append(cname);
            }
            if (has_type)
            {
                retStr.Append(",type=");
                retStr.Append(type);
            }
            if (has_display_name)
            {
                retStr.Append(",display name =");
                retStr.Append(display_name);
            }
            if (has_price)
            {
                retStr.Append(",price=");
                retStr.Append(price);
            }
            if (has_buy_mode)
            {
                retStr.Append(",buy mode=");
                retStr.Append(buy_mode);
            }
            if (has_description)
            {
                retStr.Append(",description=");
                retStr.Append(description);
            }
            return retStr.ToString();
        }
    }





	/// <summary>
	/// A decoded list entry holding a nickname, a score and a rank. Score has no presence flag, so
	/// a score of 0 from the wire looks the same as a missing score.
	/// </summary>
	public class CListEntry
	{
		private bool has_nickname = false;
		public string nickname = "";
		public long score = 0;
		public bool has_rank = false;
		public long rank = 0;

		public CListEntry()
		{
		}

		/// <summary>
		/// Uses the same header and value loop as CCommodity.ParseFrom, with score and rank decoded
		/// through GetLong instead of GetInt.
		/// </summary>
		public static CListEntry ParseFrom(byte[] buf, int offset, int size)
		{
			CListEntry retObj = new CListEntry();
			int readPos = offset;
			while (readPos < offset + size)
			{
				int fieldNum;
				int headerLeng = ProtoBasic.GetHeaderLength(buf, readPos);
				fieldNum = ProtoBasic.GetFieldNum(buf, readPos);
				WireType wType = ProtoBasic.GetWireType(buf, readPos);
				readPos += headerLeng;
				switch (fieldNum)
				{
					case 1:
						#region nickname
						if (wType == WireType.Length_delimited)
						{
							// The nickname is length-delimited: skip the varint prefix, read
							// nameLeng bytes as a string, then skip those bytes.
							int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
							int nameLeng = ProtoBasic.GetInt(buf, readPos);
							readPos += dataLeng;
							retObj.nickname = ProtoBasic.GetString(buf, readPos, nameLeng);
							retObj.has_nickname = true;
							readPos += nameLeng;
						}
						else
						{
							Debug.LogError("error");
						}
						#endregion
						break;
					case 2:
						#region score
						if (wType == WireType.Varint)
						{
							// GetVarintDataLeng measures the varint, and GetLong decodes it into
							// the full long range. No has_ flag is set for score.
							int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
							long score = ProtoBasic.GetLong(buf, readPos);
							readPos += dataLeng;
							retObj.score = score;
						}
						else
						{
							Debug.LogError("error");
						}
						#endregion
						break;
					case 3:
						#region rank
						if (wType == WireType.Varint)
						{
							// Rank is decoded as a long, like score. It also sets has_rank so that
							// ToString can include it.
							int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
							long data = ProtoBasic.GetLong(buf, readPos);
							readPos += dataLeng;
							retObj.rank = data;
							retObj.has_rank = true;
						}
						else
						{
							Debug.LogError("error");
						}
						#endregion
						break;
					// Any other field number stops decoding and returns what has been filled so
					// far.
					default:
						return retObj;
				}
			}

			return retObj;
		}

		/// <summary>
		/// The text starts with "CLadderScore:" and lists nickname and rank only, with score never
		/// printed. An entry with no nickname and rank 3 prints "CLadderScore:,rank=3".
		/// </summary>
		public override string ToString()
		{
			StringBuilder retStr = new StringBuilder("CLadderScore:");
			if (has_nickname)
			{
				retStr.Append("nickname=");
				retStr.Append(nickname);
			}
			if (has_rank)
			{
				retStr.Append(",rank=");
				retStr.Append(rank);
			}
			return retStr.ToString();
		}
	}

    /// <summary>
    /// A decoded reward bundle. Scalar values carry has_ flags, and the items and currency lists
    /// grow by one entry per nested record in wire order.
    /// </summary>
    public class CGift
    {
        public bool has_money = false;
        public long money = 0;     //	获得的金币数
        public bool has_exp = false;        //	获得的经验
		public long exp = 0;
        public List<CBagItem> items = new List<CBagItem>(); //	获得的物品
        public bool has_id = false;           //	礼包唯一编号
		public int id = 0;
        public bool has_gift_name = false;     //	礼包名
		public string gift_name = "";
        public List<Currency> currency = new List<Currency>();//	构建礼包中有不同的货币及其数量
        public bool has_second_money = false;// 钻石【SINT32】	2	获得钻石个数
		public int second_money = 0;

        public CGift()
        {
        }

        /// <summary>
        /// Same loop as the other parsers. Fields 3 and 6 hold nested records whose bytes are
        /// handed to CBagItem.ParseFrom and Currency.ParseFrom.
        /// </summary>
        public static CGift ParseFrom(byte[] buf, int offset, int size)
        {
            CGift retObj = new CGift();
            int readPos = offset;
            while (readPos < offset + size)
            {
                int fieldNum;
                int headerLeng = ProtoBasic.GetHeaderLength(buf, readPos);
                fieldNum = ProtoBasic.GetFieldNum(buf, readPos);
                WireType wType = ProtoBasic.GetWireType(buf, readPos);
                readPos += headerLeng;
                switch (fieldNum)
                {
                    case 1:
                        #region money
                        if (wType == WireType.Varint)
                        {
                            // money is a long, but it is decoded with GetInt here, so values are
                            // limited to int range before widening.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int money = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.money = money;
                            retObj.has_money = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 2:
                        #region exp
                        if (wType == WireType.Varint)
                        {
                            // exp is also declared long and decoded through GetInt, so it takes
                            // the same int-range limit as money.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int exp = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.exp = exp;
                            retObj.has_exp = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 3:
                        #region items
                        if (wType == WireType.Length_delimited)
                        {
                            // bagItemLeng is the nested record's byte count. It becomes the size
                            // argument, so the nested parser stops at readPos + bagItemLeng.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int bagItemLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            // The nested ParseFrom does not move this method's readPos. The
                            // following line must skip bagItemLeng bytes, or the nested bytes
                            // would be read again as fields of CGift.
                            retObj.items.Add(CBagItem.ParseFrom(buf, readPos, bagItemLeng));
                            readPos += bagItemLeng;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 4:
                        #region id
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int id = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.id = id;
                            retObj.has_id = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 5:
                        #region gift_name
                        if (wType == WireType.Length_delimited)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int giftNameLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.gift_name = ProtoBasic.GetString(buf, readPos, giftNameLeng);
                            retObj.has_gift_name = true;
                            readPos += giftNameLeng;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 6:
                        #region currency
                        if (wType == WireType.Length_delimited)
                        {
                            // Each field-6 record becomes one Currency, appended in wire order. It
                            // is bounded by currencyLeng and skipped afterwards, just like items.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int currencyLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.currency.Add(Currency.ParseFrom(buf,readPos,currencyLeng));
                            readPos += currencyLeng;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                    break;
                    case 7:
                        #region money
                        // Field 7 fills second_money and has_second_money, not money, even though
                        // the region label reuses the money name.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int money = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_second_money = true;
                            retObj.second_money = money;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    default:
                        return retObj;
                }
            }

            return retObj;
        }

        /// <summary>
        /// Prints money, exp, id and gift_name when flagged, then one ",CBagItem=" entry per item
        /// using its cname. The currency list and second_money are not included, so a gift with
        /// money 50 and one item "A" prints "CGift:money=50,CBagItem=A".
        /// </summary>
        public override string ToString()
        {
            StringBuilder retStr = new StringBuilder("CGift:");
            if (has_money)
            {
                retStr.Append("money=");
                retStr.Append(money);
            }
            if (has_exp)
            {
                retStr.Append(",exp=");
                retStr.Append(exp);
            }
            if (has_id)
            {
                retStr.Append(",id=");
                retStr.Append(id);
            }
            if (has_gift_name)
            {
                retStr.Append(",gift name =");
                retStr.Append(gift_name);
            }
            foreach (CBagItem bag_item in items)
            {
                retStr.Append(",CBagItem=");
                retStr.Append(bag_item.cname);
            }
            return retStr.ToString();
        }
    }

    /// <summary>
    /// Decoded in-play state. Besides filling its fields, ParseFrom appends a text entry for most
    /// decoded fields to the private retStr, which ToString returns later.
    /// </summary>
    public class PlayingData
    {

        public int chupai_key_owner_seat = 0;//出牌标志位归属座位 0：1号位玩家  1：2号位玩家 2：3号位玩家
        public bool has_chupai_key = false;
        public string chupai_key = "";   //出牌标志，“0”代表可以出牌 “1”代表不要
        public int left_time = 0;          //	出牌倒计时
        /// <summary>
        /// Stored without a presence flag. Like left_time and the four left counts, a 0 here may
        /// mean either a sent 0 or an absent field.
        /// </summary>
        public int must_chupai = 0;
        /// <summary>
        /// Has no initializer, so it starts at the bool default of false until a field 5 is
        /// decoded.
        /// </summary>
        public bool has_pokers;
        public List<byte> my_pokers = new List<byte>();//	自己手里的牌
        /// <summary>
        /// Fields 6 to 9 fill these four counters in order. None has a has_ flag, so each keeps 0
        /// when its field is absent.
        /// </summary>
        public int left_count1 = 0;
        public int left_count2 = 0;
        public int left_count3 = 0;
        public int left_count4 = 0;

        public bool has_last_chupai1 = false;
        /// <summary>
        /// These stay null until their field (10 to 13) is decoded. The matching has_ flag should
        /// be checked before use.
        /// </summary>
        public CPokerPattern last_chupai1;
        public bool has_last_chupai2 = false;
        public CPokerPattern last_chupai2;
        public bool has_last_chupai3 = false;
        public CPokerPattern last_chupai3;
        public bool has_last_chupai4 = false;
        public CPokerPattern last_chupai4;

        public bool has_is_pauseed = false;          //暂停状态
        public int ispaused = 0;
        /// <summary>
        /// Per-instance text buffer created by the constructor with the "PlayingData:" prefix and
        /// extended only inside ParseFrom. An object built directly, or changed after parsing,
        /// prints only what was decoded.
        /// </summary>
        StringBuilder retStr;
        public PlayingData() 
        {
            retStr = new StringBuilder("PlayingData:");
        }

        /// <summary>
        /// Follows the same header, switch and advance loop as the other parsers. Entries go into
        /// retStr in the order fields appear on the wire, so the printed text follows wire order
        /// rather than field number.
        /// </summary>
        public static PlayingData ParseFrom(byte[] buf, int offset, int size)
        {
            PlayingData retObj = new PlayingData();
            int readPos = offset;
            while (readPos < offset + size)
            {
				int fieldNum;
                int headerLeng = ProtoBasic.GetHeaderLength(buf, readPos);
                fieldNum = ProtoBasic.GetFieldNum(buf, readPos);
                WireType wType = ProtoBasic.GetWireType(buf, readPos);
                readPos += headerLeng;
                switch (fieldNum)
                {

                    case 1:
                        #region chupai_key_owner_seat
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int chupai_key_owner_seat = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.chupai_key_owner_seat = chupai_key_owner_seat;
                            // This entry has no leading comma, unlike the others. If field 1 is
                            // absent, the text begins "PlayingData:,chupai_key:".
                            retObj.retStr.Append("chupai_key_owner_seat:");
                            retObj.retStr.Append(chupai_key_owner_seat);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 2:
                        #region chupai_key
                        if (wType == WireType.Length_delimited)
                        {
                            // The key is a length-delimited string. The flag is set before the
                            // string is read, then readPos skips keyLeng bytes.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int keyLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.has_chupai_key = true;

                            retObj.chupai_key = ProtoBasic.GetString(buf, readPos, keyLeng);
                            readPos += keyLeng;
                            retObj.retStr.Append(",chupai_key:");
                            retObj.retStr.Append(retObj.chupai_key);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 3:
                        #region left_time
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int time = ProtoBasic.GetInt(buf, readPos);
                            // left_time gets no presence flag. The decoded value is stored and
                            // echoed into retStr.
                            readPos += dataLeng;

                            retObj.left_time = time;
                            retObj.retStr.Append(",left time:");
                            retObj.retStr.Append(retObj.left_time);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;

                    case 4:
                        #region must_chupai
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int must_chupai = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;

                            retObj.must_chupai = must_chupai;
                            retObj.retStr.Append(",must chu pai:");
                            retObj.retStr.Append(retObj.must_chupai);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 5:
                        #region my_pokers
                        if (wType == WireType.Length_delimited)
                        {
                            // length is the payload byte count. Each payload byte becomes one list
                            // entry as-is, with no varint decoding per element.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int length = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.retStr.Append(",my pokers");
                            // Copies raw bytes straight out of buf and echoes them in decimal. A
                            // payload of bytes 3, 17 and 42 adds ",my pokers,3,17,42" to the text.
                            for (int i = 0; i < length; ++i)
                            {
                                retObj.my_pokers.Add(buf[readPos + i]);
                                retObj.retStr.Append(",");
                                retObj.retStr.Append(buf[readPos + i]);
                            }

                            // Set only after the copy loop. A zero-length payload still sets
                            // has_pokers, with an empty list.
                            retObj.has_pokers = true;
                            readPos += length;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 6:
                        #region left_count1
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int left_count1 = ProtoBasic.GetInt(buf, readPos);
                            // Same varint step as the other counters. The value is stored and
                            // echoed as ",left count1:".
                            readPos += dataLeng;
                            retObj.left_count1 = left_count1;
                            retObj.retStr.Append(",left count1:");
                            retObj.retStr.Append(retObj.left_count1);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 7:
                        #region left_count2
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int left_count2 = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.left_count2 = left_count2;
                            retObj.retStr.Append(",left count2:");
                            retObj.retStr.Append(retObj.left_count2);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 8:
                        #region left_count3
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int left_count3 = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.left_count3 = left_count3;
                            retObj.retStr.Append(",left count3:");
                            retObj.retStr.Append(retObj.left_count3);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 9:
                        #region left_count4
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int left_count4 = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.left_count4 = left_count4;
                            retObj.retStr.Append(",left count4:");
                            retObj.retStr.Append(retObj.left_count4);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 10:
                        #region last_chupai1
                        if (wType == WireType.Length_delimited)
                        {
                            // The pattern's byte count bounds the nested CPokerPattern.ParseFrom,
                            // and readPos skips those bytes afterwards because the nested parser
                            // does not move it.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int pokerPatternLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.last_chupai1 = CPokerPattern.ParseFrom(buf, readPos, pokerPatternLeng);
                            retObj.has_last_chupai1 = true;
                            readPos += pokerPatternLeng;
                            retObj.retStr.Append(",last chupai 1:");
                            // The nested pattern's own ToString is embedded in this record's text,
                            // so retStr reflects the pattern as decoded at this moment.
                            retObj.retStr.Append(retObj.last_chupai1.ToString());
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 11:
                        #region last_chupai2
                        if (wType == WireType.Length_delimited)
                        {
                            // Same nested handling as last_chupai1, applied to field 11.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int pokerPatternLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.last_chupai2 = CPokerPattern.ParseFrom(buf, readPos, pokerPatternLeng);
                            retObj.has_last_chupai2 = true;
                            readPos += pokerPatternLeng;
                            retObj.retStr.Append(",last chupai2:");
                            retObj.retStr.Append(retObj.last_chupai2.ToString());
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 12:
                        #region last_chupai3
                        if (wType == WireType.Length_delimited)
                        {
                            // Same nested handling for field 12. The flag is set before readPos
                            // skips the pattern bytes.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int pokerPatternLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.last_chupai3 = CPokerPattern.ParseFrom(buf, readPos, pokerPatternLeng);
                            retObj.has_last_chupai3 = true;
                            readPos += pokerPatternLeng;
                            retObj.retStr.Append(",last chupai 3:");
                            retObj.retStr.Append(retObj.last_chupai3.ToString());
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 13:
                        #region last_chupai4
                        if (wType == WireType.Length_delimited)
                        {
                            // Same nested handling for field 13. The pattern is parsed and its
                            // text is appended after the skip.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int pokerPatternLeng = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.last_chupai4 = CPokerPattern.ParseFrom(buf, readPos, pokerPatternLeng);
                            retObj.has_last_chupai4 = true;
                            readPos += pokerPatternLeng;
                            retObj.retStr.Append(",last chupai 4:");
                            retObj.retStr.Append(retObj.last_chupai4.ToString());
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 14:
                        #region is_pauseed
                        if (wType == WireType.Varint)
                        {
                            // Unlike the other fields, ispaused is not appended to retStr, so the
                            // pause state never appears in ToString.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int ispaused = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.ispaused = ispaused;
                            retObj.has_is_pauseed = true;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    // An unknown field number ends decoding at once. Anything after it is neither
                    // stored nor added to the text.
                    default:
                        return retObj;
                }
            }

            return retObj;
        }

        /// <summary>
        /// Returns the text gathered during ParseFrom rather than reading the current field values.
        /// </summary>
        public override string ToString()
        {
            return retStr.ToString();
        }
    }

    /// <summary>
    /// A decoded payment option with no presence flags. name, displayName and pic stay null when
    /// their fields are absent, while description defaults to an empty string, so callers must
    /// allow for null.
    /// </summary>
    public class Prepayment
    {
        public string name;
        public string displayName;
        public double price;
        public int currency_type;
        public long currency_count;
        public string pic;
        public List<int> channels = new List<int>();
        public List<SmsPayCode> pay_Codes;
        public string description = string.Empty;

        /// <summary>
        /// Both lists exist only after this constructor runs. channels is replaced here by a fresh
        /// list, and pay_Codes has no initializer, so creating the object another way would leave
        /// it null.
        /// </summary>
        public Prepayment() 
        {
            channels = new List<int>();
            pay_Codes = new List<SmsPayCode>();
        }

        /// <summary>
        /// Same loop as the other parsers. Fields 1, 2, 3 and 8 are strings, field 4 is a fixed
        /// 64-bit double, fields 5 to 7 are varints, and field 9 holds nested SmsPayCode records.
        /// </summary>
        public static Prepayment ParseFrom(byte[] buf, int offset, int size)
        {
            Prepayment retObj = new Prepayment();
            int readPos = offset;
            while (readPos < offset + size)
            {
                int fieldNum;
                int headerLeng = ProtoBasic.GetHeaderLength(buf, readPos);
                fieldNum = ProtoBasic.GetFieldNum(buf, readPos);
                WireType wType = ProtoBasic.GetWireType(buf, readPos);
                readPos += headerLeng;
                switch (fieldNum)
                {
                    case 1:
                        #region name
                        if (wType == WireType.Length_delimited)
                        {
                            // Reads the string at field 1 through its varint length prefix and
                            // then skips the payload.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int nameLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.name = ProtoBasic.GetString(buf, readPos, nameLen);
                            readPos += nameLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 2:
                        #region display_name
                        if (wType == WireType.Length_delimited)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int nameLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.displayName = ProtoBasic.GetString(buf, readPos, nameLen);
                            readPos += nameLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 3:
                        #region description
                        if (wType == WireType.Length_delimited)
                        {
                            // Description reuses the nameLen variable name but fills description,
                            // replacing the empty-string default.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int nameLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.description = ProtoBasic.GetString(buf, readPos, nameLen);
                            readPos += nameLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 4:
                        #region price
                        // A Bit64 value has no length prefix and always occupies 8 bytes.
                        // GetDouble reads them in place, and readPos moves by the constant 8.
                        if (wType == WireType.Bit64)
                        {
                            retObj.price = ProtoBasic.GetDouble(buf, readPos);
                            readPos += 8;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 5:
                        #region currency_type
                        if (wType == WireType.Varint)
                        {
                            // currency_type is an int decoded with GetInt. No flag exists, so an
                            // absent field leaves 0.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int data = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.currency_type = data;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 6:
                        #region currency_count
                        if (wType == WireType.Varint)
                        {
                            // currency_count is decoded with GetLong, so it keeps the full long
                            // range, unlike the GetInt reads.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            long data = ProtoBasic.GetLong(buf, readPos);
                            readPos += dataLeng;
                            retObj.currency_count = data;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 7:
                        #region channel
                        // Repeated field. Each field-7 varint adds one channel ID in wire order,
                        // and duplicates are kept.
                        if (wType == WireType.Varint)
                        {
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int channelID = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.channels.Add(channelID);
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 8:
                        #region pic
                        if (wType == WireType.Length_delimited)
                        {
                            // pic is read like the other strings. Without a field 8 it remains
                            // null.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int nameLen = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.pic = ProtoBasic.GetString(buf, readPos, nameLen);
                            readPos += nameLen;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    case 9:
                        #region smsPayCodes
                        if (wType == WireType.Length_delimited)
                        {
                            // length bounds the nested SmsPayCode.ParseFrom. The record is
                            // appended, and readPos then skips its bytes so parsing resumes at the
                            // next field header.
                            int dataLeng = ProtoBasic.GetVarintDataLeng(buf, readPos);
                            int length = ProtoBasic.GetInt(buf, readPos);
                            readPos += dataLeng;
                            retObj.pay_Codes.Add(SmsPayCode.ParseFrom(buf, readPos, length));
                            readPos += length;
                        }
                        else
                        {
                            Debug.LogError("error");
                        }
                        #endregion
                        break;
                    

                    // Any unrecognised field number returns at once, so later channels or pay
                    // codes in the slice are not collected.
                    default:
                        return retObj;
                }
            }
            // Reached when readPos meets or passes offset + size, which also happens when size is
            // 0.
            return retObj;
        }
    }

 

}
