/*
 * Decodes a family of message classes from protobuf-style byte ranges, using the ProtoBasic
 * helpers to read each field's header, field number, wire type and varint values. Each class is a
 * plain holder of public fields with a static ParseFrom that walks the bytes from offset up to
 * offset+size and builds a new instance, so calls share no state. Nested messages (CPokerPattern,
 * CUser, CTable) are handed their own sub-range and parsed by their own ParseFrom. The first field
 * number a parser does not list ends its parse early. Some classes override ToString to print
 * their fields for logs.
 */
using System.Collections.Generic;
using System.Text;
using Proto.Basic;
using UnityEngine;
using Proto.Msg;
using Proto.Model;
namespace Proto.GUCmd{
/// <summary>
/// Holds three fields read from field numbers 1 (string), 2 and 3 (varints); any field missing from
/// the bytes keeps its default, so key stays null and the ints stay 0.
/// </summary>
public class SChuPaiKey{
	public string key;
	public int left_time;
	public int must_chupai;

	/// <summary>
	/// Reads fields in whatever order they appear; a field number seen twice is overwritten by the
	/// later value. With size 0 the loop never runs and a default instance is returned.
	/// </summary>
	public static SChuPaiKey ParseFrom(byte[] buf , int offset , int size){
		SChuPaiKey msg = new SChuPaiKey();
		int msgStart = offset;
		// The bound is the end of this message's range, not the end of buf, so a nested call only
		// reads the bytes its caller measured out.
		while(msgStart < offset+size){
			// Header length, field number and wire type are all read at msgStart before it moves;
			// advancing first would make these reads start at the value bytes.
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			// For example, a 1-byte header and the value 30 stored in 1 byte move msgStart from
			// offset to offset+2 once both steps are done.
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Length_delimited){
					
					// Both the size of the length prefix and the length value are read at the same
					// position before msgStart moves past the prefix; the string bytes start only
					// after it.
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.key = ProtoBasic.GetString(buf,msgStart,length);
					// Skipping exactly length bytes puts msgStart on the next field's header.
					msgStart += length;
				} else {
					// A field number that matches but arrives with a different wire type is logged
					// and its value is not stored.
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_left_time = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.left_time = val_left_time;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_must_chupai = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.must_chupai = val_must_chupai;
				} else {
					Debug.LogError("error");
				}
				break;
				// Any field number outside 1 to 3 returns at once, so fields after it in the range
				// are never read.
				default:
				return msg;
			}
		}
		return msg;
	}
	/// <summary>
	/// Pairs are appended with no separator, so key "abc", left_time 30 and must_chupai 1 print as
	/// "SChuPaiKey:key=abcleft time=30mustchupai=1".
	/// </summary>
	public override string ToString(){
		StringBuilder sb = new StringBuilder("SChuPaiKey:");
		sb.Append("key" + "=" + key);
		sb.Append("left time" + "=" + left_time);
		sb.Append("mustchupai" + "=" + must_chupai);
		return sb.ToString();
	}
}
/// <summary>
/// Holds two varint fields, seat (field 1) and left_time (field 2), both 0 when absent.
/// </summary>
public class BChuPaiKeyOwner{
	public int seat;
	public int left_time;

	/// <summary>
	/// Follows the same header/value loop as the other parsers; field numbers other than 1 and 2
	/// end the parse and return what was read so far.
	/// </summary>
	public static BChuPaiKeyOwner ParseFrom(byte[] buf , int offset , int size){
		BChuPaiKeyOwner msg = new BChuPaiKeyOwner();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_seat = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.seat = val_seat;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_left_time = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.left_time = val_left_time;
				} else {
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
	/// Prints the two fields run together with no separator, like the other ToString overrides
	/// here.
	/// </summary>
	public override string ToString(){
		StringBuilder sb = new StringBuilder("BChuPaiKeyOwner:");
		sb.Append("seat" + "=" + seat);
		sb.Append("left time" + "=" + left_time);
		return sb.ToString();
	}
}
/// <summary>
/// Carries a varint result, an optional nested pattern and a list of single-byte values.
/// </summary>
public class SChuPaiResult{
	public int result;
	public CPokerPattern pattern;
	/// <summary>
	/// True only when field 2 was found; pattern stays null otherwise, and ToString relies on this
	/// flag before touching pattern.
	/// </summary>
	public bool has_pattern;
	/// <summary>
	/// Created with the instance, so pokers is empty rather than null when field 3 never appears.
	/// </summary>
	public List<byte> pokers = new List<byte>();

	public static SChuPaiResult ParseFrom(byte[] buf , int offset , int size){
		SChuPaiResult msg = new SChuPaiResult();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_result = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.result = val_result;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// The nested parser gets only the measured sub-range starting at msgStart, so
					// it stops where this field's bytes end.
					msg.pattern = CPokerPattern.ParseFrom(buf,msgStart,length);
					msg.has_pattern = true;
					// msgStart moves by the declared length whatever the nested parser read, which
					// keeps the outer loop aligned on the next header.
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Length_delimited){
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					
					// Each payload byte becomes one list element, unchanged. A payload of length 3
					// holding 10, 20 and 33 adds three entries, and a second field 3 appends to
					// the list instead of replacing it.
					for(int i=0;i<length;i++){
						msg.pokers.Add(buf[msgStart+i]);
					}
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				default:
				return msg;
			}
		}
		return msg;
	}
	public override string ToString(){
		StringBuilder sb = new StringBuilder("SChuPaiResult:");
		sb.Append("result" + "=" + result);
		// Without this check a message lacking field 2 would call ToString on a null pattern.
		if(has_pattern){
		sb.Append("chupaipattern" + "=" + pattern.ToString());
		}
		sb.Append("mypokers" + "=");
		// Each element prints as index:value with no separator, so values 12 and 5 give
		// "mypokers=0:121:5".
		for(int e=0;e<pokers.Count;e++){
			sb.Append(e.ToString() + ":" + pokers[e]);
		}
		return sb.ToString();
	}
}
/// <summary>
/// Holds a seat, an optional nested pattern and a varint count, with the same presence flag rule as
/// in SChuPaiResult.
/// </summary>
public class BChuPai{
	public int seat;
	public CPokerPattern pattern;
	public bool has_pattern;
	public int left_poker_num;

	/// <summary>
	/// Fields 1 and 3 are varints and field 2 is a length-delimited CPokerPattern; other numbers
	/// end the parse.
	/// </summary>
	public static BChuPai ParseFrom(byte[] buf , int offset , int size){
		BChuPai msg = new BChuPai();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_seat = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.seat = val_seat;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.pattern = CPokerPattern.ParseFrom(buf,msgStart,length);
					// Set right after the nested parse so later code can tell a parsed pattern
					// apart from an absent one.
					msg.has_pattern = true;
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_left_poker_num = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.left_poker_num = val_left_poker_num;
				} else {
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
	/// The pattern is printed only when has_pattern is set, which avoids calling ToString on a null
	/// pattern.
	/// </summary>
	public override string ToString(){
		StringBuilder sb = new StringBuilder("BChuPai:");
		sb.Append("seat" + "=" + seat);
		if(has_pattern){
		sb.Append("pattern" + "=" + pattern.ToString());
		}
		sb.Append("left poker number" + "=" + left_poker_num);
		return sb.ToString();
	}
}
/// <summary>
/// Holds a seat, a nested CUser and two varint counts read from fields 1 to 4.
/// </summary>
public class BEscape{
	public int seat;
	/// <summary>
	/// Has no presence flag; it stays null unless field 2 appears in the bytes.
	/// </summary>
	public CUser player;
	public int compensation;
	public int card_used;

	public static BEscape ParseFrom(byte[] buf , int offset , int size){
		BEscape msg = new BEscape();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_seat = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.seat = val_seat;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// CUser.ParseFrom reads only the length bytes after the prefix, and msgStart
					// then skips that same length.
					msg.player = CUser.ParseFrom(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_compensation = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.compensation = val_compensation;
				} else {
					Debug.LogError("error");
				}
				break;
				case 4:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_card_used = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.card_used = val_card_used;
				} else {
					Debug.LogError("error");
				}
				break;
				default:
				return msg;
			}
		}
		return msg;
	}
	public override string ToString(){
		StringBuilder sb = new StringBuilder("BEscape:");
		sb.Append("seat" + "=" + seat);
		// String concatenation turns a null player into an empty string, so an absent player
		// prints as "player=" with nothing after it.
		sb.Append("player" + "=" + player);
		sb.Append("compensation" + "=" + compensation);
		sb.Append("card_used" + "=" + card_used);
		return sb.ToString();
	}
}
/// <summary>
/// Carries four parallel sets of per-seat values, indexed 1 to 4 by field name, plus team fields
/// and a nested table, spread over field numbers 1 to 24.
/// </summary>
public class BRoundEnd{
	public string username1;
	public string username2;
	public string username3;
	public string username4;
	/// <summary>
	/// Filled by casting a raw varint to PokerNumType, which does no range check, so a number
	/// outside the enum is kept as is.
	/// </summary>
	public PokerNumType next_team1_host;
	public PokerNumType next_team2_host;
	public int host_team;
	public int score1;
	public int score2;
	public int score3;
	public int score4;
	public int money1;
	public int money2;
	public int money3;
	public int money4;
	/// <summary>
	/// Each of the eight without_card values has a has_ flag, because 0 is a possible value and
	/// could not otherwise be told apart from absence; the plain score and money fields have no
	/// such flag.
	/// </summary>
	public int score_without_card1;
	public bool has_score_without_card1;
	public int score_without_card2;
	public bool has_score_without_card2;
	public int score_without_card3;
	public bool has_score_without_card3;
	public int score_without_card4;
	public bool has_score_without_card4;
	public int money_without_card1;
	public bool has_money_without_card1;
	public int money_without_card2;
	public bool has_money_without_card2;
	public int money_without_card3;
	public bool has_money_without_card3;
	public int money_without_card4;
	public bool has_money_without_card4;
	public CTable table;

	/// <summary>
	/// Fields 1 to 4 are strings, 5 to 23 are varints and 24 is a nested CTable; field numbers
	/// outside 1 to 24 end the parse.
	/// </summary>
	public static BRoundEnd ParseFrom(byte[] buf , int offset , int size){
		BRoundEnd msg = new BRoundEnd();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.username1 = ProtoBasic.GetString(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.username2 = ProtoBasic.GetString(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.username3 = ProtoBasic.GetString(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 4:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.username4 = ProtoBasic.GetString(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				case 5:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_next_team1_host = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// The cast accepts any int; printing an enum value that has no named member
					// shows its number instead of a name.
					msg.next_team1_host = (PokerNumType)val_next_team1_host;
				} else {
					Debug.LogError("error");
				}
				break;
				case 6:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_next_team2_host = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.next_team2_host = (PokerNumType)val_next_team2_host;
				} else {
					Debug.LogError("error");
				}
				break;
				case 7:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_host_team = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.host_team = val_host_team;
				} else {
					Debug.LogError("error");
				}
				break;
				case 8:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score1 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.score1 = val_score1;
				} else {
					Debug.LogError("error");
				}
				break;
				case 9:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score2 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.score2 = val_score2;
				} else {
					Debug.LogError("error");
				}
				break;
				case 10:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score3 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.score3 = val_score3;
				} else {
					Debug.LogError("error");
				}
				break;
				case 11:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score4 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.score4 = val_score4;
				} else {
					Debug.LogError("error");
				}
				break;
				case 12:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money1 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.money1 = val_money1;
				} else {
					Debug.LogError("error");
				}
				break;
				case 13:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money2 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.money2 = val_money2;
				} else {
					Debug.LogError("error");
				}
				break;
				case 14:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money3 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.money3 = val_money3;
				} else {
					Debug.LogError("error");
				}
				break;
				case 15:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money4 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.money4 = val_money4;
				} else {
					Debug.LogError("error");
				}
				break;
				case 16:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score_without_card1 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// The flag is set in the same step as the value, so a has_ flag is true
					// exactly when its field was read.
					msg.has_score_without_card1 = true;
					msg.score_without_card1 = val_score_without_card1;
				} else {
					Debug.LogError("error");
				}
				break;
				case 17:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score_without_card2 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_score_without_card2 = true;
					msg.score_without_card2 = val_score_without_card2;
				} else {
					Debug.LogError("error");
				}
				break;
				case 18:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score_without_card3 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_score_without_card3 = true;
					msg.score_without_card3 = val_score_without_card3;
				} else {
					Debug.LogError("error");
				}
				break;
				case 19:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_score_without_card4 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_score_without_card4 = true;
					msg.score_without_card4 = val_score_without_card4;
				} else {
					Debug.LogError("error");
				}
				break;
				case 20:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money_without_card1 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_money_without_card1 = true;
					msg.money_without_card1 = val_money_without_card1;
				} else {
					Debug.LogError("error");
				}
				break;
				case 21:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money_without_card2 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_money_without_card2 = true;
					msg.money_without_card2 = val_money_without_card2;
				} else {
					Debug.LogError("error");
				}
				break;
				case 22:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money_without_card3 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_money_without_card3 = true;
					msg.money_without_card3 = val_money_without_card3;
				} else {
					Debug.LogError("error");
				}
				break;
				case 23:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_money_without_card4 = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.has_money_without_card4 = true;
					msg.money_without_card4 = val_money_without_card4;
				} else {
					Debug.LogError("error");
				}
				break;
				case 24:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// There is no has_table flag here, so table stays null when field 24 is
					// missing.
					msg.table = CTable.ParseFrom(buf,msgStart,length);
					msgStart += length;
				} else {
					Debug.LogError("error");
				}
				break;
				default:
				return msg;
			}
		}
		return msg;
	}
	public override string ToString(){
		// Output is grouped by seat (name, score, money, then each without_card value if present),
		// not in field-number order; team and table values come last.
		StringBuilder sb = new StringBuilder("BRoundEnd:");
		sb.Append("username1" + "=" + username1);
		sb.Append("score1" + "=" + score1);
		if(has_score_without_card1){
		sb.Append("score_without_card1" + "=" + score_without_card1);
		}
		sb.Append("money1" + "=" + money1);
		if(has_money_without_card1){
		sb.Append("money_without_card1" + "=" + money_without_card1);
		}
		sb.Append("username2" + "=" + username2);
		sb.Append("score2" + "=" + score2);
		if(has_score_without_card2){
		sb.Append("score_without_card2" + "=" + score_without_card2);
		}
		sb.Append("money2" + "=" + money2);
		if(has_money_without_card2){
		sb.Append("money_without_card2" + "=" + money_without_card2);
		}
		sb.Append("username3" + "=" + username3);
		sb.Append("score3" + "=" + score3);
		if(has_score_without_card3){
		sb.Append("score_without_card3" + "=" + score_without_card3);
		}
		sb.Append("money3" + "=" + money3);
		if(has_money_without_card3){
		sb.Append("money_without_card3" + "=" + money_without_card3);
		}
		sb.Append("username4" + "=" + username4);
		sb.Append("score4" + "=" + score4);
		if(has_score_without_card4){
		sb.Append("score_without_card4" + "=" + score_without_card4);
		}
		sb.Append("money4" + "=" + money4);
		if(has_money_without_card4){
		sb.Append("money_without_card4" + "=" + money_without_card4);
		}
		// Enum fields print their member name, or the bare number for values that have no name.
		sb.Append("team1_host" + "=" + next_team1_host);
		sb.Append("team2_host" + "=" + next_team2_host);
		sb.Append("host team" + "=" + host_team);
		// Concatenation calls table's ToString, or adds nothing if table is null.
		sb.Append("table" + "=" + table);
		return sb.ToString();
	}
}
/// <summary>
/// Holds two PokerNumType values and a host_team int from fields 1 to 3; it has no ToString
/// override, so printing it shows only the type name.
/// </summary>
public class SHostInfo{
	public PokerNumType team1_host;
	public PokerNumType team2_host;
	public int host_team;

	/// <summary>
	/// Both enum fields are cast from raw varints without validation, as in BRoundEnd.
	/// </summary>
	public static SHostInfo ParseFrom(byte[] buf , int offset , int size){
		SHostInfo msg = new SHostInfo();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_team1_host = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.team1_host = (PokerNumType)val_team1_host;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_team2_host = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.team2_host = (PokerNumType)val_team2_host;
				} else {
					Debug.LogError("error");
				}
				break;
				case 3:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_host_team = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.host_team = val_host_team;
				} else {
					Debug.LogError("error");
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
/// Holds a varint result and an optional nested CTable, and has_table reports whether field 2 was
/// present.
/// </summary>
public class SMatchResult{
	public int result;
	public CTable table;
	/// <summary>
	/// Stays false, and table stays null, when the bytes carry no field 2.
	/// </summary>
	public bool has_table;

	/// <summary>
	/// Fields other than 1 and 2 end the parse and return the instance as it is.
	/// </summary>
	public static SMatchResult ParseFrom(byte[] buf , int offset , int size){
		SMatchResult msg = new SMatchResult();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_result = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.result = val_result;
				} else {
					Debug.LogError("error");
				}
				break;
				case 2:
				if(wireType == WireType.Length_delimited){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int length = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					// The table is parsed from its own sub-range, and msgStart then skips the full
					// declared length.
					msg.table = CTable.ParseFrom(buf,msgStart,length);
					msg.has_table = true;
					msgStart += length;
				} else {
					Debug.LogError("error");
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
/// Holds one varint, playercount, from field 1, which stays 0 if that field is absent.
/// </summary>
public class BMatchInfo{
	public int playercount;

	/// <summary>
	/// Any field number other than 1 returns at once, so at most the first field 1 entries before
	/// an unknown field are read.
	/// </summary>
	public static BMatchInfo ParseFrom(byte[] buf , int offset , int size){
		BMatchInfo msg = new BMatchInfo();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_playercount = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.playercount = val_playercount;
				} else {
					Debug.LogError("error");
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
/// Holds one varint result from field 1, which defaults to 0, so a missing field cannot be told
/// apart from a sent 0.
/// </summary>
public class SCancelMatchResult{
	public int result;

	/// <summary>
	/// Same loop as BMatchInfo: field 1 must be a varint, and any other field number stops parsing.
	/// </summary>
	public static SCancelMatchResult ParseFrom(byte[] buf , int offset , int size){
		SCancelMatchResult msg = new SCancelMatchResult();
		int msgStart = offset;
		while(msgStart < offset+size){
			int headerLength = ProtoBasic.GetHeaderLength(buf,msgStart);
			int fieldNum = ProtoBasic.GetFieldNum(buf,msgStart);
			WireType wireType = ProtoBasic.GetWireType(buf,msgStart);
			msgStart += headerLength;
			switch(fieldNum){	
				case 1:
				if(wireType == WireType.Varint){
					
					int lengthSize = ProtoBasic.GetVarintDataLeng(buf,msgStart);
					int val_result = ProtoBasic.GetInt(buf,msgStart);
					msgStart += lengthSize;
					msg.result = val_result;
				} else {
					Debug.LogError("error");
				}
				break;
				default:
				return msg;
			}
		}
		return msg;
	}
}
}
