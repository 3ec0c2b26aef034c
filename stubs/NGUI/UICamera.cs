// Stands in for NGUI 2.x UICamera: the camera that sends input events to the widgets on the layers
// in its eventReceiverMask, and the object that has the keyboard's focus.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static List<UICamera> mList = new List<UICamera>();
	static GameObject mSel;

	/// <summary>
	/// Layers whose widgets this camera serves, one bit per layer.
	/// </summary>
	public int eventReceiverMask = -1;

	/// <summary>
	/// The object with the input focus: the old one gets OnSelect(false), the new one OnSelect(true).
	/// </summary>
	static public GameObject selectedObject
	{
		get { return mSel; }
		set
		{
			if (mSel == value) return;
			if (mSel != null) mSel.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			mSel = value;
			if (mSel != null) mSel.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Awake () { mList.Add(this); }

	void OnDestroy () { mList.Remove(this); }

	/// <summary>
	/// The first camera serving that layer, or null.
	/// </summary>
	static public UICamera FindCameraForLayer (int layer)
	{
		int layerMask = 1 << layer;
		foreach (UICamera cam in mList)
		{
			if (cam != null && (cam.eventReceiverMask & layerMask) != 0) return cam;
		}
		return null;
	}
}
