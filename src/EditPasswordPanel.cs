using UnityEngine;

/// <summary>
/// 修改密码（临时单例Panel），从个人信息面板打开。
/// </summary>
public class EditPasswordPanel : BaseTempSingletonPanel
{
    private static EditPasswordPanel instance;

    public static EditPasswordPanel Instance
    {
        get
        {
            return instance;
        }
        private set
        {
            if (instance != null)
            {
                Debug.LogError("more than 1 EditPasswordPanel instance now!");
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
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.editPasswordPanelPrefab);
        }
    }
}
