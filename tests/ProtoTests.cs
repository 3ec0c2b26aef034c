/*
 * Checks the protobuf-style wire format. ProtoBasic.EncoderBody builds single tagged fields, Cat
 * joins them into messages, and Fields walks a buffer back into field number, wire type, varint
 * value and body. Message classes are tested in both directions: GetData output is taken apart,
 * and hand-built buffers go through ParseFrom. The tests cover nested and repeated fields, values
 * over 32 bits, negative numbers, fixed-width floats, and what parsers do with an unknown field or
 * a length longer than the slice.
 */
using System.Collections.Generic;
using System.Linq;
using Proto;
using Proto.Basic;
using Proto.Model;
using Xunit;

// The protocol layer: messages through their own GetData / ParseFrom and the Proto.Basic codec.
public class ProtoTests : SceneTest
{
	/// <summary>
	/// Concatenates the encoded fields in argument order, which is the order a parser meets them
	/// in.
	/// </summary>
	static byte[] Cat(params byte[][] parts) { return parts.SelectMany(p => p).ToArray(); }

	// Top-level fields of an encoded message as (field, wire type, varint value or null, body or null).
	static List<(int f, WireType w, long v, byte[] b)> Fields(byte[] buf)
	{
		// Each step reads the header at pos, skips it, then reads a varint.
		var list = new List<(int, WireType, long, byte[])>();
		for (int pos = 0; pos < buf.Length; )
		{
			int f = ProtoBasic.GetFieldNum(buf, pos);
			WireType w = ProtoBasic.GetWireType(buf, pos);
			pos += ProtoBasic.GetHeaderLength(buf, pos);
			int n = ProtoBasic.GetVarintDataLeng(buf, pos);
			// For a length-delimited field this varint is the body length. A string "bob" in field
			// 1, for example, gives header 1 byte, v = 3, then 3 body bytes.
			long v = ProtoBasic.GetLong(buf, pos);
			pos += n;
			byte[] b = null;
			// The body is copied out and skipped, so the next iteration starts on the next header.
			if (w == WireType.Length_delimited) { b = buf.Skip(pos).Take((int)v).ToArray(); pos += (int)v; }
			list.Add((f, w, v, b));
		}
		return list;
	}

	static byte[] User(string username, string nickname)
	{
		// Field 5 is the level, which the login test reads back as 12.
		return Cat(ProtoBasic.EncoderBody(1, username), ProtoBasic.EncoderBody(2, nickname), ProtoBasic.EncoderBody(5, 12));
	}

	[Fact]
	public void HallRequestAndLoginReply()
	{
		var req = Fields(new Proto.FenmeTo.UUserInfo("bob", Proto.FenmeTo.UUserInfo.ATTR_ALL_INFO).GetData());
		Assert.Equal("bob", System.Text.Encoding.UTF8.GetString(req[0].b));
		// ATTR_ALL_INFO is encoded in field 2 as the bytes 1 through 32.
		Assert.Equal(Enumerable.Range(1, 32).Select(i => (byte)i), req[1].b);

		// 7 << 33 needs more than 32 bits, so the room id checks that a long survives the varint.
		byte[] room = Cat(ProtoBasic.EncoderBody(1, 7L << 33), ProtoBasic.EncoderBody(2, "127.0.0.1"));
		byte[] buf = Cat(ProtoBasic.EncoderBody(1, 0), ProtoBasic.EncoderBody(2, User("bob", "小明")), ProtoBasic.EncoderBody(4, room));
		var reply = Proto.FenmeTo.SLoginResult.ParseFrom(buf, 0, buf.Length);
		// Only the fields present in the buffer are marked present.
		Assert.True(reply.has_user && reply.has_room_data && !reply.has_hall_data);
		Assert.Equal("小明", reply.user.nickname);
		Assert.Equal(12, reply.user.level);
		Assert.Equal(7L << 33, reply.room_data.roomid);
		Assert.Equal("127.0.0.1", reply.room_data.game_server_addr);
	}

	[Fact]
	public void GameRequestAndRoomReply()
	{
		var pattern = new CPokerPattern(3, new List<byte> { 5, 18, 44 });
		var req = Fields(new Proto.GUCmd.UChuPai("k1", pattern).GetData());
		// The pattern travels nested in field 2 of the play request and decodes back to the same
		// type and cards.
		var back = CPokerPattern.ParseFrom(req[1].b, 0, req[1].b.Length);
		Assert.Equal(3, back.type);
		Assert.Equal(new byte[] { 5, 18, 44 }, back.pokers);

		byte[] t1 = Cat(ProtoBasic.EncoderBody(2, 11L), ProtoBasic.EncoderBody(10, (int)PokerNumType.PA));
		byte[] t2 = ProtoBasic.EncoderBody(2, 12L);
		// Field 2 repeated twice yields two tables, in the order they were written.
		byte[] buf = Cat(ProtoBasic.EncoderBody(1, 0), ProtoBasic.EncoderBody(2, t1), ProtoBasic.EncoderBody(2, t2));
		var reply = Proto.GUCmd.SShowRoom.ParseFrom(buf, 0, buf.Length);
		Assert.Equal(new long[] { 11, 12 }, reply.tables.Select(t => t.table_id));
		Assert.Equal(PokerNumType.PA, reply.tables[0].team1_host);
	}

	[Fact]
	public void ChatCommandsThroughCmd()
	{
		var voice = new Proto.CUCmd.USendVoiceMsg("me", new List<string> { "a", "b" }, new byte[] { 0, 200, 7 });
		byte[] wire = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.U_SEND_VOICE_MSG, voice.GetData()).GetData();
		var cmd = Proto.CUCmd.Cmd.ParseFrom(wire, 0, wire.Length);
		Assert.Equal(Proto.CUCmd.CmdType.U_SEND_VOICE_MSG, cmd.type);
		var f = Fields(cmd.content);
		// The sender is field 1, each receiver repeats field 2, and the voice bytes are field 3.
		Assert.Equal(new[] { 1, 2, 2, 3 }, f.Select(x => x.f));
		// The byte 200, above 127, passes through the length-delimited body unchanged.
		Assert.Equal(new byte[] { 0, 200, 7 }, f[3].b);

		long ts = 1700000000123L;
		wire = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.S_HB_REQ, new Proto.CUCmd.SHBReq(ts).GetData()).GetData();
		cmd = Proto.CUCmd.Cmd.ParseFrom(wire, 0, wire.Length);
		Assert.Equal(ts, Proto.CUCmd.SHBReq.ParseFrom(cmd.content, 0, cmd.content.Length).timestamp);

		// The speaker count is written as 0 on purpose: has_speaker_left_count is true even for
		// zero.
		byte[] res = Cat(ProtoBasic.EncoderBody(1, (int)ResultType.C_SPEAKER_NOT_ENOUGH), ProtoBasic.EncoderBody(2, 0));
		wire = new Proto.CUCmd.Cmd(Proto.CUCmd.CmdType.S_VOICE_RESULT, res).GetData();
		cmd = Proto.CUCmd.Cmd.ParseFrom(wire, 0, wire.Length);
		var vr = Proto.CUCmd.SVoiceResult.ParseFrom(cmd.content, 0, cmd.content.Length);
		Assert.Equal(ResultType.C_SPEAKER_NOT_ENOUGH, (ResultType)vr.result);
		Assert.True(vr.has_speaker_left_count);
		Assert.Equal(0, vr.speak_left_count);
	}

	[Fact]
	public void TableWithNestedUsersAndLists()
	{
		// The user sits in field 6, team2_host in 11, judges repeat field 14 and team1_name is 16.
		// The table id is above 2^32.
		byte[] buf = Cat(ProtoBasic.EncoderBody(2, 5000000000L), ProtoBasic.EncoderBody(6, User("u1", "甲")),
			ProtoBasic.EncoderBody(11, (int)PokerNumType.P10), ProtoBasic.EncoderBody(14, User("j1", "裁判一")),
			ProtoBasic.EncoderBody(14, User("j2", "裁判二")), ProtoBasic.EncoderBody(16, "红队"));
		var t = CTable.ParseFrom(buf, 0, buf.Length);
		Assert.Equal(5000000000L, t.table_id);
		Assert.Equal("甲", t.user1.nickname);
		Assert.False(t.has_user2);
		Assert.Equal(PokerNumType.P10, t.team2_host);
		Assert.Equal(new[] { "j1", "j2" }, t.judges.Select(u => u.username));
		// Absent repeated fields parse to an empty list, not null.
		Assert.Empty(t.audience);
		Assert.Equal("红队", t.team1_name);
	}

	[Fact]
	public void CodecRules()
	{
		// 300 is binary 10 0101100: the low seven bits 0x2C with the continuation bit become 0xAC,
		// then 0x02. The header 0x08 is field 1 << 3 with wire type 0.
		Assert.Equal(new byte[] { 0x08, 0xAC, 0x02 }, ProtoBasic.EncoderBody(1, 300));
		// A negative int is written as a 10-byte varint, so with the 1-byte header the field takes
		// 11 bytes.
		byte[] neg = ProtoBasic.EncoderBody(1, -2);
		Assert.Equal(11, neg.Length);
		Assert.Equal(10, ProtoBasic.GetVarintDataLeng(neg, 1));
		Assert.Equal(-2, ProtoBasic.GetInt(neg, 1));
		Assert.Equal(10, ProtoBasic.GetBytesArray(-1).Length);
		Assert.Equal((1L << 40) + 5, ProtoBasic.GetLong(ProtoBasic.EncoderBody(1, (1L << 40) + 5), 1));

		byte[] s = ProtoBasic.EncoderBody(20, "掼蛋");
		// Field 20 with wire type 2 gives 20 << 3 | 2 = 162, which is above 127 and so needs a
		// two-byte header.
		Assert.Equal(2, ProtoBasic.GetHeaderLength(s, 0));
		Assert.Equal(20, ProtoBasic.GetFieldNum(s, 0));
		// The length is 6 because each of the two characters is 3 bytes in UTF-8.
		Assert.Equal(6, ProtoBasic.GetInt(s, 2));
		// The string starts at offset 3, after the 2-byte header and the 1-byte length.
		Assert.Equal("掼蛋", ProtoBasic.GetString(s, 3, 6));
		// 0x1A is 3 << 3 | 2, followed by the length 2 and the raw bytes.
		Assert.Equal(new byte[] { 0x1A, 2, 0, 255 }, ProtoBasic.EncoderBody(3, new byte[] { 0, 255 }));

		byte[] d = ProtoBasic.EncoderBody(4, -12.75);
		Assert.Equal(WireType.Bit64, ProtoBasic.GetWireType(d, 0));
		Assert.Equal(-12.75, ProtoBasic.GetDouble(d, 1));
		// A double field is encoded with wire type Bit64 and a float with Bit32.
		Assert.Equal(WireType.Bit32, ProtoBasic.GetWireType(ProtoBasic.EncoderBody(4, 1.5f), 0));
	}

	[Fact]
	public void ParseStopsAtUnknownFieldAndOverlongLength()
	{
		byte[] buf = Cat(ProtoBasic.EncoderBody(1, 3), ProtoBasic.EncoderBody(9, 1), ProtoBasic.EncoderBody(2, 42L));
		// Field 9 is not one this parser knows, so parsing stops there and the user id in field 2
		// after it is never read.
		var r = Proto.PUCmd.SRegisterResult.ParseFrom(buf, 0, buf.Length);
		Assert.Equal(3, r.result);
		Assert.False(r.has_user_id);

		// the name claims 9 bytes, the slice holds 2 of them; the team read before it stays
		byte[] team = Cat(ProtoBasic.EncoderBody(1, 2), new byte[] { 0x12, 9, 0x41, 0x42 });
		// Only team.Length bytes are passed, so the 20 trailing zero bytes lie outside the slice
		// being parsed.
		var tn = Proto.GUCmd.BTeamName.ParseFrom(Cat(team, new byte[20]), 0, team.Length);
		Assert.Equal(2, tn.team);
		Assert.Null(tn.name);

		byte[] cmd = Cat(ProtoBasic.EncoderBody(1, (int)Proto.CUCmd.CmdType.B_TEXT_MSG), new byte[] { 0x12, 50, 1 });
		var c = Proto.CUCmd.Cmd.ParseFrom(cmd, 0, cmd.Length);
		Assert.Equal(Proto.CUCmd.CmdType.B_TEXT_MSG, c.type);
		// The content claims 50 bytes and only 1 follows, so the type is kept and the content is
		// left empty.
		Assert.Empty(c.content);
	}

	[Fact]
	public void ParsersReadEachFieldAsItIsWritten()
	{
		byte[] buf = Cat(ProtoBasic.EncoderBody(1, 3), ProtoBasic.EncoderBody(9, new byte[] { 0x08, 0x07 }));
		// DayCount comes from field 1, and the nested bytes in field 9 do not disturb it.
		Assert.Equal(3, Proto.FenmeTo.DailyLoginReward.ParseFrom(buf, 0, buf.Length).DayCount);

		buf = Cat(ProtoBasic.EncoderBody(1, 0), ProtoBasic.EncoderBody(2, ProtoBasic.EncoderBody(2, 5000000000L)));
		var back = Proto.GUCmd.SBackToTableResult.ParseFrom(buf, 0, buf.Length);
		Assert.True(back.has_table);
		Assert.Equal(5000000000L, back.table.table_id);

		// The fields are written in reverse order, and the address is still read.
		buf = Cat(ProtoBasic.EncoderBody(2, 11142), ProtoBasic.EncoderBody(1, "127.0.0.1"));
		Assert.Equal("127.0.0.1", Proto.FenmeTo.SChatServerAddr.ParseFrom(buf, 0, buf.Length).addr);

		long ms = 1700000000123L;
		buf = new Mail("m1", "a", "b", "t", 0, ms).GetData();
		Assert.Equal(ms, Mail.ParseFrom(buf, 0, buf.Length).time);
		// Created, paid and closed times are fields 10, 11 and 12, each holding millisecond values
		// above 32 bits.
		buf = Cat(ProtoBasic.EncoderBody(10, ms), ProtoBasic.EncoderBody(11, ms + 1), ProtoBasic.EncoderBody(12, ms + 2));
		Trade trade = Trade.ParseFrom(buf, 0, buf.Length);
		Assert.Equal(new[] { ms, ms + 1, ms + 2 }, new[] { trade.created_time, trade.pay_time, trade.closed_time });
	}

	[Fact]
	public void ToStringWithAndWithoutOptionalFields()
	{
		byte[] buf = Cat(ProtoBasic.EncoderBody(1, 0), ProtoBasic.EncoderBody(2, 42L));
		// ToString joins name=value pairs without separators and adds the user id only when it is
		// present.
		Assert.Equal("SRegisterResult:result=0user id=42", Proto.PUCmd.SRegisterResult.ParseFrom(buf, 0, buf.Length).ToString());
		buf = ProtoBasic.EncoderBody(1, 5);
		Assert.Equal("SRegisterResult:result=5", Proto.PUCmd.SRegisterResult.ParseFrom(buf, 0, buf.Length).ToString());

		buf = ProtoBasic.EncoderBody(1, 2);
		// BEscape prints its player and compensation labels even when those fields are absent.
		Assert.StartsWith("BEscape:seat=2player=compensation=", Proto.GUCmd.BEscape.ParseFrom(buf, 0, buf.Length).ToString());
		buf = ProtoBasic.EncoderBody(1, "li");
		Assert.EndsWith("table=", Proto.GUCmd.BRoundEnd.ParseFrom(buf, 0, buf.Length).ToString());
	}

	[Fact]
	public void PayChannelsFollowTheSaleChannel()
	{
		// StartGame is needed so that AnalysisManager.Instance exists.
		StartGame();
		// Availability depends only on the current sale channel. Of the channels tried, web Alipay
		// is offered by just one and the SMS channel by another.
		var web = new PayChannel { pay_channel_id = PayChannel.CHANNEL_WEB_ALIPAY };
		var sms = new PayChannel { pay_channel_id = PayChannel.CHANNEL_WEIYUN_SMS };
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.AppStore;
		Assert.False(web.IsAvailableForThisPlatform);
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Baoruan;
		Assert.False(web.IsAvailableForThisPlatform);
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Suqian;
		Assert.True(web.IsAvailableForThisPlatform);
		Assert.False(sms.IsAvailableForThisPlatform);
		AnalysisManager.Instance.saleChannel = AnalysisManager.SaleChannelName.Wiyun;
		Assert.True(sms.IsAvailableForThisPlatform);
	}
}
