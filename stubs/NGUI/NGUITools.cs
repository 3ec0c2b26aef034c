// Stands in for NGUI 2.x NGUITools: the helpers the game calls.
using UnityEngine;

static public class NGUITools
{
	/// <summary>
	/// Shows or hides the object with its children (an inactive parent hides everything below it).
	/// </summary>
	static public void SetActive (GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}
}
