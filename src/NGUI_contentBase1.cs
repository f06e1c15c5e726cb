using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A paged list. The items the content holds when it is first filled are the slots of one page
/// (pageChildCount of them); init(count) makes as many pages of copies as count needs, calls
/// initAllButton once for each new item and CreateButton for every slot, and shows the first page.
/// moveUp and moveDown, or a drag across the slots, show the previous and next page; activeGameObj
/// is the page shown. Pages are named by their number from "01".
/// </summary>
public class NGUI_contentBase1 : pvz_monobase
{
    [HideInInspector]
    public NGUI_windowBase fatherWindow;
    public int pageChildCount = 12;
    [HideInInspector]
    public GameObject activeGameObj;
    private GameObject pageTemplate;
    private List<GameObject> pages = new List<GameObject>();
    private int activePage = 0;
    private int itemCount = 0;
    private float dragX = 0f;

    /// <summary>
    /// The first time, the items the content holds become the page template.
    /// </summary>
    private void MakeTemplate()
    {
        if (pageTemplate != null)
        {
            return;
        }
        if (fatherWindow == null)
        {
            for (Transform t = transform; t != null && fatherWindow == null; t = t.parent)
            {
                fatherWindow = t.GetComponent<NGUI_windowBase>();
            }
        }
        List<Transform> items = new List<Transform>();
        foreach (Transform child in transform)
        {
            items.Add(child);
        }
        pageTemplate = new GameObject("pageTemplate");
        pageTemplate.transform.parent = transform;
        pageTemplate.transform.localPosition = Vector3.zero;
        pageTemplate.transform.localScale = Vector3.one;
        foreach (Transform item in items)
        {
            item.parent = pageTemplate.transform;
        }
        if (items.Count > 0)
        {
            pageChildCount = items.Count;
        }
        pageTemplate.SetActive(false);
    }

    private GameObject NewPage(int index)
    {
        GameObject page = Object.Instantiate(pageTemplate) as GameObject;
        page.name = (index + 1).ToString("D2");
        page.transform.parent = transform;
        page.transform.localPosition = Vector3.zero;
        page.transform.localScale = Vector3.one;
        page.SetActive(true);
        foreach (Transform item in page.transform)
        {
            initAllButton(item.gameObject);
            UIEventListener.Get(item.gameObject).onPress = delegate { dragX = 0f; };
            UIEventListener.Get(item.gameObject).onDrag = OnDragItem;
        }
        return page;
    }

    private void SetPageCount(int count)
    {
        int pageCount = pageChildCount <= 0 ? 0 : (count + pageChildCount - 1) / pageChildCount;
        while (pages.Count > pageCount)
        {
            GameObject last = pages[pages.Count - 1];
            pages.RemoveAt(pages.Count - 1);
            Object.Destroy(last);
        }
        while (pages.Count < pageCount)
        {
            pages.Add(NewPage(pages.Count));
        }
    }

    private void FillPages()
    {
        for (int p = 0; p < pages.Count; p++)
        {
            for (int i = 0; i < pageChildCount; i++)
            {
                CreateButton(p * pageChildCount + i, pages[p], i);
            }
        }
    }

    private void ShowPage(int page)
    {
        activePage = pages.Count == 0 ? 0 : Mathf.Clamp(page, 0, pages.Count - 1);
        for (int p = 0; p < pages.Count; p++)
        {
            pages[p].SetActive(p == activePage);
        }
        activeGameObj = pages.Count == 0 ? null : pages[activePage];
    }

    /// <summary>
    /// Pages for count items, every slot made, the first page shown.
    /// </summary>
    public void init(int count)
    {
        MakeTemplate();
        itemCount = count;
        SetPageCount(count);
        FillPages();
        ShowPage(0);
    }

    /// <summary>
    /// As init, but the page shown stays (as far as there are pages).
    /// </summary>
    public void ReloadItems(int count)
    {
        MakeTemplate();
        int page = activePage;
        itemCount = count;
        SetPageCount(count);
        FillPages();
        ShowPage(page);
    }

    /// <summary>
    /// Puts fresh copies of the template items in every page, the page shown kept.
    /// </summary>
    public void ResetButtons()
    {
        MakeTemplate();
        int page = activePage;
        foreach (GameObject old in pages)
        {
            Object.Destroy(old);
        }
        pages.Clear();
        SetPageCount(itemCount);
        ShowPage(page);
    }

    /// <summary>
    /// Makes again every slot whose index is below count.
    /// </summary>
    public void updateAllIndex(int count)
    {
        for (int p = 0; p < pages.Count; p++)
        {
            for (int i = 0; i < pageChildCount; i++)
            {
                int index = p * pageChildCount + i;
                if (index < count)
                {
                    CreateButton(index, pages[p], i);
                }
            }
        }
    }

    public void moveUp()
    {
        ShowPage(activePage - 1);
    }

    public void moveDown()
    {
        ShowPage(activePage + 1);
    }

    /// <summary>
    /// A drag across the slots, each 100 pixels of it left or right in one press, shows the next or
    /// the previous page.
    /// </summary>
    private void OnDragItem(GameObject item, Vector2 delta)
    {
        dragX += delta.x;
        if (Mathf.Abs(dragX) >= 100f)
        {
            ShowPage(dragX < 0f ? activePage + 1 : activePage - 1);
            dragX = 0f;
        }
    }

    /// <summary>
    /// Fills the slot buttonIndex of the page with the item of that index.
    /// </summary>
    public virtual void CreateButton(int index, GameObject page, int buttonIndex)
    {
    }

    /// <summary>
    /// Prepares an item once, when it is made.
    /// </summary>
    public virtual void initAllButton(GameObject each)
    {
    }
}
