/*
 * Creates toasts from one of two prefabs and stacks them, with the newest at the spawn position
 * and older ones pushed upward. Each new toast is linked to the last one through previousToast,
 * and the older toast is told to fade sooner. Every toast still in the chain then moves up to make
 * room. Error toasts use their own prefab and are also logged as warnings.
 */
using UnityEngine;
using Proto;
using Calvalin;

public class ToastPanel : MonoBehaviour
{
    /// <summary>
    /// Seconds a toast stays before it fades. When a new toast arrives, the older one is asked to
    /// fade TOAST_TIME - 1 = 3 seconds before its planned time.
    /// </summary>
    private const float TOAST_TIME = 4;

    private static ToastPanel instance;

    public static ToastPanel Instance
    {
        get
        {
            // Reading Instance with no panel logs an error, so callers that only test it also
            // produce that log.
            if (instance == null)
            {
                Debug.LogError("no ToastPanel instance now!");
            }
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 ToastPanel instance now!");
            }
            instance = value;
        }
    }

    private Toast lastToast;

    public Transform toastRespawnParent;

    public GameObject toastPrefab;

    public GameObject toastErrorPrefab;

    void Awake()
    {
        Instance = this;
    }

    public Toast CreateToast(string text)
    {
        return CreateToast(text, false);
    }
    
    public Toast CreateErrorToast(string text)
    {
        return CreateToast(text, true);
    }

    public Toast CreateToast(string text, bool isError)
    {
        GameObject newToast = Instantiate(isError ? toastErrorPrefab : toastPrefab) as GameObject;
        newToast.name = string.Format("Toast @ {0}", Time.time);
        newToast.transform.parent = toastRespawnParent;
        newToast.transform.ResetTransform();
        // Both kinds are placed at the normal prefab's local position after the transform reset.
        newToast.transform.localPosition = toastPrefab.transform.localPosition;
        Toast toast = newToast.GetComponent<Toast>();
        toast.ShowToast(text, TOAST_TIME);

        if (lastToast)
        {
            toast.previousToast = lastToast;
            lastToast.PromptToFade(TOAST_TIME - 1);
        }

        // Older toasts move up by half the new frame height plus half the last frame height, so 50
        // and 40 give 45 and neighbouring frames just touch. The first toast moves nothing.
        Vector3 offset = new Vector3(0, (toast.toastFrame.transform.localScale.y + (lastToast ? lastToast.toastFrame.transform.localScale.y : 0))/2, 0);
        Toast currentToast = lastToast;
        // The walk follows previousToast until it reaches null or a destroyed toast, shifting
        // every toast in the chain by the same amount.
        while (currentToast)
        {
            currentToast.transform.localPosition += offset;
            currentToast = currentToast.previousToast;
        }
        lastToast = toast;

        if (isError)
        {
            Debug.LogWarning("正常错误:" + text);
        }
        return toast;
    }

    public void CreateUnknownErrorToast(ResultType result)
    {
        // Shows the numeric code and, when it is a defined ResultType value, that value's name
        // after "---". A code that is not defined shows only the number.
        CreateErrorToast("错误:" + (int)result + (System.Enum.IsDefined(typeof(ResultType), result) ? "---" + result : string.Empty));
    }

    public void CreateUnknownErrorToast(int result)
    {
        CreateUnknownErrorToast((ResultType)result);
    }
}
