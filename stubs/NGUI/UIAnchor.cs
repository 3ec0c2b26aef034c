// Stands in for NGUI 2.x UIAnchor: keeps its object at the bottom or the centre of the screen each
// frame. The screen is 960 x 640 pixels centred on the anchor's parent (the UI root, where the UI
// camera looks).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public enum Side { Bottom, Center }

	public Side side = Side.Center;

	const float screenHeight = 640f;

	void Update ()
	{
		float y = (side == Side.Bottom) ? -0.5f * screenHeight : 0f;
		transform.localPosition = new Vector3(0f, y, transform.localPosition.z);
	}
}
