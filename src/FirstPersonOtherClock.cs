using UnityEngine;

/// <summary>
/// Start and Update are empty; this class adds no behaviour of its own.
/// </summary>
public class FirstPersonOtherClock : BaseClock
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
}
