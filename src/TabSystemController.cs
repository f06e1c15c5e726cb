using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of tabs of which one is the current tab. The tabs are the ones set in the prefab
/// (TabList) and those added by AddTab; a tab click makes that tab current. fatherWindow is the
/// window the group belongs to.
/// </summary>
public class TabSystemController : pvz_monobase
{
    public List<TabSystemButtonSpriteType> TabList;

    [HideInInspector]
    public NGUI_windowBase fatherWindow;

    private TabSystemButtonSpriteType currentTab;

    /// <summary>
    /// The current tab, or null while none is chosen.
    /// </summary>
    public TabSystemButtonSpriteType CurrentTab
    {
        get { return currentTab; }
    }

    /// <summary>
    /// The current tab's object name, or an empty string while none is chosen.
    /// </summary>
    public string CurrentTabName
    {
        get { return currentTab == null ? string.Empty : currentTab.name; }
    }

    /// <summary>
    /// Without a father window set, the nearest window among the parents is the father. Every tab of
    /// the prefab is told its controller.
    /// </summary>
    void Awake()
    {
        if (fatherWindow == null)
        {
            for (Transform t = transform.parent; t != null && fatherWindow == null; t = t.parent)
            {
                fatherWindow = t.GetComponent<NGUI_windowBase>();
            }
        }
        foreach (TabSystemButtonSpriteType tab in TabList)
        {
            if (tab != null)
            {
                tab.Controller = this;
            }
        }
    }

    public void AddTab(TabSystemButtonSpriteType tab)
    {
        if (tab == null || TabList.Contains(tab))
        {
            return;
        }
        TabList.Add(tab);
        tab.Controller = this;
    }

    /// <summary>
    /// Forgets every tab and the current one; the tab objects themselves are left to their owner.
    /// </summary>
    public void ClearTab()
    {
        TabList.Clear();
        currentTab = null;
    }

    /// <summary>
    /// Makes the tab current; only a tab of this group can be.
    /// </summary>
    public void SetCurrentTab(TabSystemButtonSpriteType tab)
    {
        if (tab == null || !TabList.Contains(tab))
        {
            return;
        }
        currentTab = tab;
    }

    /// <summary>
    /// Makes the tab of that name current, as a click on it would, but without telling the window;
    /// an unknown name changes nothing.
    /// </summary>
    public void SetCurrentTabWithName(string tabName)
    {
        SetCurrentTab(FindTab(tabName));
    }

    /// <summary>
    /// The tab of that name takes clicks again.
    /// </summary>
    public void EnableTabWithName(string tabName)
    {
        TabSystemButtonSpriteType tab = FindTab(tabName);
        if (tab != null)
        {
            tab.SetEnable(true);
        }
    }

    /// <summary>
    /// The tab of that name takes no clicks; it stays current if it was.
    /// </summary>
    public void DisableTabWithName(string tabName)
    {
        TabSystemButtonSpriteType tab = FindTab(tabName);
        if (tab != null)
        {
            tab.SetEnable(false);
        }
    }

    private TabSystemButtonSpriteType FindTab(string tabName)
    {
        foreach (TabSystemButtonSpriteType tab in TabList)
        {
            if (tab != null && tab.name == tabName)
            {
                return tab;
            }
        }
        return null;
    }
}
