// Stands in for NGUI 2.x BetterList<T>: a growable list that NGUI hands out (UIAtlas.GetListOfSprites).
using System.Collections.Generic;

public class BetterList<T>
{
	List<T> items = new List<T>();

	public void Add (T item) { items.Add(item); }

	public IEnumerator<T> GetEnumerator () { return items.GetEnumerator(); }
}
