/*
 * Defines in-game command messages as classes. Classes with only an empty constructor carry no
 * fields and have no encoder. The others encode one or a few numbered fields with
 * ProtoBasic.EncoderBody into a ProtoBuffer and return its bytes from GetData. MCardLayout is the
 * only type here that both encodes and decodes, and its has flags decide which optional field
 * groups are written or were read.
 */
using Proto.Basic;
using Proto.Model;
using System.Collections.Generic;

namespace Proto.GUCmd
{
    /// <summary>
    /// 开局指令
    /// </summary>
    public class JStartRound
    {
        /// <summary>
        /// Has no fields and no GetData, so the message is identified by its type alone.
        /// </summary>
        public JStartRound() { }
    }

    /// <summary>
    /// 开始抢头游,or 开始出牌
    /// </summary>
    public class JStartChupai
    {
        public JStartChupai() { }
    }
        
    public class MCardLayout
    {
        /// <summary>
        /// GetData writes this as field 1 every time, whatever the flags say.
        /// </summary>
        public int seat;
        /// <summary>
        /// hasChosenCards and hasChuCards decide whether fields 3 and 4 are written. The
        /// constructors that take those lists set the flags true even for an empty list, and
        /// ParseFrom sets them when the field arrives.
        /// </summary>
        public bool hasChosenCards = false;
        public bool hasChuCards = false;

        /// <summary>
        /// cardColumns
        /// </summary>
        public List<List<byte>> card_columns = new List<List<byte>>();

        /// <summary>
        /// chosen_card
        /// </summary>
        public List<byte> chosen_cards = new List<byte>();

        /// <summary>
        /// Written as field 4 only when hasChuCards is true.
        /// </summary>
        public List<byte> chu_cards = new List<byte>();

        /// <summary>
        /// jin_or_huan, toSeat and gongCard travel as one group: GetData writes fields 5, 6 and 7
        /// only when hasJinOrHuan is true. ParseFrom sets that flag only on field 5 and stores
        /// fields 6 and 7 whether or not field 5 came.
        /// </summary>
        public int jin_or_huan;
        public bool hasJinOrHuan = false;
        public int toSeat;
        public byte gongCard;
    

        /// <summary>
        /// Leaves card_columns, chosen_cards and chu_cards as the empty lists from their
        /// initializers, and ParseFrom appends into them.
        /// </summary>
        public MCardLayout() { }

        public MCardLayout(int seat)
        {
            this.seat = seat;
        }

        public MCardLayout(int seat, List<List<byte>> card_columns)
        {
            this.seat = seat;
            // The caller's list reference is stored, not copied, so later changes to that list
            // show up in GetData.
            this.card_columns = card_columns;
        }
        public MCardLayout(int seat, List<List<byte>> card_columns, List<byte> chosenCards)
        {
            this.seat = seat;
            this.card_columns = card_columns;
            this.chosen_cards = chosenCards;
            this.hasChosenCards = true;
        }

        public MCardLayout(int seat, List<List<byte>> card_columns, List<byte> chosenCards, List<byte> chuCards)
        {
            this.seat = seat;
            this.card_columns = card_columns;
            this.chosen_cards = chosenCards;
            this.hasChosenCards = true;
            this.chu_cards = chuCards;
            this.hasChuCards = true;
        }

        /// <summary>
        /// Sets the chosen-card group and the jin_or_huan group but not chu_cards, so GetData
        /// writes fields 1, 2, 3, 5, 6 and 7.
        /// </summary>
        public MCardLayout(int seat, List<List<byte>> card_columns, List<byte> chosenCards, int jinOrHuan, int toseat, byte gongcard)
        {
            this.seat = seat;
            this.card_columns = card_columns;
            this.chosen_cards = chosenCards;
            this.hasChosenCards = true;

            this.jin_or_huan = jinOrHuan;
            this.hasJinOrHuan = true;
            this.toSeat = toseat;
            this.gongCard = gongcard;
        }

        /// <summary>
        /// Writes fields in number order: seat first, then one field 2 per column, then the
        /// optional groups. Three columns therefore give three field 2 entries, which ParseFrom
        /// reads back as three lists. Each column and card list is sent as its raw bytes.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.seat));
            foreach (List<byte> item in this.card_columns)
            {
                buf.AddBytes(ProtoBasic.EncoderBody(2, item.ToArray()));
            }

            if (hasChosenCards)
                buf.AddBytes(ProtoBasic.EncoderBody(3, this.chosen_cards.ToArray()));

            if (hasChuCards)
                buf.AddBytes(ProtoBasic.EncoderBody(4, this.chu_cards.ToArray()));

            if (hasJinOrHuan)
            {
                buf.AddBytes(ProtoBasic.EncoderBody(5, this.jin_or_huan));
                buf.AddBytes(ProtoBasic.EncoderBody(6, this.toSeat));
                // The byte card is widened to int so it is encoded like the other integer fields,
                // and ParseFrom narrows it back with a byte cast.
                buf.AddBytes(ProtoBasic.EncoderBody(7, (int)this.gongCard));
            }
            return buf.GetData();
        }

        /// <summary>
        /// Ignores the wire type. It finds how many bytes a varint took by re-encoding the decoded
        /// value with GetBytesArray and taking that array's length. Byte-list fields use their
        /// length prefix as the card count and copy that many raw bytes. Example: a field 2 whose
        /// prefix holds 3 becomes one column of the next three bytes, and the cursor moves past the
        /// prefix and those three bytes.
        /// </summary>
        public static MCardLayout ParseFrom(byte[] buf, int offset, int size)
        {
            MCardLayout layout = new MCardLayout();
            int addr = offset;
            while (addr < offset + size)
            {
                int field_num = ProtoBasic.GetFieldNum(buf, addr);
                int header_length = ProtoBasic.GetHeaderLength(buf, addr);

                addr += header_length;
                switch (field_num)
                {
                case 0x01://seat
                    {
                        int seat = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(seat).Length;

                        layout.seat = seat;

                        addr += varintData_length;
                    } break;
                case 0x02://cardColumns
                    {
                        int column_card_num = ProtoBasic.GetInt(buf, addr);//注意，变成了表示数量，而不是这个int的长度。
                        int varintData_length = ProtoBasic.GetBytesArray(column_card_num).Length;
                        addr += varintData_length;

                        List<byte> card_columns_array = new List<byte>();//次中存的是byte 不是int
                        for (int i = 0; i < column_card_num; i++)
                        {
                            // Each card is one byte copied straight from the buffer, with no
                            // decoding per card.
                            card_columns_array.Add(buf[addr + i]);
                        }
                        // Each field 2 adds a new column, so the columns keep the order in which
                        // they appear in the buffer.
                        layout.card_columns.Add(card_columns_array);
                        addr += column_card_num;

                    } break;
                case 0x03://chosenCards
                    {
                        int chosen_card_num = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(chosen_card_num).Length;
                        addr += varintData_length;

                        for (int i = 0; i < chosen_card_num;i++ )
                        {
                            layout.chosen_cards.Add(buf[addr + i]);
                        }
                        layout.hasChosenCards = true;
                        addr += chosen_card_num;
                    } break;
                case 0x04:
                    {
                        int chu_card_num = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(chu_card_num).Length;
                        addr += varintData_length;

                        for (int i = 0; i < chu_card_num; i++)
                        {
                            layout.chu_cards.Add(buf[addr + i]);
                        }
                        layout.hasChuCards = true;
                        addr += chu_card_num;
                    } break;
                case 0x05:
                    {
                        int val = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(val).Length;
                        addr += varintData_length;

                        layout.jin_or_huan = val;
                        layout.hasJinOrHuan = true;
                    } break;
                case 0x06:
                    {
                        int val = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(val).Length;
                        addr += varintData_length;

                        layout.toSeat = val;
                    } break;
                case 0x07:
                    {
                        int val = ProtoBasic.GetInt(buf, addr);
                        int varintData_length = ProtoBasic.GetBytesArray(val).Length;
                        addr += varintData_length;

                        layout.gongCard = (byte)val;
                    } break;
                default:
                    {
                        // Any field number outside 1 to 7 returns the layout as read so far, and
                        // the rest of the span is left unread.
                        return layout;
                    }

                }
            }

            return layout;
        }
    }

    /// <summary>
    /// 游戏结束
    /// </summary>
    public class JStopGame
    {
        public JStopGame() { }
    }

    public class JPauseGame
    {
        public JPauseGame() { }
    }

    public class JRecoverData
    {
        public JRecoverData() { }
    }

    public class JSetTeamName
    {
        public int team;
        public string name;
        public JSetTeamName(int team,string name)
        {
            this.team = team;
            this.name = name;
        }

        /// <summary>
        /// Always writes both fields: team as field 1 and name as field 2 text.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.team));
            buf.AddBytes(ProtoBasic.EncoderBody(2, this.name));

            return buf.GetData();
        }
    }

    public class JEndGame
    {
        public JEndGame() { }
    }

    public class JSwitchCamera
    {
        public int seat;

        public JSwitchCamera(int seat)
        {
            this.seat = seat;
        }

        /// <summary>
        /// The seat is the only field and is written as number 1.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.seat));

            return buf.GetData();
        }
    }

    public class UPokerPeeper
    {
        public int seat;//观察哪一家的牌
        public UPokerPeeper(int seat)
        {
            this.seat = seat;
        }

        /// <summary>
        /// Uses the same one-field encoding as JSwitchCamera and UClosePokerPeeper, with the seat
        /// as field 1.
        /// </summary>
        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.seat));

            return buf.GetData();
        }

    }

    public class UClosePokerPeeper
    {
        public int seat;
        public UClosePokerPeeper(int seat)
        {
            this.seat = seat;
        }

        public byte[] GetData()
        {
            ProtoBuffer buf = new ProtoBuffer();
            buf.AddBytes(ProtoBasic.EncoderBody(1, this.seat));

            return buf.GetData();
        }
    }

    public class UPokerRecorder
    {
        /// <summary>
        /// UPokerRecorder and UClosePokerRecorder carry no fields and have no encoder.
        /// </summary>
        public UPokerRecorder() { }
    }

    public class UClosePokerRecorder
    {
        public UClosePokerRecorder() { }
    }
}
