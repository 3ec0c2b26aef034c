// Stands in for NGUI 2.x UITable: Reposition lays its active children out in a grid, `columns` to a
// row (0: all in one row), left to right and downwards, each cell as large as the widgets it holds.
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;

	public void Reposition ()
	{
		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform child in transform)
		{
			if (!child.gameObject.activeSelf) continue;
			Vector2 size = CellSize(child);
			child.localPosition = new Vector3(x, -y, child.localPosition.z);
			x += size.x;
			rowHeight = Mathf.Max(rowHeight, size.y);
			if (columns > 0 && ++col >= columns)
			{
				col = 0;
				x = 0f;
				y += rowHeight;
				rowHeight = 0f;
			}
		}
	}

	/// <summary>
	/// The largest widget under the child, in the child's own units.
	/// </summary>
	static Vector2 CellSize (Transform child)
	{
		Vector2 size = Vector2.zero;
		foreach (UIWidget w in child.GetComponentsInChildren<UIWidget>())
		{
			Vector3 scale = w.transform.localScale;
			Vector2 rel = w.relativeSize;
			size.x = Mathf.Max(size.x, Mathf.Abs(rel.x * scale.x));
			size.y = Mathf.Max(size.y, Mathf.Abs(rel.y * scale.y));
		}
		return size;
	}
}
