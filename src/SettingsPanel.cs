using UnityEngine;

/// <summary>
/// 设置（临时单例Panel），从扩展菜单打开。
/// </summary>
public class SettingsPanel : BaseTempSingletonPanel
{
    private static SettingsPanel instance;

    public static SettingsPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 SettingsPanel instance now!");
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
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.settingsPanelPrefab);
        }
    }
}
