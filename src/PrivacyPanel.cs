using UnityEngine;

/// <summary>
/// 真实信息（临时单例Panel），从扩展菜单打开；打开前已向大厅请求隐私数据。
/// </summary>
public class PrivacyPanel : BaseTempSingletonPanel
{
    private static PrivacyPanel instance;

    public static PrivacyPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 PrivacyPanel instance now!");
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
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.privacyPanelPrefab);
        }
    }
}
