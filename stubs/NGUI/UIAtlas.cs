// Stands in for NGUI 2.x UIAtlas: a set of named sprites with their rectangles in the atlas texture.
// The sprites are registered by the host (or a test) in spriteList, as the atlas prefab would hold them.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	[System.Serializable]
	public class Sprite
	{
		public string name;
		public Rect outer;

		public Sprite (string name, float width, float height)
		{
			this.name = name;
			outer = new Rect(0f, 0f, width, height);
		}
	}

	public List<Sprite> spriteList = new List<Sprite>();

	/// <summary>
	/// The sprite with that name, or null (logged) when the atlas has none.
	/// </summary>
	public Sprite GetSprite (string name)
	{
		if (!string.IsNullOrEmpty(name))
		{
			foreach (Sprite s in spriteList)
			{
				if (s.name == name) return s;
			}
			Debug.LogWarning("Unable to find the sprite '" + name + "' in atlas " + this.name);
		}
		return null;
	}

	/// <summary>
	/// The names of all sprites, sorted as NGUI sorts them.
	/// </summary>
	public BetterList<string> GetListOfSprites ()
	{
		List<string> names = new List<string>();
		foreach (Sprite s in spriteList) names.Add(s.name);
		names.Sort(System.StringComparer.Ordinal);
		BetterList<string> list = new BetterList<string>();
		foreach (string n in names) list.Add(n);
		return list;
	}
}
