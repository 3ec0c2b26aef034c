namespace UnityEngine
{
	/// <summary>
	/// Small helpers for vectors and colours. Each returns a copy with one part changed; the value
	/// passed in is left as it was.
	/// </summary>
	public static class VectorHelper
	{
		public static Vector3 SetV3X(this Vector3 v, float x)
		{
			return new Vector3(x, v.y, v.z);
		}

		public static Vector3 SetV3Y(this Vector3 v, float y)
		{
			return new Vector3(v.x, y, v.z);
		}

		public static Vector3 SetV3Z(this Vector3 v, float z)
		{
			return new Vector3(v.x, v.y, z);
		}

		/// <summary>
		/// Drops z.
		/// </summary>
		public static Vector2 V3ToV2(this Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public static Vector3 V2ToV3(Vector2 v, float z)
		{
			return new Vector3(v.x, v.y, z);
		}

		public static Color SetAlpha(this Color c, float a)
		{
			return new Color(c.r, c.g, c.b, a);
		}
	}
}
