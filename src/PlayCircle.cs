using UnityEngine;
using Proto.GameUniversalCmd;

/// <summary>
/// Start and Update are empty, so this component adds no behaviour.
/// </summary>
public class PlayCircle : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{	
	}	
} // end of class PlayCircle
