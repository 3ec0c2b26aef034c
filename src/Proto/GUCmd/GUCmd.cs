/*
 * Defines message types that are decoded from, or encoded into, tagged binary fields using the
 * ProtoBasic helpers. Every ParseFrom walks the slice from offset to offset+size: it reads a field
 * header at the current position and steps past it, switches on the field number, reads a varint
 * or a length-prefixed payload, and moves offset past what it consumed. Nested payloads go to the
 * nested type's own ParseFrom with the same buffer and a sub-range, and strings and raw bytes are
 * read straight from that range. An unknown field number ends parsing and returns whatever was
 * filled so far, and so does a length prefix that is negative or runs past the end. The outgoing
 * types SHBReq, ULogin and ULadderInfo build their bytes by adding one EncoderBody result per
 * field into a ProtoBuffer.
 */
using System.Collections.Generic;
using Proto.Basic;

using UnityEngine;

namespace Proto.GUCmd
{
	/// <summary>
	/// Holds the commodities decoded from repeated field 1; the list is created with the object, so
	/// it is empty rather than null when no entries arrive.
	/// </summary>
	public class SCommodityList
	{
		public List<Proto.Model.CCommodity> commoditys=new List<Proto.Model.CCommodity>();
	
		public SCommodityList()
		{
		}
	
		/// <summary>
		/// Each field-1 occurrence is one length-prefixed CCommodity, and entries are appended in
		/// the order they appear, so the list keeps wire order.
		/// </summary>
		public static SCommodityList ParseFrom( byte[] buf, int offset, int size )
		{
			SCommodityList msg = new SCommodityList();
	
			// end is the exclusive bound of this message's bytes; every length check below
			// measures against it, not against buf.Length.
			int end = offset + size;
			while (offset < end)
			{
				// The three header reads all receive offset by value and look at the same
				// position, so their order does not matter; only the += below moves past the
				// header.
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;
	
				switch(fieldnum)
				{
				case 1:
				{
					if (wire_type == WireType.Length_delimited)
					{
						// The length prefix is a varint: GetVarintDataLeng gives its byte count
						// and GetInt its value, and after the += offset points at the first
						// payload byte.
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						// Rejects a negative length or one longer than the bytes left. Example:
						// offset 10 and size 20 give end 30; if the prefix ends at 12 and reads
						// 25, then 25 > 18 and the partial message is returned without this entry,
						// while a length of exactly 18 is accepted and consumes the rest.
						if (value < 0 || value > end - offset) return msg;
						// The nested parser receives only this entry's range, so its own end stops
						// where the next field begins.
						msg.commoditys.Add(Proto.Model.CCommodity.ParseFrom(buf,offset,value));
						offset += value;
					}
					else
					{
						// On a wire-type mismatch only an error is logged; offset stays just after
						// the header and the loop carries on from there.
						Debug.LogError("error");
					}
				}
					break;
				// Any field number other than 1 returns at once with what has been collected;
				// later bytes are not read.
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
	}
	
	/// <summary>
	/// Decodes a result code from varint field 1 and a bag from length-prefixed field 2; bag stays
	/// null and result stays 0 when their fields are absent.
	/// </summary>
	public class SMyBagResult
	{
		public int result;
		public Proto.Model.CBag bag;
	
		public SMyBagResult()
		{
		}
	
		public static SMyBagResult ParseFrom( byte[] buf, int offset, int size )
		{
			SMyBagResult msg = new SMyBagResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;
	
				switch(fieldnum)
				{
				case 1:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						// A later occurrence of field 1 overwrites an earlier one, as with every
						// scalar field in this file.
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 2:
				{
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						if (value < 0 || value > end - offset) return msg;
						// Only the bytes counted by the prefix go to CBag.ParseFrom; offset then
						// skips exactly that many, whatever the nested parser consumed.
						msg.bag=Proto.Model.CBag.ParseFrom(buf,offset,value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
	}
	
	/// <summary>
	/// Decodes six fields; the two optional ones, the currency (5) and the second money amount (6),
	/// each have a has_ flag so an absent field can be told apart from a zero or null value.
	/// </summary>
	public class SBuyResult
	{
		public int result;
		public string cname;
		public long current_money;
		public int current_count;
		public bool has_current_currency = false;
		public Proto.Model.Currency current_currency;
		/// <summary>
		/// Settable only inside this class, so only ParseFrom turns it on, and only when field 6
		/// arrives as a varint.
		/// </summary>
		public bool has_current_second_money{ get; private set; }
		public long current_second_money { get; private set; }
	
		public SBuyResult()
		{
		}
	
		/// <summary>
		/// Fields 3 and 6 are read with GetLong because they fill long members; the other scalar
		/// fields use GetInt.
		/// </summary>
		public static SBuyResult ParseFrom( byte[] buf, int offset, int size )
		{
			SBuyResult msg = new SBuyResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;
	
				switch(fieldnum)
				{
				case 1:
				{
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
				}
					break;
				case 2:
				{
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						if (value < 0 || value > end - offset) return msg;
						// GetString reads exactly value bytes starting at offset; the bounds check
						// above also lets a zero length through.
						msg.cname=ProtoBasic.GetString(buf,offset,value);
						offset+=value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 3:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
	
						msg.current_money = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 4:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						msg.current_count = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 5:
				{
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						if (value < 0 || value > end - offset) return msg;
						// The flag is set once the length has passed the bounds check and before
						// the nested parse runs.
						msg.has_current_currency=true;
						msg.current_currency=Proto.Model.Currency.ParseFrom(buf,offset,value);
						offset += value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 6:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
						msg.has_current_second_money=true;
						msg.current_second_money = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		/// <summary>
		/// Builds one line with the labels appended back to back and no separators, e.g. result 0,
		/// cname "a", money 100 and count 2 give "SBuyResult:result=0cname=acurrent
		/// money=100current count=2"; the optional parts follow only when their flags are set.
		/// </summary>
		public override string ToString ()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder ("SBuyResult:");
			sb.Append ("result=" + result);
			sb.Append ("cname=" + cname);
			sb.Append ("current money=" + current_money);
			sb.Append ("current count=" + current_count);
			// Checking the flag keeps a message without field 5 from calling ToString on a
			// current_currency that was never assigned.
			if (has_current_currency) {
				sb.Append ("current currency=" + current_currency.ToString());
			}
			if (has_current_second_money) {
				sb.Append("current second currency=" + current_second_money.ToString());
			}
			return sb.ToString();
		}
		
		/// <summary>
		/// Copies every decoded field, both flags included, into a Proto.FenmeTo.SBuyResult;
		/// current_currency is passed over as it is rather than parsed again.
		/// </summary>
		public Proto.FenmeTo.SBuyResult ToFenmeTo ()
		{
			return new Proto.FenmeTo.SBuyResult () {
				cname = cname,
				current_count = current_count,
				current_currency = current_currency,
				current_money = current_money,
				has_current_currency = has_current_currency,
				has_current_second_money = has_current_second_money,
				current_second_money = current_second_money,
				result = result
			};
		}
	}

	/// <summary>
	/// Decodes a varint result (1), a length-prefixed cname (2), and varints use_or_not (3) and
	/// left_count (4); any field that never arrives keeps its default of 0 or null.
	/// </summary>
	public class SUseCommodityResult
	{
			public int result;
			public string cname;
			public int use_or_not;
			public int left_count;
			public SUseCommodityResult()
			{
			}

			public static SUseCommodityResult ParseFrom( byte[] buf, int offset, int size )
			{
					SUseCommodityResult msg = new SUseCommodityResult();

					int end = offset + size;
					while (offset < end)
					{
							int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
							int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
							WireType wire_type = ProtoBasic.GetWireType(buf, offset);
							offset += field_leng;

							switch(fieldnum)
							{
							case 1:
							{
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
							}
									break;
							case 2:
							{
									if (wire_type == WireType.Length_delimited)
									{
											int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
											int value = ProtoBasic.GetInt(buf, offset);
											offset += varint_leng;

											// A cname length beyond end - offset ends parsing
											// here, so result may already be set while cname stays
											// null.
											if (value < 0 || value > end - offset) return msg;
											msg.cname = ProtoBasic.GetString(buf,offset,value);
											offset += value;
									}
									else
									{
											Debug.LogError("error");
									}
							}
									break;
							case 3:
								{
									if (wire_type == WireType.Varint)
									{
										int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
										int value = ProtoBasic.GetInt(buf, offset);
										offset += varint_leng;
										msg.use_or_not = value;
									}
									else
									{
										Debug.LogError("error");
									}
								}
								break;
							case 4:
								{
									if (wire_type == WireType.Varint)
									{
										int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
										int value = ProtoBasic.GetInt(buf, offset);
										offset += varint_leng;
										msg.left_count = value;
									}
									else
									{
										Debug.LogError("error");
									}
								}
								break;
							default:
									return  msg;
							}
					}

					return msg;
			}

			/// <summary>
			/// Field-for-field copy into Proto.FenmeTo.SUseCommodityResult; no presence flags are
			/// carried because this type has none.
			/// </summary>
			public Proto.FenmeTo.SUseCommodityResult ToFenmeTo ()
			{
				return new Proto.FenmeTo.SUseCommodityResult () {
					result = result,
					cname = cname,
					use_or_not = use_or_not,
					left_count = left_count
				};
			}
	}
	
	/// <summary>
	/// Two string fields (1 and 2) followed by two varint fields (3 and 4), decoded only; this type
	/// has no encoder.
	/// </summary>
	public class BUseCommodity
	{
		public string username;
		public string cname;
		public int use_or_not;
		public int count;
		public BUseCommodity()
		{
		}
	
		public static BUseCommodity ParseFrom( byte[] buf, int offset, int size )
		{
			BUseCommodity msg = new BUseCommodity();
	
			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;
	
				switch(fieldnum)
				{
				case 1:
				{
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						if (value < 0 || value > end - offset) return msg;
						// username and cname are read in the same way and differ only in field
						// number.
						msg.username=ProtoBasic.GetString(buf,offset,value);
						offset+=value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 2:
				{
					if (wire_type == WireType.Length_delimited)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						if (value < 0 || value > end - offset) return msg;
						msg.cname=ProtoBasic.GetString(buf,offset,value);
						offset+=value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 3:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						int value = ProtoBasic.GetInt(buf, offset);
						offset += varint_leng;
	
						msg.use_or_not = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				case 4:
				{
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
				}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
	}
	
	/// <summary>
	/// Carries one long timestamp and can both encode it and decode the same layout, with field 1
	/// as a varint.
	/// </summary>
	public class SHBReq
	{
		public long timestamp;
	
		public SHBReq()
		{
		}

		public SHBReq(long time)
		{
				timestamp=time;
		}

		/// <summary>
		/// Writes field 1 only: EncoderBody is given the long timestamp under field number 1, and
		/// ProtoBuffer returns the collected bytes.
		/// </summary>
		public byte[] GetData()
		{
				ProtoBuffer protoBuffer=new ProtoBuffer();
	
				protoBuffer.AddBytes(ProtoBasic.EncoderBody(1,timestamp));
	
				return protoBuffer.GetData();
	
		}
	
		public static SHBReq ParseFrom( byte[] buf, int offset, int size )
		{
			SHBReq msg = new SHBReq();
	
			int end = offset + size;
			while (offset < end)
			{
				int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
				int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
				WireType wire_type = ProtoBasic.GetWireType(buf, offset);
				offset += field_leng;
	
				switch(fieldnum)
				{
				case 1:
				{
					if (wire_type == WireType.Varint)
					{
						int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
						// GetLong keeps the full 64-bit value, the same long type that GetData
						// writes.
						long value = ProtoBasic.GetLong(buf, offset);
						offset += varint_leng;
	
						msg.timestamp = value;
					}
					else
					{
						Debug.LogError("error");
					}
				}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
	}
	
	/// <summary>
	/// Decodes a team number (field 1) and a name (field 2). The wire type is read but never
	/// checked, so each field is decoded by its number alone.
	/// </summary>
	public class BTeamName
	{
			public int team;
			public string name;

			public BTeamName()
			{
			}

			public BTeamName(int team, string name)
			{
					this.team=team;
					this.name =name;
			}
			public static BTeamName ParseFrom( byte[] buf, int offset, int size )
			{
					BTeamName msg=new BTeamName();

					int end=offset+size;

					while (offset<end)
					{
							int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
							int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
							WireType wire_type=ProtoBasic.GetWireType(buf, offset);
							offset+=field_leng;

							switch(fieldnum)
							{
									case 1:
											// The varint's byte count is the length of the array
											// GetBytesArray returns for the decoded value, not a
											// count read from the buffer, so offset moves by
											// however many bytes that call gives for this number.
											int value_t = ProtoBasic.GetInt(buf,offset);
											int varint_leng_t=ProtoBasic.GetBytesArray(value_t).Length;
											msg.team =value_t;
											offset += varint_leng_t;
										break;
									case 2:
											int value_n= ProtoBasic.GetInt(buf,offset);
											int varint_leng_n=ProtoBasic.GetBytesArray(value_n).Length;
											// The name's length prefix is consumed before the
											// bounds check, so the check compares against the
											// bytes left after the prefix.
											offset+=varint_leng_n;
											if (value_n < 0 || value_n > end - offset) return msg;
											msg.name=ProtoBasic.GetString(buf,offset,value_n);
											offset+=value_n;
										break;
									default:
										return msg;
							}
					}

					return msg;
			}
	}
	
	/// <summary>
	/// One round's entry: a round number and two PokerNumType values, all three sent as varint
	/// integers in fields 1 to 3. This parser does not read the wire type at all.
	/// </summary>
	public class RoundScore
	{
			public int round;
			public Proto.Model.PokerNumType team1_host;
			public Proto.Model.PokerNumType team2_host;
			
			public RoundScore()
			{
			}

			public RoundScore(int round, Proto.Model.PokerNumType team1_host, Proto.Model.PokerNumType team2_host)
			{
					this.round = round;
					this.team1_host = team1_host;
					this.team2_host = team2_host;
			}

			public static RoundScore ParseFrom( byte[] buf, int offset, int size )
			{
					RoundScore msg=new RoundScore();

					int end=offset+size;

					while(offset<end)
					{
							int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
							int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
							offset+=field_leng;
							
							switch(fieldnum)
							{
									case 1:
											int value_r = ProtoBasic.GetInt(buf,offset);
											int varint_leng_r=ProtoBasic.GetBytesArray(value_r).Length;
											msg.round=value_r;
											offset+=varint_leng_r;
										break;
									case 2:
											int value_th = ProtoBasic.GetInt(buf,offset);
											int varint_leng_th=ProtoBasic.GetBytesArray(value_th).Length;
											offset+=varint_leng_th;
											// The enum cast accepts any integer, including one
											// that matches no named PokerNumType member.
											msg.team1_host =(Proto.Model.PokerNumType)value_th;
										break;
									case 3:
											int value_tg = ProtoBasic.GetInt(buf,offset);
											int varint_leng_tg=ProtoBasic.GetBytesArray(value_tg).Length;
											offset+=varint_leng_tg;
											msg.team2_host =(Proto.Model.PokerNumType)value_tg;
										break;
									default:
										return msg;
							}
					}
					return msg;
			}
	}
	
	/// <summary>
	/// Decodes type (1), repeated RoundScore entries (2) and two team totals (3 and 4); each
	/// field-2 occurrence is one length-prefixed RoundScore appended in wire order.
	/// </summary>
	public class BShowStats
	{
			public int type;
			public List<RoundScore> scores=new List<RoundScore>();
			public int team1_score;
			public int team2_score;
			

			public BShowStats()
			{
			}

			public static BShowStats ParseFrom( byte[] buf, int offset, int size )
			{
					BShowStats msg=new BShowStats();

					int end=offset+size;

					while(offset<end)
					{
							int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
							int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
							offset+=field_leng;
							
							switch(fieldnum)
							{
									case 1:
											int value_t = ProtoBasic.GetInt(buf,offset);
											int varint_leng_t=ProtoBasic.GetBytesArray(value_t).Length;
											offset+=varint_leng_t;
											msg.type =value_t;
										break;
									case 2:
											int value_r = ProtoBasic.GetInt(buf,offset);
											int varint_leng_r=ProtoBasic.GetBytesArray(value_r).Length;
											offset+=varint_leng_r;
											if (value_r < 0 || value_r > end - offset) return msg;
											// RoundScore.ParseFrom receives only this entry's
											// sub-range, so its end matches the prefix, and offset
											// then skips the whole entry.
											msg.scores.Add(RoundScore.ParseFrom(buf,offset,value_r));
											offset+=value_r;
										break;
									case 3:
											int value_s1 = ProtoBasic.GetInt(buf,offset);
											int varint_leng_s1=ProtoBasic.GetBytesArray(value_s1).Length;
											offset+=varint_leng_s1;
											msg.team1_score =value_s1;
										break;
									case 4:
											int value_s2 = ProtoBasic.GetInt(buf,offset);
											int varint_leng_s2=ProtoBasic.GetBytesArray(value_s2).Length;
											offset+=varint_leng_s2;
											msg.team2_score =value_s2;
										break;
									default:
											return msg;
							}
					}
					return msg;
			}
		
	}
	
	/// <summary>
	/// This class, BPauseGame and BRecoverData below, and UShowRoom further down have no fields and
	/// no parser or encoder, so an instance carries nothing but its type.
	/// </summary>
	public class BResumeGame
	{
		public BResumeGame()
		{
		}

	}
	
	public class BPauseGame
	{
		public BPauseGame()
		{
		}

	}
	
	public class BRecoverData
	{
		public BRecoverData()
		{
		}

	}
	
	/// <summary>
	/// Decodes an optional CTable from length-prefixed field 1; has_table is set only after
	/// CTable.ParseFrom returns, and a failed bounds check leaves both members at their defaults.
	/// </summary>
	public class BEndGame
	{
		public bool has_table;
		public Proto.Model.CTable table;
	
		public BEndGame()
		{
		}
	
		public static BEndGame ParseFrom( byte[] buf, int offset, int size )
		{
			BEndGame msg = new BEndGame();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Length_delimited)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng=ProtoBasic.GetBytesArray(value).Length;
						offset+=varint_leng;
						if (value < 0 || value > end - offset) return msg;
						msg.table=Proto.Model.CTable.ParseFrom(buf,offset,value);
						msg.has_table=true;
						offset+=value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	}
	
	/// <summary>
	/// Decodes one varint seat from field 1; with no presence flag, an absent seat reads as 0, the
	/// same as a seat of 0 that was sent.
	/// </summary>
	public class BSwitchCamera
	{
		public int seat;
	
		public BSwitchCamera()
		{
		}
	
		public static BSwitchCamera ParseFrom( byte[] buf, int offset, int size )
		{
			BSwitchCamera msg = new BSwitchCamera();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng=ProtoBasic.GetBytesArray(value).Length;
						offset+=varint_leng;
	
						msg.seat = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
	}
	
	/// <summary>
	/// Decodes result (1), a seat (2) whose presence has_seat records, and raw card bytes (3); the
	/// constructor creates pokers, so the list is never null after construction.
	/// </summary>
	public class SPokerPeeperResult
	{
		public int result;
		public bool has_seat;
		public int seat;
		public List<byte> pokers;
	
		public SPokerPeeperResult()
		{
				this.pokers=new List<byte>();
		}
	
		public static SPokerPeeperResult ParseFrom( byte[] buf, int offset, int size )
		{
			SPokerPeeperResult msg = new SPokerPeeperResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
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
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
						offset += varint_leng;
						msg.has_seat=true;
						msg.seat = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				case 3:
					// Field 3 is a length-prefixed run of raw bytes, each copied into pokers one
					// at a time. Example: a prefix of 3 followed by three bytes adds three entries
					// and moves offset by 3 plus the prefix's length; a second field-3 occurrence
					// appends after the first.
					if (wire_type == WireType.Length_delimited)
					{
							int len=ProtoBasic.GetInt(buf,offset);
							int varint_leng=ProtoBasic.GetBytesArray(len).Length;
							offset+=varint_leng;
							if (len < 0 || len > end - offset) return msg;
							for(int i=0;i<len;i++)
							{
									msg.pokers.Add(buf[offset+i]);
							}
							offset+=len;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		/// <summary>
		/// The seat prints as "null" when field 2 never arrived, e.g. result 0 and no seat give
		/// "res=0,seat=null,...".
		/// </summary>
		public override string ToString ()
		{
			return string.Format ("res={0},seat={1},pokers={2}",result,has_seat?seat+"":"null",pokers);
		}
	}
	
	/// <summary>
	/// Decodes two varints, result (1) and seat (2), with no presence flag, so an absent seat reads
	/// as 0.
	/// </summary>
	public class SClosePokerPeeperResult
	{
		public int result;
		public int seat;
		public SClosePokerPeeperResult()
		{
		}
	
		public static SClosePokerPeeperResult ParseFrom( byte[] buf, int offset, int size )
		{
			SClosePokerPeeperResult msg = new SClosePokerPeeperResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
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
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
						offset += varint_leng;
						msg.seat = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
		public override string ToString ()
		{
			return string.Format ("res={0},seat={1}",result,seat);
		}
	}
	
	/// <summary>
	/// Decodes result (1) and repeated varint field 2; every field-2 occurrence appends one int, so
	/// left_count follows wire order.
	/// </summary>
	public class SPokerRecorderResult
	{
		public int result;
		public List<int> left_count;
	
		public SPokerRecorderResult()
		{
				this.left_count=new List<int>();
		}
	
		public static SPokerRecorderResult ParseFrom( byte[] buf, int offset, int size )
		{
			SPokerRecorderResult msg = new SPokerRecorderResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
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
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
						offset += varint_leng;
						msg.left_count.Add(value);
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		
		/// <summary>
		/// Example: result 0 and left_count [3, 5] give
		/// "SPokerRecorderResult(res=0,leftcounts={3,5,})"; every count is followed by a comma, the
		/// last one too, and an empty list gives "leftcounts={})".
		/// </summary>
		public override string ToString ()
		{
			System.Text.StringBuilder sbBuilder=new System.Text.StringBuilder("SPokerRecorderResult");
			sbBuilder.AppendFormat("(res={0}",result);
			sbBuilder.Append (",leftcounts={");
			for(int i=0;i<left_count.Count;i++)
			{
					sbBuilder.Append (left_count[i]).Append(',');
			}
			sbBuilder.Append ("})");
			return sbBuilder.ToString();
		}
	}
	
	/// <summary>
	/// Decodes only a varint result from field 1; any other field number ends parsing.
	/// </summary>
	public class SClosePokerRecorderResult
	{
			public int result;
		public SClosePokerRecorderResult()
		{
		}
	
		public static SClosePokerRecorderResult ParseFrom( byte[] buf, int offset, int size )
		{
			SClosePokerRecorderResult msg = new SClosePokerRecorderResult();
	
			int end = offset + size;
			while (offset < end)
			{
				int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
				int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
				WireType wire_type=ProtoBasic.GetWireType(buf, offset);
				offset+=field_leng;
	
				switch(fieldnum)
				{
				case 1:
					if (wire_type == WireType.Varint)
					{
						int value = ProtoBasic.GetInt(buf,offset);
						int varint_leng = ProtoBasic.GetBytesArray(value).Length;
						offset += varint_leng;
	
						msg.result = value;
					}
					else
					{
						Debug.LogError("error");
					}
					break;
				default:
					return  msg;
				}
			}
	
			return msg;
		}
	
		public override string ToString ()
		{
			return string.Format ("res={0}",result);
		}
	}

	/// <summary>
	/// Decodes result (1) and a CGift (2); has_gift is set once the length has passed the bounds
	/// check and before the nested parse, and stays false when field 2 is absent.
	/// </summary>
	public class SGift
	{
			public int result;
			public bool has_gift;
			public Proto.Model.CGift gift;
			
			public SGift()
			{
			}

			/// <summary>
			/// This parser takes varint lengths from GetVarintDataLeng on the buffer, not from
			/// GetBytesArray of the decoded value as the parsers just above it do.
			/// </summary>
			public static SGift ParseFrom( byte[] buf, int offset, int size )
			{
					SGift msg = new SGift();
					
					int end = offset + size;
					while (offset < end)
					{
							int fieldnum = ProtoBasic.GetFieldNum(buf,offset);
							int field_leng=ProtoBasic.GetHeaderLength(buf, offset);
							WireType wire_type=ProtoBasic.GetWireType(buf, offset);
							offset+=field_leng;
							
							switch(fieldnum)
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
										msg.has_gift = true;
										msg.gift = Proto.Model.CGift.ParseFrom(buf, offset, value);
										offset += value;
									}
									else
									{
											Debug.LogError("error");
									}
									break;
							default:
									return  msg;
							}
					}
					
					return msg;
			}
	}

	/// <summary>
	/// Decodes a reason string (1), money (2) and an exp value (3) whose presence has_exp records;
	/// money has no flag, so an absent field reads as 0.
	/// </summary>
	public class SPunish
	{
			public string reason;
			public int money;
			public bool has_exp;
			public int exp;
			
			public SPunish()
			{
			}

			public static SPunish ParseFrom( byte[] buf, int offset, int size )
			{
					SPunish msg = new SPunish();
					
					int end = offset + size;
					while (offset < end)
					{
							int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
							int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
							WireType wire_type = ProtoBasic.GetWireType(buf, offset);
							offset += field_leng;
							
							switch(fieldnum)
							{
							case 1:
									{
											if (wire_type == WireType.Length_delimited)
											{
													int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
													int value = ProtoBasic.GetInt(buf, offset);
													offset += varint_leng;
													
													if (value < 0 || value > end - offset) return msg;
													msg.reason = ProtoBasic.GetString(buf,offset,value);
													offset += value;
											}
											else
											{
													Debug.LogError("error");
											}
									}
									break;
							case 2:
									{
											if (wire_type == WireType.Varint)
											{
													int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
													int value = ProtoBasic.GetInt(buf, offset);
													offset += varint_leng;
													
													msg.money = value;
											}
											else
											{
													Debug.LogError("error");
											}
									}
									break;
							case 3:
									{
											if (wire_type == WireType.Varint)
											{
													int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
													int value = ProtoBasic.GetInt(buf, offset);
													offset += varint_leng;
													msg.has_exp = true;
													msg.exp = value;
											}
											else
											{
													Debug.LogError("error");
											}
									}
									break;
							default:
									return  msg;
							}
					}
					
					return msg;
			}
	}
	
	/// <summary>
	/// Decodes a varint type (1) and a length-prefixed toast text (2); a text length past the end
	/// returns with only type filled.
	/// </summary>
	public class SToast
	{
			public int type;
			public string toast;
			
			public SToast()
			{
			}
			
			public static SToast ParseFrom( byte[] buf, int offset, int size )
			{
					SToast msg = new SToast();
					
					int end = offset + size;
					while (offset < end)
					{
							int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
							int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
							WireType wire_type = ProtoBasic.GetWireType(buf, offset);
							offset += field_leng;
							
							switch(fieldnum)
							{
							case 1:
									{
											if (wire_type == WireType.Varint)
											{
													int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
													int value = ProtoBasic.GetInt(buf, offset);
													offset += varint_leng;
													msg.type = value;
											}
											else
											{
													Debug.LogError("error");
											}
									}
									break;
							case 2:
									{
											if (wire_type == WireType.Length_delimited)
											{
													int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
													int value = ProtoBasic.GetInt(buf, offset);
													offset += varint_leng;
													
													if (value < 0 || value > end - offset) return msg;
													msg.toast = ProtoBasic.GetString(buf, offset, value);
													offset += value;
											}
											else
											{
													Debug.LogError("error");
											}
									}
									break;
							default:
									return msg;
							}
					}
					
					return msg;
			}
	}
	
	/// <summary>
	/// Outgoing message with username as field 1 and token as field 2. It has no parameterless
	/// constructor, so both values are supplied when it is created, and it has no parser.
	/// </summary>
	public class ULogin
	{
		public string username;
		public string token;
	
		public ULogin(string username,string token)
		{
			this.username=username;
			this.token=token;
		}

		/// <summary>
		/// Fields are added in field-number order, each EncoderBody call yielding one field's
		/// bytes, which ProtoBuffer collects and GetData returns.
		/// </summary>
		public byte[] GetData()
		{
			ProtoBuffer protoBuffer=new ProtoBuffer();
		
			protoBuffer.AddBytes(ProtoBasic.EncoderBody(1,this.username));
			protoBuffer.AddBytes(ProtoBasic.EncoderBody(2,this.token));
			
			return protoBuffer.GetData();
		}		
	}
	
	public class UShowRoom
	{
		public UShowRoom()
		{
		}

	}

	/// <summary>
	/// Outgoing message that encodes one int scoreCount as field 1; it has no parser.
	/// </summary>
	public class ULadderInfo
	{
			public int scoreCount;
			public ULadderInfo(int scorecount)
			{
					this.scoreCount=scorecount;
			}
			
			public byte[] GetData()
			{
					ProtoBuffer protoBuffer=new ProtoBuffer();
					
					protoBuffer.AddBytes(ProtoBasic.EncoderBody(1,this.scoreCount));
					
					return protoBuffer.GetData();
			}	
	}
}
