/*
 * One menu entry: Reset copies an entry's icon, label and callback, and a click runs that
 * callback, then unloads the shared menu.
 */
using UnityEngine;

/// <summary>
/// 相框类的扩展菜单
/// </summary>
public class ExtendMenuButton : MonoBehaviour 
{
    private ExtendMenu.BaseSlot.DelMethod delMethod;

    /// <summary>
    /// Read by ExtendMenu.Reset to offset the next button.
    /// </summary>
    public float height;

    public UISprite uiSprite;

    public UILabel uiLabel;

    public void Reset(ExtendMenu.BaseSlot slot)
    {
        delMethod = slot.MyMethod;
        uiSprite.spriteName = slot.SpriteName;
        uiLabel.text = slot.Description;
    }

    // Unity
    private void OnExtendMenuBtnClick()
    {
        delMethod();
        ExtendMenu.Instance.Unload();
    }
}
