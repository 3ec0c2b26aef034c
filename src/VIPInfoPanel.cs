/// <summary>
/// VIP中心（临时单例Panel），从扩展菜单打开。
/// </summary>
public class VIPInfoPanel : ForegroundTempPanel<VIPInfoPanel>
{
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
