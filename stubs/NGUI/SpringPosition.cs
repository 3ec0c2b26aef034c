// Stands in for NGUI 2.x SpringPosition: eases the local position towards target each frame,
// faster the higher the strength, and disables itself once there.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update ()
	{
		Vector3 pos = transform.localPosition;
		float step = 1f - (float)System.Math.Exp(-strength * Time.deltaTime);
		pos = pos + (target - pos) * step;
		if ((target - pos).magnitude < 0.001f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
