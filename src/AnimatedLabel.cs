using UnityEngine;

/// <summary>
/// A label that shows its texts one after another, each for timePerPhase seconds, starting again
/// after the last. With no texts it shows nothing.
/// </summary>
public class AnimatedLabel : MonoBehaviour
{
    public UILabel label;
    public string[] texts = new string[0];
    public float timePerPhase = 5;

    private int curIndex;
    private float nextPhaseTime;

    void Awake()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
    }

    /// <summary>
    /// Shows texts[index] (wrapped into range) at once; the next one follows timePerPhase seconds
    /// later.
    /// </summary>
    public void RefreshNow(int index)
    {
        nextPhaseTime = Time.time + timePerPhase;
        if (texts == null || texts.Length == 0)
        {
            curIndex = 0;
            label.text = string.Empty;
            return;
        }
        curIndex = ((index % texts.Length) + texts.Length) % texts.Length;
        label.text = texts[curIndex];
    }

    void Update()
    {
        if (Time.time >= nextPhaseTime)
        {
            RefreshNow(curIndex + 1);
        }
    }
}
