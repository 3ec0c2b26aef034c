namespace Proto.Basic
{
	/// <summary>
	/// 字段头的低 3 位：protobuf 的线上类型。
	/// </summary>
	public enum WireType
	{
		Varint = 0,
		Bit64 = 1,
		Length_delimited = 2,
		Start_group = 3,
		End_group = 4,
		Bit32 = 5,
	}
}
