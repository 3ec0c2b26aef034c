// Stands in for NGUI 2.x UIPanel, UIDraggablePanel and UIDragPanelContents.
using UnityEngine;

/// <summary>
/// The root of a group of widgets drawn together; it holds nothing the game reads.
/// </summary>
public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// A panel whose contents scroll: Scroll (the mouse wheel) moves it along `scale`, 100 pixels a unit
/// (NGUI's scroll wheel factor, 0.25, of 400 pixels).
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(0f, 1f, 0f);

	const float pixelsPerScroll = 0.25f * 400f;

	public void Scroll (float delta)
	{
		if (!enabled || !gameObject.activeSelf) return;
		transform.localPosition += scale * (-delta * pixelsPerScroll);
	}
}

/// <summary>
/// Put on the widgets inside a draggable panel; it holds nothing the game reads.
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
}
