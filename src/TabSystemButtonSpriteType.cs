using UnityEngine;

/// <summary>
/// A tab of a TabSystemController. A click makes it its controller's current tab, then runs
/// DoClickEvent as a button's click does (so the father window hears the tab's name).
/// </summary>
public class TabSystemButtonSpriteType : NGUI_buttonBase
{
    [HideInInspector]
    public TabSystemController Controller;

    public void OnClick()
    {
        if (Controller != null)
        {
            Controller.SetCurrentTab(this);
        }
        DoClickEvent();
    }

    /// <summary>
    /// Turns the tab's collider on or off, so a disabled tab takes no clicks.
    /// </summary>
    public void SetEnable(bool enable)
    {
        Collider tabCollider = GetComponent<Collider>();
        if (tabCollider != null)
        {
            tabCollider.enabled = enable;
        }
    }
}
