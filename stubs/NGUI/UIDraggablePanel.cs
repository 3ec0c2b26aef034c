// Stands in for NGUI 2.x UIPanel, UIDraggablePanel and UIDragPanelContents.
using UnityEngine;

/// <summary>
/// The root of a group of widgets drawn together; it holds nothing the game reads.
/// </summary>
public class UIPanel : MonoBehaviour
{
}

/// <summary>
/// A panel whose contents scroll: Scroll (the mouse wheel) and Drag move it along `scale`.
/// </summary>
public class UIDraggablePanel : MonoBehaviour
{
	public Vector3 scale = new Vector3(0f, 1f, 0f);
	public float scrollWheelFactor = 0.25f;

	/// <summary>
	/// Pixels moved per unit of scrollWheelFactor * delta.
	/// </summary>
	public float pixelsPerScroll = 400f;

	public void Scroll (float delta)
	{
		if (!enabled || !gameObject.activeSelf) return;
		MoveRelative(scale * (-delta * scrollWheelFactor * pixelsPerScroll));
	}

	public void Drag (Vector2 delta)
	{
		if (!enabled) return;
		MoveRelative(new Vector3(delta.x * scale.x, delta.y * scale.y, 0f));
	}

	void MoveRelative (Vector3 offset)
	{
		transform.localPosition += offset;
	}
}

/// <summary>
/// Put on the widgets inside a draggable panel: dragging them drags the panel.
/// </summary>
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnDrag (Vector2 delta)
	{
		if (enabled && draggablePanel != null) draggablePanel.Drag(delta);
	}
}
