/// <summary>
/// 修改密码（临时单例Panel），从个人信息面板打开。
/// </summary>
public class EditPasswordPanel : ForegroundTempPanel<EditPasswordPanel>
{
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
