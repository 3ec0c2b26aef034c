/*
 * Decodes a table message from a byte window into public fields, most paired with a has_ flag. The
 * table holds up to four seated users, two lists of users, team and host values, names, a round
 * count and nested playing data. Sub-messages go to CUser.ParseFrom or PlayingData.ParseFrom, each
 * limited to its own length-delimited slice of the same buffer. ToString writes the flagged fields
 * and both lists for debugging. Users and playing data are only dereferenced there when their flag
 * is set.
 */
using System.Collections.Generic;
using Proto.Basic; 
using System.Text;
using System.Linq;
using UnityEngine;

namespace Proto.Model { 
   public class CTable { 
       // fields declare
             private bool  has_room_id;
              public long  room_id;
 
             private bool  has_table_id;
              public long  table_id;
 
              public bool  has_type;
              public int  type;
 
              public bool  has_player_count;
              public int  player_count;
 
              public bool  has_target_host;
              public PokerNumType  target_host;
 
              /// <summary>
              /// user1 to user4 stay null until fields 6 to 9 arrive. ParseFrom sets each flag
              /// together with its value, which is what keeps ToString from dereferencing null.
              /// </summary>
              public bool  has_user1;
              public CUser  user1;
 
              public bool  has_user2;
              public CUser  user2;
 
              public bool  has_user3;
              public CUser  user3;
 
              public bool  has_user4;
              public CUser  user4;
 
              public bool  has_team1_host;
              public PokerNumType  team1_host;
 
              public bool  has_team2_host;
              public PokerNumType  team2_host;
  
              /// <summary>
              /// host_team is a plain int and is printed as a number, unlike the PokerNumType host
              /// fields.
              /// </summary>
              public bool  has_host_team; 
               public int  host_team;
 
               public bool  has_state;
               public int  state;
 
              /// <summary>
              /// judges and audience are created in the constructor and never replaced. ParseFrom
              /// appends one CUser per field 14 or 15.
              /// </summary>
              public List<CUser>  judges;
 
             public List<CUser>  audience;
 
               public bool  has_team1_name;
               public string  team1_name;
 
               public bool  has_team2_name;
               public string  team2_name;
 
               public bool  has_round_count;
               public int  round_count;
 
               /// <summary>
               /// Stays null unless field 19 is parsed. A second field 19 replaces the first.
               /// </summary>
               public bool  has_playing_data;
               public PlayingData  playing_data;
 
            // [2] object method.
            public CTable() {
                // Only the two lists are created here. Strings, users and playing_data start as
                // null, and numbers start at 0.
                judges = new List<CUser>();
                audience = new List<CUser>();
            }
 
            /// <summary>
            /// Reads fields from buf starting at offset until pos reaches offset + size. For each
            /// field, the header length, field number and wire type are read at the same position
            /// before pos moves past the header. A varint value then moves pos by its encoded byte
            /// count. A length-delimited value moves pos by its length prefix plus the declared
            /// length.
            /// </summary>
            public static CTable ParseFrom (byte[] buf, int offset, int size) {
                CTable message = new CTable();
                int pos = offset;
                while(pos<offset+size) {
                    int headLength = ProtoBasic.GetHeaderLength(buf, pos);
                    int fieldNum = ProtoBasic.GetFieldNum(buf,pos);
                    WireType wireType = ProtoBasic.GetWireType(buf,pos);
                    pos += headLength;
                    switch(fieldNum) {
                        case 1:
                            // On a wire-type mismatch, "error" is logged and break leaves the
                            // switch. pos is not moved past the value, so the next pass reads from
                            // just after the header.
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_1 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            // room_id and table_id are read as long through GetLong. Every other
                            // varint field here goes through GetInt.
                            long value_1 = ProtoBasic.GetLong(buf,pos);
                            pos += var_leng_1;
                            message.room_id = value_1;
                            message.has_room_id = true;
                            break;
                        case 2:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_2 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            long value_2 = ProtoBasic.GetLong(buf,pos);
                            pos += var_leng_2;
                            message.table_id = value_2;
                            message.has_table_id = true;
                            break;
                        case 3:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_3 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_3 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_3;
                            message.type = value_3;
                            message.has_type = true;
                            break;
                        case 4:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_4 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_4 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_4;
                            message.player_count = value_4;
                            message.has_player_count = true;
                            break;
                        case 5:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_5 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_5 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_5;
                            // The cast accepts any int, including values with no named
                            // PokerNumType member. The same applies to team1_host and team2_host.
                            message.target_host =  (PokerNumType)value_5 ;
                            message.has_target_host = true;
                            break;
                        case 6:
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            // The length prefix comes first. For example, a one-byte prefix of 20
                            // at pos 30 moves pos to 31, the user occupies bytes 31 to 50, and pos
                            // ends at 51.
                            int var_leng_6 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_6 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_6;
                            // CUser.ParseFrom sees only this window. A second field 6 replaces the
                            // earlier user1 rather than adding another.
                            message.user1 = CUser.ParseFrom(buf, pos,length_6);
                            message.has_user1 = true;
                            // pos advances by the declared length whatever the nested parser read,
                            // so the outer loop resumes after the sub-message even if
                            // CUser.ParseFrom returned early.
                            pos += length_6;
                            break;
                        case 7:
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_7 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_7 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_7;
                            message.user2 = CUser.ParseFrom(buf, pos,length_7);
                            message.has_user2 = true;
                            pos += length_7;
                            break;
                        case 8:
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_8 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_8 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_8;
                            message.user3 = CUser.ParseFrom(buf, pos,length_8);
                            message.has_user3 = true;
                            pos += length_8;
                            break;
                        case 9:
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_9 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_9 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_9;
                            message.user4 = CUser.ParseFrom(buf, pos,length_9);
                            message.has_user4 = true;
                            pos += length_9;
                            break;
                        case 10:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_10 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_10 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_10;
                            message.team1_host =  (PokerNumType)value_10 ;
                            message.has_team1_host = true;
                            break;
                        case 11:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_11 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_11 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_11;
                            message.team2_host =  (PokerNumType)value_11 ;
                            message.has_team2_host = true;
                            break;
                        case 12: 
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_12 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_12 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_12;
                             // state in the next case is also kept as a raw int. Neither value is
                             // checked against any range.
                             message.host_team =   value_12 ;
                             message.has_host_team = true;
                             break;
                        case 13: 
                             if(wireType!=WireType.Varint) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_13 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int value_13 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_13;
                             message.state =   value_13 ;
                             message.has_state = true;
                             break;
                         case 14: 
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_14 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_14 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_14;
                            // Each field 14 appends one parsed judge in arrival order. Field 15
                            // does the same for audience.
                            message.judges.Add(CUser.ParseFrom(buf, pos,length_14));
                            pos += length_14;
                            break;
                        case 15: 
                            if(wireType != WireType.Length_delimited) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_15 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int length_15 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_15;
                            message.audience.Add(CUser.ParseFrom(buf, pos,length_15));
                            pos += length_15;
                            break;
                        case 16: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_16 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_16 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_16;
                             // Decodes exactly length_16 bytes through GetString. A zero length
                             // still sets has_team1_name.
                             message.team1_name  = ProtoBasic.GetString(buf,pos,length_16);
                             message.has_team1_name = true;
                             pos += length_16;
                             break;
                        case 17: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_17 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_17 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_17;
                             message.team2_name  = ProtoBasic.GetString(buf,pos,length_17);
                             message.has_team2_name = true;
                             pos += length_17;
                             break;
                        case 18:
                            if(wireType!=WireType.Varint) { 
                                Debug.LogError("error");
                                break;
                            }
                            int var_leng_18 = ProtoBasic.GetVarintDataLeng(buf,pos);
                            int value_18 = ProtoBasic.GetInt(buf,pos);
                            pos += var_leng_18;
                            // The flag is set before the value, but both are set in the same case,
                            // so they never disagree after parsing.
                            message.has_round_count = true;
                            message.round_count =   value_18 ;
                            break;
                        case 19: 
                             if(wireType != WireType.Length_delimited) { 
                                 Debug.LogError("error");
                                 break;
                             }
                             int var_leng_19 = ProtoBasic.GetVarintDataLeng(buf,pos);
                             int length_19 = ProtoBasic.GetInt(buf,pos);
                             pos += var_leng_19;
                             // PlayingData.ParseFrom is limited to length_19 bytes, and pos then
                             // skips the whole slice.
                             message.playing_data = PlayingData.ParseFrom(buf, pos,length_19);
                             message.has_playing_data = true;
                             pos += length_19;
                             break;
                         // An unknown field number ends parsing without any log. Later fields in
                         // the window, including any remaining users or lists, stay unset.
                         default:
                             return message;
                    }
                }
                // Reached once pos is at or past offset + size. Because the test uses <, a value
                // that runs past the end also ends the loop here.
                return message;
           } 
 
           /// <summary>
           /// Writes flagged fields with comma-led labels, then every judge and audience member,
           /// then the remaining flagged fields. A table with room_id 2, table_id 7 and nothing
           /// else gives "CTable:room ID:2,table ID:7".
           /// </summary>
           public override string ToString() {
               StringBuilder builder = new  StringBuilder("CTable:");
               if(has_room_id) {
                builder.Append("room ID:");
                builder.Append(room_id);
               }
               if(has_table_id) {
                builder.Append(",table ID:");
                builder.Append(table_id);
               }
               if(has_type) {
                builder.Append(",type:");
                builder.Append(type);
               }
               if(has_player_count) {
                builder.Append(",player count :");
                builder.Append(player_count);
               }
               if(has_target_host) {
                builder.Append(",target host  :");
                builder.Append(target_host);
               }
               if(has_user1) {
                builder.Append(",user1:");
                // has_user1 is public. A caller that sets it without setting user1 makes this line
                // throw NullReferenceException. The same holds for user2 to user4 and for
                // playing_data.
                builder.Append(user1.ToString());
               }
               if(has_user2) {
                builder.Append(",user2:");
                builder.Append(user2.ToString());
               }
               if(has_user3) {
                builder.Append(",user3:");
                builder.Append(user3.ToString());
               }
               if(has_user4) {
                builder.Append(",user4:");
                builder.Append(user4.ToString());
               }
               if(has_team1_host) {
                builder.Append(",team 1 host:");
                builder.Append(team1_host);
               }
               if(has_team2_host) {
                builder.Append(",team 2 host:");
                builder.Append(team2_host);
               }
               if(has_host_team) {
                builder.Append(",host team:");
                builder.Append(host_team);
               }
               if(has_state) {
                builder.Append(",state:");
                builder.Append(state);
               }
               // Judge and audience entries have no leading comma, so each label follows the
               // previous text directly.
               foreach(var item in judges) {
                builder.Append("judge:");
                builder.Append(item.ToString());
                }
                foreach(var item in audience) {
                builder.Append("audience:");
                builder.Append(item.ToString());
                }
               if(has_team1_name) {
                builder.Append(",team1 name:");
                builder.Append(team1_name);
               }
               if(has_team2_name) {
                builder.Append(",team2 name:");
                builder.Append(team2_name);
               }
               if(has_round_count) {
                builder.Append(",round count:");
                builder.Append(round_count);
               }
               if(has_playing_data) {
                builder.Append(",playing data:");
                // Runs only when has_playing_data is set, which ParseFrom sets only after
                // assigning playing_data.
                builder.Append(playing_data.ToString());
               }
                return builder.ToString();
           }
    }
}
