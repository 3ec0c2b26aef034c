// Stands in for NGUI 2.x UICheckbox, UIInput and UISlider: the controls whose state the game reads
// and sets.
using UnityEngine;

/// <summary>
/// A toggle: a click flips isChecked, and eventReceiver gets functionName with the new state.
/// Under a radioButtonRoot, ticking one unticks the other checkboxes under that root, and a click
/// leaves a ticked one ticked.
/// </summary>
public class UICheckbox : MonoBehaviour
{
	public Transform radioButtonRoot;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	[SerializeField] bool mChecked = true;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (mChecked != value) Set(value); }
	}

	void OnClick ()
	{
		if (enabled && (radioButtonRoot == null || !mChecked)) isChecked = !isChecked;
	}

	void Set (bool state)
	{
		if (state && radioButtonRoot != null)
		{
			foreach (UICheckbox other in radioButtonRoot.GetComponentsInChildren<UICheckbox>())
			{
				if (other != this) other.isChecked = false;
			}
		}
		mChecked = state;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, state, SendMessageOptions.DontRequireReceiver);
		}
	}
}

/// <summary>
/// A text field: its text is shown on its label.
/// </summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (label != null) label.text = mText;
		}
	}
}

/// <summary>
/// A progress bar: sliderValue (0 to 1) stretches the foreground over fullSize.
/// </summary>
public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Vector2 fullSize = Vector2.zero;

	[SerializeField] float rawValue = 1f;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			rawValue = Mathf.Clamp01(value);
			if (foreground != null)
			{
				Vector3 scale = foreground.localScale;
				foreground.localScale = new Vector3(fullSize.x * rawValue, scale.y, scale.z);
			}
		}
	}
}
