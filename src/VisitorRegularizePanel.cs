/// <summary>
/// 游客转正（注册正式账号，临时单例Panel），从个人信息面板打开。
/// </summary>
public class VisitorRegularizePanel : ForegroundTempPanel<VisitorRegularizePanel>
{
    /// <summary>
    /// Opens the panel from its ForegroundUI prefab unless one is already open.
    /// </summary>
    public static void Load()
    {
        if (!Instance)
        {
            ForegroundUI.Instance.ShowPanel(ForegroundUI.Instance.visitorRegularizePanelPrefab);
        }
    }
}
