// Stands in for NGUI 2.x UISprite and UISlicedSprite: a sprite named in an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	/// <summary>
	/// The atlas entry for spriteName, or null when there is no atlas or no such sprite.
	/// </summary>
	public UIAtlas.Sprite sprite
	{
		get { return (mAtlas != null) ? mAtlas.GetSprite(mSpriteName) : null; }
	}

	/// <summary>
	/// Scales the sprite to its size in the atlas, one texel to one pixel.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		UIAtlas.Sprite sp = sprite;
		if (sp != null) transform.localScale = new Vector3(sp.outer.width, sp.outer.height, 1f);
		SnapToPixels();
	}
}

/// <summary>
/// A sprite drawn in nine slices, so its localScale may be any size without stretching its border.
/// </summary>
public class UISlicedSprite : UISprite
{
	/// <summary>
	/// Keeps the size it was given, snapped to whole pixels.
	/// </summary>
	public override void MakePixelPerfect ()
	{
		SnapToPixels();
	}
}
