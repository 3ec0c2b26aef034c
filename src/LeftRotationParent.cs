/*
 * Turns this object 90 degrees about Y over 0.3 s shortly after the wind sub-panel state begins,
 * and turns it back when that state ends.
 */
using UnityEngine;

public class LeftRotationParent : MonoBehaviour {
	private int _index = 0;
	private float _timeToTurnTo1;
	private bool _lastInWSP;
	
	void Update ()
	{
		if(StateManager.State is StateManager.WindSubPanel)
		{
			if(!_lastInWSP)
			{
				// Entering the state arms a 0.1 s delay before the turn.
				_timeToTurnTo1 = Time.time + 0.1f;
			}
			else if(_index != 1 && Time.time > _timeToTurnTo1)
			{
				_timeToTurnTo1 = Time.time + 100;
				OnTurn0To1BtnClick();
			}
			_lastInWSP = true;
		}
		else
		{
			// Turns back only if it had turned.
			if(_lastInWSP && _index == 1)
			{
				OnTurn1To0BtnClick();
			}
			_lastInWSP = false;
		}
	}
	
	void OnTurn0To1BtnClick()
	{
		TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(0, 90, 0));
		_index = 1;
	}
	
	void OnTurn1To0BtnClick()
	{
		TweenRotation.Begin(gameObject, 0.3f, Quaternion.Euler(0, 0, 0));
		_index = 0;
	}
}
