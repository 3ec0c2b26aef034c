/*
 * Holds one privacy row's drag contents, labels and input, and lets callers remove the input or
 * the bottom label.
 */
using UnityEngine;

public class PrivacyInfoSlot : MonoBehaviour
{
	public UIDragPanelContents dragContent;
	public UILabel leftLabel;
	public UILabel bottomLabel;
	public UIInput rightInput;
	
	public void DestroyRightInput ()
	{
		Destroy (rightInput.gameObject);
	}
	
	public void DestroyBottomLabel ()
	{
		// Destroyed immediately, so layout code running later in the same frame no longer sees the
		// label.
		DestroyImmediate (bottomLabel.gameObject);
	}
}
