/*
 * Controls a scene-wide loading mask that blocks input with a collider while a tween shows it.
 * StartLoading turns the mask on and schedules EndLoading as a timeout, and EndLoading turns it
 * off.
 */
using UnityEngine;

public class LoadingMaskPanel : MonoBehaviour {
	
	static LoadingMaskPanel instance;
	public static LoadingMaskPanel Instance {
		get {
			return instance;
		}
		private set {
            // Assigning null only logs an error; the reference is still overwritten.
            if (value == null) {
                Debug.LogError("can't delete LoadingMaskPanel instance!");
            }
			if(instance != null) {
				Debug.LogError("more than 1 LoadingMaskPanel instance now!");
			}
			instance = value;
		}
	}
	
	void Awake() {
		Instance = this;
	}
	
	void Start() {
		// Starts hidden, with input unblocked.
		EndLoading();
	}
	
	public UIButtonTween uiBtnTwn;
	public Collider inputMaskCldr;
	
	public void StartLoading() {
		StartLoading(15);
	}
	/// <summary>
	/// Restarting the timer means repeated calls extend the mask to maxTime from the latest call;
	/// the parameterless overload uses 15 seconds.
	/// </summary>
	public void StartLoading(float maxTime) {
		inputMaskCldr.enabled = true;
		uiBtnTwn.Play(true);
		CancelInvoke("EndLoading");
		Invoke("EndLoading", maxTime);
	}
	public void EndLoading() {
		inputMaskCldr.enabled = false;
		uiBtnTwn.Play(false);
	}
}
