// Stands in for NGUI 2.x UITable: Reposition lays its children out in a grid, `columns` to a row
// (0: all in one row), left to right and downwards, each cell as large as the widgets it holds plus
// padding. Children are taken in name order when `sorted` is set; inactive ones are skipped.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	public int columns = 0;
	public Vector2 padding = Vector2.zero;
	public bool sorted = false;
	public bool hideInactive = true;

	public void Reposition ()
	{
		List<Transform> children = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform child = transform.GetChild(i);
			if (!hideInactive || child.gameObject.activeSelf) children.Add(child);
		}
		if (sorted) children.Sort(delegate(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); });

		float x = 0f, y = 0f, rowHeight = 0f;
		int col = 0;
		foreach (Transform child in children)
		{
			Vector2 size = CellSize(child);
			child.localPosition = new Vector3(x + padding.x, -(y + padding.y), child.localPosition.z);
			x += size.x + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, size.y + padding.y * 2f);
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
