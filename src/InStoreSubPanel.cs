using UnityEngine;

/// <summary>
/// A tab of the store: navigation buttons choose a page, and myPageSys holds the page's frames.
/// Awake shows the subclass's first page (Reset); a subclass sets curNavIndex (and its Instance)
/// before calling base.Awake.
/// </summary>
public abstract class InStoreSubPanel : MonoBehaviour
{
    public UIPageSystem myPageSys;
    /// <summary>
    /// One button per page; the current page's button is disabled. A button sends
    /// OnNavigationBtnClick here.
    /// </summary>
    public UIButton[] navButtons = new UIButton[0];

    /// <summary>
    /// The page shown; an index outside navButtons (such as before the first page) marks no button.
    /// </summary>
    protected int curNavIndex;

    protected virtual void Awake()
    {
        Reset();
    }

    /// <summary>
    /// Shows the tab's first page.
    /// </summary>
    public abstract void Reset();

    /// <summary>
    /// Marks the button of page index as the current one.
    /// </summary>
    public virtual void GotoNavigationPage(int index)
    {
        for (int i = 0; i < navButtons.Length; i++)
        {
            navButtons[i].isEnabled = i != index;
        }
        curNavIndex = index;
    }

    /// <summary>
    /// Builds the current page again from the current lists.
    /// </summary>
    public void Refresh()
    {
        GotoNavigationPage(curNavIndex);
    }

    void OnNavigationBtnClick(GameObject btn)
    {
        for (int i = 0; i < navButtons.Length; i++)
        {
            if (navButtons[i].gameObject == btn)
            {
                GotoNavigationPage(i);
                return;
            }
        }
    }
}
