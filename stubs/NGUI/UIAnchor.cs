// Stands in for NGUI 2.x UIAnchor: keeps its object at a side of the screen each frame. The screen
// is screenSize pixels centred on the anchor's parent (the UI root, where the UI camera looks).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 screenSize = new Vector2(960f, 640f);

	void Update ()
	{
		float x = 0f, y = 0f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = -0.5f;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) x = 0.5f;
		if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 0.5f;
		else if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = -0.5f;

		transform.localPosition = new Vector3((x + relativeOffset.x) * screenSize.x, (y + relativeOffset.y) * screenSize.y, transform.localPosition.z);
	}
}
