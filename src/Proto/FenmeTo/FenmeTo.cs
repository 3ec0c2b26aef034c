/*
 * Decodes the hall and room messages sent by the server from a protobuf-style byte buffer. Each
 * ParseFrom walks from offset to offset + size, uses ProtoBasic to read a header giving the field
 * number and wire type, and dispatches on the field number. Nested records go to their own
 * ParseFrom with the body's start and length, and the cursor then moves past that body. Repeated
 * fields are appended to lists, single values are stored with a matching has_ flag where one
 * exists, and ToString builds a debug text from the result.
 */
using System.Collections.Generic;
using Proto.Basic;
using Proto.Model;
using System.Text;
using UnityEngine;

namespace Proto.FenmeTo
{
    /// <summary>
    /// 返回客户端大厅信息
    /// </summary>
	public class SHallData
	{
		/// <summary>
        /// 体验场，初级场，高级场，专家场
		/// </summary>
		public List<CRoom> rooms;

		/// <summary>
        /// 用户之前的收藏物品
		/// </summary>
		public List<CCommodity> commoditys;

		/// <summary>
        /// Gift 限张的信息
		/// </summary>
        public bool has_gift = false;
        /// <summary>
        /// Field 3 assigns this together with has_gift = true, and ToString reads it only when that
        /// flag is set.
        /// </summary>
        public Proto.Model.CGift gift;
 
        /// <summary>
        /// 聊天服务器地址
        /// </summary>
        public string chat_server_addr;

		/// <summary>
        /// 我的背包信息
		/// </summary>
        public bool has_my_bag = false;
		/// <summary>
		/// Field 5 assigns this together with has_my_bag = true, and ToString prints it only when
		/// that flag is set.
		/// </summary>
		public CBag myBag;

		/// <summary>
        /// 货币类型
		/// </summary>
		public List<CurrencyType> currency_type;

		/// <summary>
        /// 专有积分类型
		/// </summary>
		public List<SpecScoreType> spec_score_type;

		/// <summary>
        /// 等级设置
		/// </summary>
		public List<ExpLevel> level;

		/// <summary>
        /// 预付费
		/// </summary>
		public List<Prepayment> prepayment;

		/// <summary>
        /// 充值渠道
		/// </summary>
        public List<PayChannel> pay_channels;

		/// <summary>
        /// 成长体系
		/// </summary>
		public List<VipConfig> vip_config;

		/// <summary>
        /// 领取奖金条件设置
		/// </summary>
		public bool has_reward_setting = false;
		/// <summary>
		/// Field 12 sets has_reward_setting to true just before the nested RewardSetting parse
		/// fills this value.
		/// </summary>
		public RewardSetting reward_setting;

		/// <summary>
		/// 每日最大消息计费
		/// </summary>
		public bool has_daily_max_msg_money = false;
		/// <summary>
		/// Field 13 is the only plain varint in the message. It is read in place with GetInt and
		/// has no length prefix or body, so the cursor advances only by the varint's own byte
		/// length.
		/// </summary>
		public int daily_max_msg_money;

		/// <summary>
		/// vip充值地址
		/// </summary>
		public bool has_vip_url = false;
		/// <summary>
		/// Field 14 is a length-delimited string decoded with GetString, and has_vip_url records
		/// that it was present.
		/// </summary>
		public string vip_url;

		/// <summary>
        /// 零钱兑换
		/// </summary>
        public List<Exchange> exchange = new List<Exchange>();

		/// <summary>
		/// Creates all nine lists empty so ParseFrom can append to them directly. A message with no
		/// repeated fields therefore still yields empty lists rather than null ones.
		/// </summary>
		public SHallData()
		{
            this.rooms = new List<CRoom>();
            this.commoditys = new List<CCommodity>();

            this.currency_type = new List<CurrencyType>();
            this.spec_score_type = new List<SpecScoreType>();
            this.level = new List<ExpLevel>();
            this.prepayment = new List<Prepayment>();
            this.pay_channels = new List<PayChannel>();
            this.vip_config = new List<VipConfig>();
            this.exchange = new List<Exchange>();
		}

		/// <summary>
		/// Reads fields until the cursor reaches offset + size. Each round reads a header at addr
		/// and skips it. For a length-delimited field it then reads the length prefix, skips it and
		/// passes the body span to the nested parser. Example: a 1-byte header at 10 and a 1-byte
		/// prefix holding 20 put the body at 12 through 31, and the next header is read at 32.
		/// </summary>
		public static SHallData ParseFrom(byte[] buf, int offset, int size)
		{
			SHallData data = new SHallData();
			int addr = offset;
			while (addr < offset + size)
			{
				
				// The header length, field number and wire type are all read from the same
				// position, before addr is moved.
				int header_length = ProtoBasic.GetHeaderLength(buf,addr);
				int field_num = ProtoBasic.GetFieldNum(buf, addr);
				WireType wire_type = ProtoBasic.GetWireType(buf, addr);

				//move the address to the body
				addr += header_length;

				switch (field_num)
				{
				case 0x01://房间的信息
					{
						if (wire_type == WireType.Length_delimited)
						{
							// GetVarintDataLeng gives how many bytes the length prefix takes, and
							// GetInt gives its value; both read from the same spot. The prefix is
							// skipped before the body is parsed.
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
							int body_length = ProtoBasic.GetInt(buf,addr);
							addr += varintData_length;

                            // Field 1 is repeated, and each occurrence appends one room, so the
                            // list keeps the order of the buffer.
                            data.rooms.Add(CRoom.ParseFrom(buf,addr,body_length));

							//move to next body
							addr += body_length;
						}
						else
						{
                            // When the wire type does not match, the error is only logged and
                            // nothing is stored for this field.
                            Debug.LogError("error");
						}
					} break;

				case 0x02://用户的商品信息
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
                            int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

                            data.commoditys.Add(CCommodity.ParseFrom(buf,addr,body_length));

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;

				case 0x03://gift的信息
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

                            // This is a single value, so a later field 3 in the same buffer
                            // replaces an earlier one. The same holds for fields 4, 5, 12, 13 and
                            // 14.
                            data.gift = CGift.ParseFrom(buf,addr,body_length);
                            data.has_gift = true;

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;

				case 0x04://聊天服务器地址
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
                            int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							// The address is decoded from exactly body_length bytes that start
							// right after the prefix.
							data.chat_server_addr = ProtoBasic.GetString(buf,addr,body_length);
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;

				case 0x05://我的背包
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
                            int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.myBag = CBag.ParseFrom(buf,addr,body_length);

                            data.has_my_bag = true;

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				// Fields 6 to 11 and field 15 follow the same pattern as field 1, and each appends
				// one decoded record to its own list.
				case 0x06:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.currency_type.Add(CurrencyType.ParseFrom(buf, addr, body_length));

							//move to next
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x07:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.spec_score_type.Add(SpecScoreType.ParseFrom(buf, addr, body_length));

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x08:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.level.Add(ExpLevel.ParseFrom(buf, addr, body_length));
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x09:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.prepayment.Add(Prepayment.ParseFrom(buf, addr, body_length));

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x0a:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.pay_channels.Add(PayChannel.ParseFrom(buf, addr, body_length));
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x0b:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;
							data.vip_config.Add(VipConfig.ParseFrom(buf, addr, body_length));
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x0c:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.has_reward_setting = true;
							data.reward_setting = RewardSetting.ParseFrom(buf, addr, body_length);
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x0d:
					{
						// Only a varint is accepted here, and there is no body to skip afterwards.
						if (wire_type == WireType.Varint)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int data_value = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							//move to next body
							data.has_daily_max_msg_money = true;
							data.daily_max_msg_money = data_value;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				case 0x0e:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.has_vip_url = true;
							data.vip_url = ProtoBasic.GetString(buf, addr, body_length);
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					}
					break;

				case 0x0f:
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf, addr);
							int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

							data.exchange.Add(Exchange.ParseFrom(buf,addr,body_length));
							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;

				// Any field number outside 1 to 15 returns at once with whatever has been decoded
				// so far, and the remaining bytes up to offset + size are not read.
				default:
					{
						return data;
					}
				}
			}
			return data;
		}

		/// <summary>
		/// Joins labels and each item's ToString with no separators; for example, the second room
		/// prints as "room1" followed directly by that room's text. Only rooms, commodities, gift,
		/// chat address, bag and currency types are included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("SHallData:");

			for (int i = 0; i < this.rooms.Count; i++)
			{
				builder.Append("room" + i + this.rooms[i].ToString());
			}

			for (int i = 0; i < this.commoditys.Count; i++)
			{
				builder.Append("commodity" + i + this.commoditys[i].ToString());
			}

			if (this.has_gift)
			{
				builder.Append("gift=" + this.gift.ToString());
			}
            // This is appended without checking for presence; a null address concatenates as empty
            // text.
            builder.Append("chat server addr=" + this.chat_server_addr);

			if (this.has_my_bag)
			{
				builder.Append("my bag=" + this.myBag.ToString());
			}


			// The label is followed straight by the index and the item's text, as with rooms and
			// commodities.
			for (int i = 0; i < this.currency_type.Count; i++)
			{
				builder.Append("currency type" + i + this.currency_type[i].ToString());
			}

			return builder.ToString();
		}
	}


	/// <summary>
	/// 服务器向房间下发的数据
	/// </summary>
	public class SRoomData
	{
		/// <summary>
		/// 房间id
		/// </summary>
		public long roomid;
		/// <summary>
		/// 游戏服务器地址
		/// </summary>
		public string game_server_addr;

        public SRoomData() { }

		/// <summary>
		/// Walks the buffer the same way as SHallData.ParseFrom, but with two fields: field 1, a
		/// varint read as a long into roomid, and field 2, a length-delimited string. Any other
		/// field number ends the parse early. A field that never appears keeps its default, so
		/// roomid stays 0 and game_server_addr stays null.
		/// </summary>
		public static SRoomData ParseFrom(byte[] buf, int offset, int size)
		{
			SRoomData data = new SRoomData();
			int addr = offset;
			while (addr < offset + size)
			{
				int header_length = ProtoBasic.GetHeaderLength(buf,addr);
				int field_num = ProtoBasic.GetFieldNum(buf, addr);
				WireType wire_type = ProtoBasic.GetWireType(buf, addr);

				//move the address to the body
				addr += header_length;

				switch (field_num)
				{
				case 0x01://room_id
					{
						if (wire_type == WireType.Varint)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
							// The value is read with GetLong to fill the long roomid, and the
							// cursor still advances by the varint's byte length from
							// GetVarintDataLeng.
							long roomid = ProtoBasic.GetLong(buf,addr);
							addr += varintData_length;

							data.roomid = roomid;
						}
						else
						{
                            Debug.LogError("error");
						}
					} break;

				case 0x02://game_server_addr
					{
						if (wire_type == WireType.Length_delimited)
						{
							int varintData_length = ProtoBasic.GetVarintDataLeng(buf,addr);
                            int body_length = ProtoBasic.GetInt(buf, addr);
							addr += varintData_length;

                            // The body is read as text of body_length bytes, and the cursor then
                            // skips exactly that many bytes.
                            data.game_server_addr = ProtoBasic.GetString(buf, addr, body_length);

							//move to next body
							addr += body_length;
						}
						else
						{
							Debug.LogError("error");
						}
					} break;
				default:
					{
						return data;
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Builds one line of debug text; a game_server_addr that was never set appends as empty
		/// text.
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder("SRoomData:");
			builder.Append("room id = " + this.roomid);
			builder.Append("game server addr=" + this.game_server_addr);

			return builder.ToString();
		}
	}
}
