/*
 * Forwards vector helpers under the Common.Utils namespace to UnityEngine.VectorHelper; Utils
 * itself declares no members.
 */
using UnityEngine;

namespace Common.Utils
{
	/// <summary>
	/// 通用小工具（游戏面板以别名引用，目前没有用到的成员）。
	/// </summary>
	public static class Utils
	{
	}

	/// <summary>
	/// 向量小工具（游戏面板以别名引用）：返回改了一个分量的副本，传入的值不变；做法在 UnityEngine.VectorHelper。
	/// </summary>
	public static class VectorHelper
	{
		public static Vector3 SetV3Z(Vector3 v, float z)
		{
			// Fully qualified because a bare VectorHelper here would resolve to this class and
			// call itself forever.
			return UnityEngine.VectorHelper.SetV3Z(v, z);
		}
	}
}
