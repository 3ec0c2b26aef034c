/*
 * Shows a countdown label on top of BaseClock's timing. ShowUniversalClock creates the clock
 * through ForegroundUI when none exists and starts it, and each Tick writes the whole seconds
 * left. HideClock stops the base clock and destroys the object, so the next show creates a fresh
 * clock.
 */
using UnityEngine;
using Proto;

public class UniversalClock : BaseClock
{
    private static UniversalClock instance;

    public static UniversalClock Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 UniversalClock instance now!");
                GameObject.Destroy(instance.gameObject);
            }
            instance = value;
        }
    }
    public UILabel lblTimer;

    void Awake()
    {
        Instance = this;
    }

    protected override void Tick(int intLeftTime)
    {
        // D2 pads to at least two digits: 7 shows as "07", and 120 as "120".
        lblTimer.text = string.Format("{0:D2}", intLeftTime);
    }

    public void ShowClock(float leftTime)
    {
        
        StartTick(leftTime);
    }

    protected override void StartTick(float leftTime)
    {
        // Activates the label before the base clock starts ticking.
        NGUITools.SetActive(instance.lblTimer.gameObject, true);
        
        base.StartTick(leftTime);
    }

    public override void HideClock()
    {
        base.HideClock();
        Destroy(gameObject);
        
    }

    public static void ShowUniversalClock(float leftTime)
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.universalClockPrefab);
        }
        // Instance is used without a check, so ShowPanel must have run this clock's Awake before
        // it returns.
        Instance.ShowClock(leftTime);
    }

    public static void HideUniversalClockInterface()
    {
        if (Instance)
        {
            Instance.HideClock();
        }
    }
}
