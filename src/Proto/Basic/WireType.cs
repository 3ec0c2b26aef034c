namespace Proto.Basic
{
	/// <summary>
	/// 字段头的低 3 位：protobuf 的线上类型。
	/// Varint 与 Variant、Length_delimited 与 Length 是同一个值的两个名字（旧文件两种都用）。
	/// </summary>
	public enum WireType
	{
		Varint = 0,
		Variant = 0,
		Bit64 = 1,
		Length_delimited = 2,
		Length = 2,
		Start_group = 3,
		End_group = 4,
		Bit32 = 5,
	}
}
