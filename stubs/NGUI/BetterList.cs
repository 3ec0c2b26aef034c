// Stands in for NGUI 2.x BetterList<T>: a growable list that NGUI hands out (UIAtlas.GetListOfSprites).
using System.Collections.Generic;

public class BetterList<T>
{
	List<T> items = new List<T>();

	public int size { get { return items.Count; } }

	public T this[int i] { get { return items[i]; } set { items[i] = value; } }

	public void Add (T item) { items.Add(item); }

	public IEnumerator<T> GetEnumerator () { return items.GetEnumerator(); }
}
