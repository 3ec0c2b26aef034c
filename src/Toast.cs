/*
 * A single on-screen message that sizes its frame to its text, stays for a set time and then
 * starts its hide tween. ShowToast lays out the label and frame, resets all child tweens to fully
 * visible and schedules _DisplayToast. PromptToFade lets a newer toast move that moment earlier.
 * previousToast links each toast to the one shown before it, forming the chain ToastPanel walks
 * when stacking. The static helpers forward to ToastPanel when it exists; otherwise they return
 * null or do nothing.
 */
using UnityEngine;
using Proto;
using Calvalin;

public class Toast : MonoBehaviour
{
    public Toast previousToast;
    public UIButtonTween uiBtnTwn;
    public UILabel toastLabel;
    public UISlicedSprite toastFrame;

    /// <summary>
    /// Time.time at which the hide tween is scheduled to start.
    /// </summary>
    float timeToFade;

    public void ShowToast(string text, float time)
    {
        // Cancels any earlier schedule so that only the newest one stands.
        CancelInvoke();
        Invoke("_DisplayToast", time);

        timeToFade = Time.time + time;

        // lineWidth 0 lets the label take its natural width. If the scaled width is over 200, the
        // label is wrapped at 200.
        toastLabel.lineWidth = 0;
        toastLabel.text = text;
        if (toastLabel.relativeSize.x * toastLabel.transform.localScale.x > 200)
        {
            toastLabel.lineWidth = 200;
        }
        // Puts the label's corner at (-w/2, h/2) of its scaled size so the text is centred on the
        // toast. The frame is then sized to the text plus 30 on each axis. For text 100 by 20, the
        // label sits at (-50, 10) and the frame scale is (130, 50).
        toastLabel.transform.localPosition = ((Vector3)(Vector2.Scale(new Vector2(-1, 1), Vector2.Scale(toastLabel.relativeSize, toastLabel.transform.localScale.V3ToV2())) / 2)).SetV3Z(toastLabel.transform.localPosition.z);
        toastFrame.transform.localScale = new Vector3(-toastLabel.transform.localPosition.x * 2+30, toastLabel.transform.localPosition.y * 2+30, 1);

        // Rewinding and disabling every child tween, then forcing alpha to 1, shows the toast
        // fully opaque even if a fade had already begun.
        UITweener[] allTweens = GetComponentsInChildren<UITweener>();
        foreach (UITweener uiTwn in allTweens)
        {
            uiTwn.Reset();
            uiTwn.enabled = false;
        }

        toastLabel.color = toastLabel.color.SetAlpha(1);
        toastFrame.color = toastFrame.color.SetAlpha(1);

    }

    public void PromptToFade(float promptTime)
    {
        // Only a toast still waiting to fade is rescheduled. It moves to promptTime seconds before
        // its planned time, but never into the past: planned at 10, with now at 7 and promptTime
        // 3, it fades at once.
        if (Time.time < timeToFade)
        {
            CancelInvoke();
            Invoke("_DisplayToast", Mathf.Max(timeToFade - Time.time - promptTime, 0));
        }
    }

    void _DisplayToast()
    {
        // Plays the tween forward once the display time is over.
        uiBtnTwn.Play(true);
    }

    void _ToastHided()
    {
        // Removes the toast's whole game object. A destroyed toast then tests false when the
        // previousToast chain is walked.
        Destroy(gameObject);
    }

    public static Toast CreateToast(string text)
    {
        // ToastPanel.Instance logs an error when no panel exists, so these helpers return null
        // after that log instead of creating a toast.
        if (ToastPanel.Instance)
        {
            return ToastPanel.Instance.CreateToast(text);
        }
        return null;
    }
	
	public static Toast CreateErrorToast(string text)
    {
        if (ToastPanel.Instance)
        {
            return ToastPanel.Instance.CreateErrorToast(text);
        }
        return null;
    }
	
    public static Toast CreateToast(string text, bool isError)
    {
        if (ToastPanel.Instance)
        {
            return ToastPanel.Instance.CreateToast(text, isError);
        }
        return null;
    }

    public static void CreateUnknownErrorToast(ResultType result)
    {
        if (ToastPanel.Instance)
        {
            ToastPanel.Instance.CreateUnknownErrorToast(result);
        }
    }

    public static void CreateUnknownErrorToast(int result)
    {
        if (ToastPanel.Instance)
        {
            ToastPanel.Instance.CreateUnknownErrorToast(result);
        }
    }
}
