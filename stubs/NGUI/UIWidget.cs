// Stands in for NGUI 2.x UIWidget and the widget kinds without text or sprites (UITexture).
// Nothing is drawn: a widget keeps what it would draw with (colour, pivot, size).
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
	public enum Pivot { Left, Center, Right }

	[SerializeField] Color mColor = Color.white;
	[SerializeField] Pivot mPivot = Pivot.Center;

	public Color color { get { return mColor; } set { mColor = value; } }

	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }

	/// <summary>
	/// The widget's size before its transform's scale: 1 x 1 for a widget whose scale is its size.
	/// </summary>
	public virtual Vector2 relativeSize { get { return Vector2.one; } }

	/// <summary>
	/// Snaps position and scale to whole pixels.
	/// </summary>
	public virtual void MakePixelPerfect ()
	{
		SnapToPixels();
	}

	protected void SnapToPixels ()
	{
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
		Vector3 scale = transform.localScale;
		transform.localScale = new Vector3(Mathf.Round(scale.x), Mathf.Round(scale.y), 1f);
	}
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;

	public Material material { get { return mMat; } set { mMat = value; } }
}
