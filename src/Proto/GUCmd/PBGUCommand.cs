/*
 * Decodes game messages from a byte buffer into objects with public fields, using a protobuf-style
 * wire format of field headers, varints and length-prefixed values. Each class has a static
 * ParseFrom that walks the slice buf[offset .. offset+size) with one cursor, len_field_read. At
 * each field it asks ProtoBasic for the header's length, field number and wire type. It then reads
 * a varint, a length-prefixed string, a run of raw bytes, or a nested CTable or CUser, which is
 * parsed from the same buffer before the outer cursor skips its bytes. Some fields carry a has_
 * flag that is set only when that field is read, and the ToString overrides check those flags when
 * building a debug line.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Proto.Basic;
using Proto.Model;
namespace Proto.GUCmd
{
	//*************Message BPlayerChooseSeat  ************//// 
	public class BPlayerChooseSeat
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BPlayerChooseSeat)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BPlayerChooseSeat)
		public string username;
		/// <summary>
		/// Field 2, read as a varint. It has no has_ flag, so 0 can mean either "sent as 0" or "not
		/// sent".
		/// </summary>
		public int seat;
		
		/// <summary>
		/// Leaves username null and seat 0. Only ParseFrom fills the fields, and only for fields
		/// present in the buffer.
		/// </summary>
		public BPlayerChooseSeat()
		{
		}
		
		
		/// <summary>
		/// The fields may arrive in any order, and a field that appears twice overwrites the
		/// earlier value. With size 0 the loop never runs and the defaults are returned.
		/// </summary>
		public static BPlayerChooseSeat ParseFrom(byte[] buf,int offset,int size)
		{
			BPlayerChooseSeat msg = new BPlayerChooseSeat();
			// The cursor is an absolute index into buf, not a position relative to the slice. It
			// starts at offset so that a message embedded in a larger buffer can be parsed in
			// place.
			int len_field_read = offset;
			int hLen, fieldNumber;
			// The bound is absolute too. For example, with offset 4 and size 9, reading stops once
			// the cursor reaches 13.
			while (len_field_read < offset+size)
			{
				// The header is inspected three times at the same position (for its length, field
				// number and wire type) before the cursor steps over it. All value reads below
				// begin just after the header.
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				// The field number picks the member, and the wire type check confirms the value is
				// encoded the way that member expects before reading it.
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Length_delimited)
						{
                            // A string value starts with a varint length prefix. The prefix's own
                            // byte count is taken first, so the cursor can step past the prefix
                            // after its value has been read from the same position.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							int str_len = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// Example: cursor 11, a one-byte prefix holding 5. Then str_len is 5,
							// the cursor moves to 12, the text is bytes 12 to 16, and the cursor
							// ends at 17.
							msg.username = ProtoBasic.GetString(buf, len_field_read, str_len);
							len_field_read += str_len;
						}
						else
						{
							// On a mismatched wire type, only an error is logged and username is
							// not assigned.
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            // A varint is read twice at the same position: once for how many bytes
                            // it takes, and once for its value. The cursor then moves by the byte
                            // count.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					// An unknown field number ends the parse at once. Whatever has been read so
					// far is returned, and no later field is decoded, even a known one.
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// The pieces are joined with no separator. For example, username "abc" and seat 3 give
		/// "BPlayerChooseSeat:user name= abcseat=3". A null username adds nothing after "user name=
		/// ".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BPlayerChooseSeat:");
			sb.Append("user name= "+username);
			sb.Append("seat="+seat);
			return sb.ToString();
		}
	}

	//*************Message BUserReady  ************//// 
	public class BUserReady
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BUserReady)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BUserReady)
		public int seat;
		/// <summary>
		/// Field 2, a plain varint with no has_ flag.
		/// </summary>
		public int ready_or_not;
		
		public BUserReady()
		{
		}
		
		
		/// <summary>
		/// Both fields are varints, so every step moves the cursor by a header length plus one
		/// varint length.
		/// </summary>
		public static BUserReady ParseFrom(byte[] buf,int offset,int size)
		{
			BUserReady msg = new BUserReady();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            // intLen is how many bytes the varint occupies, not its value. A seat
                            // of 2 still advances the cursor by that byte count.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.ready_or_not = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					// Stops at the first field number other than 1 or 2, so any field after it
					// stays at its default.
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// Unlike the other messages, each part here starts with a comma. For example, seat 2 and
		/// ready_or_not 1 give "BUserReady,seat=2,ready_or_not=1".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BUserReady");
			sb.Append(",seat="+seat);
			sb.Append(",ready_or_not="+ready_or_not);
			return sb.ToString();
		}
	}

	//*************Message SBackToTableResult  ************//// 
	public class SBackToTableResult
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.SBackToTableResult)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.SBackToTableResult)
		public int result;
		/// <summary>
		/// Becomes true only after field 2 has been parsed into table. Check it before using table,
		/// which is otherwise left null.
		/// </summary>
		public bool has_table = false;
		public CTable table;
		
		/// <summary>
		/// result starts at 0, table null and has_table false until ParseFrom reads the matching
		/// fields.
		/// </summary>
		public SBackToTableResult()
		{
		}
		
		
		/// <summary>
		/// Field 1 is a varint result and field 2 a length-prefixed nested CTable. There is no
		/// ToString override here, so printing shows the default type name.
		/// </summary>
		public static SBackToTableResult ParseFrom(byte[] buf,int offset,int size)
		{
			SBackToTableResult msg = new SBackToTableResult();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.result = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Length_delimited)
						{
                            // The varint prefix holds the nested message's byte count. It is read
                            // at the same position as its length before the cursor moves past it.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int submsg_length = ProtoBasic.GetInt(buf,len_field_read);
                            len_field_read += intLen;
				            // The nested parser gets the same buffer, with the current cursor as
				            // its offset and the prefix as its size, so it decodes inside this
				            // slice. For example, a one-byte prefix of 20 at cursor 3 means CTable
				            // reads bytes 4 to 23.
				            msg.table = CTable.ParseFrom(buf,len_field_read,submsg_length);
				            msg.has_table = true;
				            // The outer cursor skips the full declared sub-length however far
				            // CTable actually read. In the example above, it moves to 24.
				            len_field_read += submsg_length;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
	}

	//*************Message SStartRound  ************//// 
	public class SStartRound
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.SStartRound)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.SStartRound)
		public PokerNumType team1_host;
		/// <summary>
		/// Field 2 is cast from the varint to PokerNumType. An enum cast accepts any int, including
		/// values with no named member.
		/// </summary>
		public PokerNumType team2_host;
		/// <summary>
		/// Field 3, a plain int with no has_ flag.
		/// </summary>
		public int host_team;
		/// <summary>
		/// Created up front, so it is empty rather than null when field 4 is missing. Entries keep
		/// their wire order.
		/// </summary>
		public List<byte> pokers = new List<byte>();
		/// <summary>
		/// True once field 4 has been read, even if it carried zero bytes.
		/// </summary>
		public bool has_pokers = false;
		/// <summary>
		/// Fields 5 to 8 fill user1 to user4 in turn. None has a has_ flag, so any user not sent
		/// stays null.
		/// </summary>
		public CUser user1;
		public CUser user2;
		public CUser user3;
		public CUser user4;
		/// <summary>
		/// Separates "round_count not sent" from "sent as 0", which the plain int cannot show.
		/// </summary>
		public bool has_round_count = false;
		public int round_count;
		
		public SStartRound()
		{
		}
		
		
		/// <summary>
		/// Reads nine fields: three varint enum or int values, a length-prefixed byte run, four
		/// nested CUser messages and a varint round count.
		/// </summary>
		public static SStartRound ParseFrom(byte[] buf,int offset,int size)
		{
			SStartRound msg = new SStartRound();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.team1_host = (PokerNumType)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.team2_host = (PokerNumType)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 3:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.host_team = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 4:
						if (wireType == WireType.Length_delimited)
						{
                            // Field 4 is a length prefix followed by that many raw bytes, each
                            // byte one entry. For example, a prefix of 3 followed by 5, 17, 34
                            // adds three entries and moves the cursor 1 + 3 bytes from the prefix
                            // start.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int arr_len = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							for(int i_pokers=0;i_pokers<arr_len;i_pokers++)
							{
								// The bytes are read straight from buf at cursor + i. A second
								// field 4 appends to the same list instead of replacing it.
								msg.pokers.Add(buf[len_field_read+i_pokers]);
								
							}
							msg.has_pokers = true;
							// The cursor moves only after the loop, because the loop indexes from
							// the unchanged start of the run.
							len_field_read += arr_len;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 5:
						if (wireType == WireType.Length_delimited)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int submsg_length = ProtoBasic.GetInt(buf,len_field_read);
                            len_field_read += intLen;
				            // Like table in SBackToTableResult, each user is parsed in place and
				            // the outer cursor then skips the declared sub-length.
				            msg.user1 = CUser.ParseFrom(buf,len_field_read,submsg_length);
				            len_field_read += submsg_length;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 6:
						if (wireType == WireType.Length_delimited)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int submsg_length = ProtoBasic.GetInt(buf,len_field_read);
                            len_field_read += intLen;
				            msg.user2 = CUser.ParseFrom(buf,len_field_read,submsg_length);
				            len_field_read += submsg_length;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 7:
						if (wireType == WireType.Length_delimited)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int submsg_length = ProtoBasic.GetInt(buf,len_field_read);
                            len_field_read += intLen;
				            msg.user3 = CUser.ParseFrom(buf,len_field_read,submsg_length);
				            len_field_read += submsg_length;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 8:
						if (wireType == WireType.Length_delimited)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
                            int submsg_length = ProtoBasic.GetInt(buf,len_field_read);
                            len_field_read += intLen;
				            msg.user4 = CUser.ParseFrom(buf,len_field_read,submsg_length);
				            len_field_read += submsg_length;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 9:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.round_count = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// The flag is set after the value is stored, so it goes true only on a
							// successful varint read.
							msg.has_round_count = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						// An unknown field number returns early, so fields after it, such as a
						// later round_count, are not decoded.
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// Parts are joined with no separators. Pokers print only when has_pokers is set, each
		/// preceded by a comma: pokers 5 and 17 give "pokers=,5,17".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SStartRound:");
			sb.Append("team1_host="+this.team1_host);
			sb.Append("team2_host="+this.team2_host);
			sb.Append("host_team="+this.host_team);
			if(has_pokers)
			{sb.Append("pokers=");
				for(int i=0;i<pokers.Count;i++)
				{
					sb.Append(","+pokers[i]);
				}
			}
			sb.Append("user1="+this.user1.ToString());
			sb.Append("user2="+this.user2.ToString());
			sb.Append("user3="+this.user3.ToString());
			sb.Append("user4="+this.user4.ToString());
			// round_count prints only when it was sent, so a missing count and a count of 0 look
			// different in the log.
			if(has_round_count)
			{
			sb.Append("round count="+round_count);
			}
			return sb.ToString();
		}
	}

	//*************Message BTempLeave  ************//// 
	public class BTempLeave
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BTempLeave)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BTempLeave)
		public string username;
		/// <summary>
		/// Field 2, a varint stored as int. It has no has_ flag.
		/// </summary>
		public int temp_leave_or_not;
		
		/// <summary>
		/// username stays null and temp_leave_or_not 0 until parsed.
		/// </summary>
		public BTempLeave()
		{
		}
		
		
		/// <summary>
		/// Same layout as BPlayerChooseSeat: field 1 is a length-prefixed string and field 2 a
		/// varint.
		/// </summary>
		public static BTempLeave ParseFrom(byte[] buf,int offset,int size)
		{
			BTempLeave msg = new BTempLeave();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Length_delimited)
						{
                            // Example: a two-byte prefix holding 200 gives intLen 2 and str_len
                            // 200, so the cursor advances 2 and then 200.
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							int str_len = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							msg.username = ProtoBasic.GetString(buf, len_field_read, str_len);
							len_field_read += str_len;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.temp_leave_or_not = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					// Anything other than field 1 or 2 ends the parse with the values read so far.
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// The label prints as "tmp_leave_or_not", not the field name, so log searches need that
		/// spelling.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BTempLeave:");
			sb.Append("username="+username);
			sb.Append("tmp_leave_or_not="+temp_leave_or_not);
			return sb.ToString();
		}
	}

	//*************Message BJinGongRequest  ************//// 
	public class BJinGongRequest
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BJinGongRequest)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BJinGongRequest)
		public int seat1;
		/// <summary>
		/// True only when field 2 was read. Otherwise seat2 keeps its default of 0.
		/// </summary>
		public bool has_seat2 = false;
		public int seat2;
		/// <summary>
		/// Field 3, a varint with no has_ flag.
		/// </summary>
		public int time;
		
		/// <summary>
		/// seat1, seat2 and time start at 0 and has_seat2 false.
		/// </summary>
		public BJinGongRequest()
		{
		}
		
		
		/// <summary>
		/// Three varint fields. Only seat2 records whether it was present.
		/// </summary>
		public static BJinGongRequest ParseFrom(byte[] buf,int offset,int size)
		{
			BJinGongRequest msg = new BJinGongRequest();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat1 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat2 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// The flag is set only after seat2 has been read successfully. A
							// mismatched wire type leaves it false.
							msg.has_seat2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 3:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.time = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// seat2 is left out of the text when has_seat2 is false, so "seat2=0" appears only when 0
		/// was actually sent.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BJinGongRequest:");
			sb.Append("seat1="+seat1);
			if(has_seat2)
			{
			sb.Append("seat2="+seat2);
			}
			sb.Append("time="+time);
			return sb.ToString();
		}
	}

	//*************Message SJinGongResult  ************//// 
	public class SJinGongResult
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.SJinGongResult)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.SJinGongResult)
		public int result;
		/// <summary>
		/// Records whether field 2 was read, since poker's default of 0 could otherwise be taken
		/// for a sent value.
		/// </summary>
		public bool has_poker = false;
		public byte poker;
		
		public SJinGongResult()
		{
		}
		
		
		/// <summary>
		/// Field 1 is a varint result and field 2 an optional varint stored as a byte.
		/// </summary>
		public static SJinGongResult ParseFrom(byte[] buf,int offset,int size)
		{
			SJinGongResult msg = new SJinGongResult();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.result = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							// The cast to byte keeps only the low 8 bits in the default unchecked
							// context. For example, a value of 300 would be stored as 44.
							msg.poker = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							msg.has_poker = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		public override string ToString()
		{
			// No separator follows the type name. With result 0 and no poker, the text is
			// "SJinGongResultresult=0".
			StringBuilder sb = new StringBuilder("SJinGongResult");
			sb.Append("result="+result);
			if(has_poker)
			{
			sb.Append("poker="+poker);
			}
			return sb.ToString();
		}
	}

	//*************Message BJinGongPoker  ************//// 
	public class BJinGongPoker
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BJinGongPoker)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BJinGongPoker)
		public int from_seat;
		/// <summary>
		/// Field 2, stored as a byte with no has_ flag.
		/// </summary>
		public byte poker;
		
		public BJinGongPoker()
		{
		}
		
		
		/// <summary>
		/// Two varint fields. The second is narrowed to a byte.
		/// </summary>
		public static BJinGongPoker ParseFrom(byte[] buf,int offset,int size)
		{
			BJinGongPoker msg = new BJinGongPoker();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.from_seat = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							// Like SJinGongResult, only the low 8 bits of the varint are kept.
							msg.poker = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// Both fields are always printed, since neither has a has_ flag.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BJinGongPoker:");
			sb.Append("from seat="+from_seat);
			sb.Append("poker="+poker);
			return sb.ToString();
		}
	}

	//*************Message BJinGongResult  ************//// 
	public class BJinGongResult
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BJinGongResult)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BJinGongResult)
		public int from_seat1;
		/// <summary>
		/// Fields 1 to 3 form the first from/to/poker group. None of them has a has_ flag.
		/// </summary>
		public int to_seat1;
		/// <summary>
		/// Field 3 is narrowed to a byte from the varint.
		/// </summary>
		public byte poker1;
		/// <summary>
		/// Fields 4 to 6 form a second group, and each of its members has its own has_ flag.
		/// </summary>
		public bool has_from_seat2 = false;
		public int from_seat2;
		public bool has_to_seat2 = false;
		public int to_seat2;
		public bool has_poker2 = false;
		public byte poker2;
		
		public BJinGongResult()
		{
		}
		
		
		/// <summary>
		/// Six varint fields. Fields 3 and 6 are narrowed to bytes, and fields 4 to 6 set their own
		/// presence flags.
		/// </summary>
		public static BJinGongResult ParseFrom(byte[] buf,int offset,int size)
		{
			BJinGongResult msg = new BJinGongResult();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.from_seat1 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.to_seat1 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 3:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.poker1 = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 4:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.from_seat2 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// Each flag in the second group is set independently, so a message can
							// carry from_seat2 without to_seat2 or poker2.
							msg.has_from_seat2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 5:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.to_seat2 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							msg.has_to_seat2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 6:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.poker2 = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// The flag goes true only after the byte value is stored.
							msg.has_poker2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// The whole second group prints only when has_from_seat2 is set. to_seat2 and poker2 then
		/// print as 0 if their own flags are false.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BJinGongResult");
			sb.Append("from seat 1="+from_seat1);
			sb.Append("to seat 1="+to_seat1);
			sb.Append("poker1="+poker1);
			if(has_from_seat2)
			{
			sb.Append("from seat 2="+from_seat2);
			sb.Append("to seat2="+to_seat2);
			sb.Append("poker2="+poker2);
			}
			return sb.ToString();
		}
	}

	//*************Message BHuanGongRequest  ************//// 
	public class BHuanGongRequest
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BHuanGongRequest)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BHuanGongRequest)
		public int seat1;
		/// <summary>
		/// True only when field 2 was read. Otherwise seat2 stays 0.
		/// </summary>
		public bool has_seat2 = false;
		public int seat2;
		/// <summary>
		/// Field 3, a varint with no has_ flag.
		/// </summary>
		public int time;
		
		public BHuanGongRequest()
		{
		}
		
		
		/// <summary>
		/// Same three-varint layout as BJinGongRequest: field 2 is optional and fields 1 and 3 are
		/// plain.
		/// </summary>
		public static BHuanGongRequest ParseFrom(byte[] buf,int offset,int size)
		{
			BHuanGongRequest msg = new BHuanGongRequest();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat1 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat2 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// Set after the value is stored. A mismatched wire type leaves it
							// false.
							msg.has_seat2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 3:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.time = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// seat2 is printed only when has_seat2 is true.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BHuanGongRequest:");
			sb.Append("seat1="+seat1);
			if(has_seat2)
			{
			sb.Append("seat2="+seat2);
			}
			sb.Append("time="+time);
			return sb.ToString();
		}
	}

	//*************Message SHuanGongResult  ************//// 
	public class SHuanGongResult
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.SHuanGongResult)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.SHuanGongResult)
		public int result;
		/// <summary>
		/// Shows whether poker was sent, since a byte of 0 is also the default.
		/// </summary>
		public bool has_poker = false;
		public byte poker;
		
		public SHuanGongResult()
		{
		}
		
		
		/// <summary>
		/// Same layout as SJinGongResult: a varint result and an optional varint narrowed to a
		/// byte.
		/// </summary>
		public static SHuanGongResult ParseFrom(byte[] buf,int offset,int size)
		{
			SHuanGongResult msg = new SHuanGongResult();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.result = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							// Keeps only the low 8 bits of the varint, so values above 255 wrap.
							msg.poker = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							msg.has_poker = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// poker is printed only when has_poker is true. result is always printed.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("SHuanGongResult:");
			sb.Append("result="+result);
			if(has_poker)
			{
			sb.Append("poker="+poker);
			}
			return sb.ToString();
		}
	}

	//*************Message BHuanGongPoker  ************//// 
	public class BHuanGongPoker
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BHuanGongPoker)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BHuanGongPoker)
		public int from_seat;
		/// <summary>
		/// Field 2, a varint with no has_ flag.
		/// </summary>
		public int to_seat;
		/// <summary>
		/// Field 3, a varint narrowed to a byte.
		/// </summary>
		public byte poker;
		
		public BHuanGongPoker()
		{
		}
		
		
		/// <summary>
		/// Three varint fields. The parse stops early at any field number other than 1 to 3.
		/// </summary>
		public static BHuanGongPoker ParseFrom(byte[] buf,int offset,int size)
		{
			BHuanGongPoker msg = new BHuanGongPoker();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.from_seat = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.to_seat = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 3:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							// Only the low 8 bits are stored, as with the other poker fields.
							msg.poker = (byte)ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// All three fields print without separators, for example "BHuanGongPoker:from seat=1to
		/// seat=3poker=17".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BHuanGongPoker:");
			sb.Append("from seat="+from_seat);
			sb.Append("to seat="+to_seat);
			sb.Append("poker="+poker);
			return sb.ToString();
		}
	}

	//*************Message BKangGong  ************//// 
	public class BKangGong
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BKangGong)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BKangGong)
		public int seat1;
		/// <summary>
		/// True only when field 2 was read. Otherwise seat2 keeps 0.
		/// </summary>
		public bool has_seat2 = false;
		public int seat2;
		
		public BKangGong()
		{
		}
		
		
		/// <summary>
		/// Two varint fields. Only the second records its presence.
		/// </summary>
		public static BKangGong ParseFrom(byte[] buf,int offset,int size)
		{
			BKangGong msg = new BKangGong();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat1 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					case 2:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							msg.seat2 = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
							// The flag follows the successful read, so it stays false when field 2
							// is missing or mis-typed.
							msg.has_seat2 = true;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// seat2 appears in the text only when has_seat2 is set.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BKangGong:");
			sb.Append("seat1="+seat1);
			if(has_seat2)
			{
			sb.Append("seat2="+seat2);
			}
			return sb.ToString();
		}
	}

	//*************Message BJieFeng  ************//// 
	public class BJieFeng
	{
		//@@protoc_insertion_point(class_scope:Proto.GUCmd.BJieFeng)
		
		//@@protoc_insertion_point(class_members:Proto.GUCmd.BJieFeng)
		public int jiefeng;
		
		/// <summary>
		/// jiefeng stays 0 if the buffer carries no field 1.
		/// </summary>
		public BJieFeng()
		{
		}
		
		
		/// <summary>
		/// A single varint field. Any later field number ends the parse.
		/// </summary>
		public static BJieFeng ParseFrom(byte[] buf,int offset,int size)
		{
			BJieFeng msg = new BJieFeng();
			int len_field_read = offset;
			int hLen, fieldNumber;
			while (len_field_read < offset+size)
			{
				hLen = ProtoBasic.GetHeaderLength(buf, len_field_read);
		        fieldNumber = ProtoBasic.GetFieldNum(buf, len_field_read);
				WireType wireType = ProtoBasic.GetWireType(buf, len_field_read);
				len_field_read += hLen;
				
				switch(fieldNumber)
				{
					case 1:
						if (wireType == WireType.Varint)
						{
                            int intLen = ProtoBasic.GetVarintDataLeng(buf, len_field_read);
							// The value is read at the cursor, and the cursor then moves by the
							// varint's byte count from the line above.
							msg.jiefeng = ProtoBasic.GetInt(buf,len_field_read);
							len_field_read += intLen;
						}
						else
						{
							Debug.LogError("error");
						}
						break;
					// Any field number other than 1 returns the message as read so far.
					default:
					{
						return msg;
					}
				}
			}
			return msg;
		}
		
		/// <summary>
		/// Produces text such as "BJieFeng:jiefeng=1".
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("BJieFeng:");
			sb.Append("jiefeng="+jiefeng);
			return sb.ToString();
		}
	}

}
