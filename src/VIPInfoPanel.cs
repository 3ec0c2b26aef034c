using UnityEngine;

/// <summary>
/// VIP中心（临时单例Panel），从扩展菜单打开。
/// </summary>
public class VIPInfoPanel : BaseTempSingletonPanel
{
    private static VIPInfoPanel instance;

    public static VIPInfoPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 VIPInfoPanel instance now!");
                Destroy(instance.gameObject);
            }
            instance = value;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Opens the panel from its ForegroundUI prefab unless one is already open.
    /// </summary>
    public static void Load()
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.vipInfoPanelPrefab);
        }
    }
}
