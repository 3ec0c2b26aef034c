// Stands in for NGUI 2.x SpringPosition: eases the local position towards target each frame,
// a fixed share a second (NGUI's default strength, 10), and disables itself once there.
using UnityEngine;

public class SpringPosition : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	const float strength = 10f;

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
