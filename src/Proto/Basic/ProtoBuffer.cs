using System.Collections.Generic;

namespace Proto.Basic
{
	/// <summary>
	/// 拼装一条消息：依次追加已编码好的字段，最后取出整段字节。
	/// </summary>
	public class ProtoBuffer
	{
		private List<byte> data = new List<byte>();

		public ProtoBuffer()
		{
		}

		/// <summary>
		/// null 不追加任何字节。
		/// </summary>
		public void AddBytes(byte[] bytes)
		{
			if (bytes != null)
			{
				data.AddRange(bytes);
			}
		}

		/// <summary>
		/// 每次返回新数组，之后再 AddBytes 不会改动已取出的数据。
		/// </summary>
		public byte[] GetData()
		{
			return data.ToArray();
		}
	}
}
