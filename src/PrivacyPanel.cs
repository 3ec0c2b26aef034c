/// <summary>
/// 真实信息（临时单例Panel），从扩展菜单打开；打开前已向大厅请求隐私数据。
/// </summary>
public class PrivacyPanel : ForegroundTempPanel<PrivacyPanel>
{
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
