using System.IO;
using Proto.Basic;
using UnityEngine;

/// <summary>
/// How a Cmd travels on a socket, the same for the hall, game and chat protocols: a 4-byte
/// big-endian length, then that many bytes of the Cmd (its GetData()). The client connection and
/// the stand-in servers both read and write through here. The Cmd itself (field 1 its type,
/// field 2 the message's bytes) is the same for the three too: their Cmd classes encode and parse
/// it through EncodeCmd / ParseCmd.
/// </summary>
public static class CmdFraming {
	public const int HEADER_LENGTH = 4;
	/// <summary>
	/// A longer frame means the stream is out of step (or not ours): the reader gives up on it.
	/// Voice messages are the largest Cmds, a few KB each.
	/// </summary>
	public const int MAX_CMD_LENGTH = 4 * 1024 * 1024;

	/// <summary>
	/// The length prefix and the Cmd in one array, so one Write sends the whole frame.
	/// </summary>
	private static byte[] Pack(byte[] cmd) {
		if (cmd == null) {
			cmd = new byte[0];
		}
		byte[] frame = new byte[HEADER_LENGTH + cmd.Length];
		frame[0] = (byte)(cmd.Length >> 24);
		frame[1] = (byte)(cmd.Length >> 16);
		frame[2] = (byte)(cmd.Length >> 8);
		frame[3] = (byte)cmd.Length;
		System.Array.Copy(cmd, 0, frame, HEADER_LENGTH, cmd.Length);
		return frame;
	}

	public static void Write(Stream stream, byte[] cmd) {
		byte[] frame = Pack(cmd);
		stream.Write(frame, 0, frame.Length);
		stream.Flush();
	}

	/// <summary>
	/// Blocks until a whole Cmd has arrived. Returns null when the stream ends cleanly between two
	/// frames; a stream that ends inside a frame, or a length out of range, throws IOException.
	/// </summary>
	public static byte[] Read(Stream stream) {
		byte[] header = new byte[HEADER_LENGTH];
		if (!ReadFully(stream, header, true)) {
			return null;
		}
		int length = (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
		if (length < 0 || length > MAX_CMD_LENGTH) {
			throw new IOException("bad cmd length " + length);
		}
		byte[] cmd = new byte[length];
		ReadFully(stream, cmd, false);
		return cmd;
	}

	/// <summary>
	/// False only when the stream ends before the first byte and that is allowed.
	/// </summary>
	private static bool ReadFully(Stream stream, byte[] buf, bool mayEndBefore) {
		int got = 0;
		while (got < buf.Length) {
			int n = stream.Read(buf, got, buf.Length - got);
			if (n <= 0) {
				if (got == 0 && mayEndBefore) {
					return false;
				}
				throw new IOException("stream ended inside a cmd");
			}
			got += n;
		}
		return true;
	}

	/// <summary>
	/// A Cmd's bytes: field 1 the type, field 2 the message's bytes.
	/// </summary>
	public static byte[] EncodeCmd(int type, byte[] content) {
		ProtoBuffer buf = new ProtoBuffer();
		buf.AddBytes(ProtoBasic.EncoderBody(1, type));
		buf.AddBytes(ProtoBasic.EncoderBody(2, content));
		return buf.GetData();
	}

	/// <summary>
	/// Reads a Cmd's type and message bytes from buf[offset, offset + size). Stops at an unknown
	/// field number or at a length that runs past the slice, keeping what was read; a missing type
	/// is 0, missing content null (the Cmd makes it an empty array).
	/// </summary>
	public static void ParseCmd(byte[] buf, int offset, int size, out int type, out byte[] content) {
		type = 0;
		content = null;
		int end = offset + size;
		while (offset < end) {
			int field_leng = ProtoBasic.GetHeaderLength(buf, offset);
			int fieldnum = ProtoBasic.GetFieldNum(buf, offset);
			WireType wire_type = ProtoBasic.GetWireType(buf, offset);
			offset += field_leng;

			switch (fieldnum) {
			case 1:
				if (wire_type == WireType.Varint) {
					int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
					type = ProtoBasic.GetInt(buf, offset);
					offset += varint_leng;
				} else {
					Debug.LogError("error");
				}
				break;
			case 2:
				if (wire_type == WireType.Length_delimited) {
					int varint_leng = ProtoBasic.GetVarintDataLeng(buf, offset);
					int value = ProtoBasic.GetInt(buf, offset);
					offset += varint_leng;
					if (value < 0 || value > end - offset) return;
					content = new byte[value];
					System.Array.Copy(buf, offset, content, 0, value);
					offset += value;
				} else {
					Debug.LogError("error");
				}
				break;
			default:
				return;
			}
		}
	}
}
