using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A list shown in pages under this object: each page holds rows x columns cells of cellSize,
/// filled row by row, and the pages sit side by side pageWidth apart. The object sits in a draggable
/// panel, so the player drags from page to page.
/// </summary>
public class UIPageSystem : MonoBehaviour
{
	public int rows = 3;
	public int columns = 4;
	public Vector2 cellSize = new Vector2(100, 50);
	public float pageWidth = 400;

	List<GameObject> elements = new List<GameObject>();
	Vector3 firstPagePosition;

	void Awake()
	{
		firstPagePosition = transform.localPosition;
	}

	public void AddElement(GameObject element)
	{
		PutElement(elements.Count, element);
	}

	/// <summary>
	/// Puts the element into slot index; an element already there is destroyed. Slots skipped on the
	/// way stay empty.
	/// </summary>
	public void PutElement(int index, GameObject element)
	{
		while (elements.Count <= index)
		{
			elements.Add(null);
		}
		if (elements[index] && elements[index] != element)
		{
			Destroy(elements[index]);
		}
		elements[index] = element;
		element.transform.parent = transform;
		element.transform.localPosition = GetSlotPosition(index);
		element.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Destroys the elements from slot index on; the list then ends there.
	/// </summary>
	public void ClearTail(int index)
	{
		for (int i = index; i < elements.Count; i++)
		{
			if (elements[i])
			{
				Destroy(elements[i]);
			}
		}
		if (index < elements.Count)
		{
			elements.RemoveRange(index, elements.Count - index);
		}
	}

	/// <summary>
	/// Back to the first page.
	/// </summary>
	public void Reset()
	{
		transform.localPosition = firstPagePosition;
	}

	Vector3 GetSlotPosition(int index)
	{
		int perPage = rows * columns;
		int page = index / perPage;
		int cell = index % perPage;
		return new Vector3(page * pageWidth + (cell % columns) * cellSize.x, -(cell / columns) * cellSize.y, 0);
	}
} // end of class UIPageSystem
