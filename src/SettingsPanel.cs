/// <summary>
/// 设置（临时单例Panel），从扩展菜单打开。
/// </summary>
public class SettingsPanel : ForegroundTempPanel<SettingsPanel>
{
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
