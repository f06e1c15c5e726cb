using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Opens windows from their prefabs under the UI root, keeps the list of open windows and gives
/// each new window a depth above the others.
/// </summary>
public class NGUI_manager
{
    public static GameObject UIScaleRoot;
    /// <summary>
    /// The camera of the game's scene (the main camera, set when the game starts).
    /// </summary>
    public static Camera GameCamera;
    public static PVZ_windowMain mainWindow;
    public static PVZ_title playerTitle;
    public static GameObject caveWindow;
    public static PVZ_windowPlantChoose plantChooseWindow;
    public static CrossServerWindowQualifying csQualifyingWindow;
    public static CrossServerReadyAttack csReadyAttackWindow;
    public static CrossServerWindowFinal csWindowFinal;
    private static List<NGUI_windowBase> windowList = new List<NGUI_windowBase>();

    public static GameObject openWindow(string windowName)
    {
        return openWindow(windowName, null);
    }

    /// <summary>
    /// Reuses the window of that name under UIScaleRoot, or makes it from its prefab. The window
    /// gets its father, is activated (it opens in begin) and sends its messages to the father.
    /// Returns null when there is no such prefab.
    /// </summary>
    public static GameObject openWindow(string windowName, NGUI_windowBase father)
    {
        Transform old = UIScaleRoot.transform.FindChild(windowName);
        GameObject win;
        if (old != null)
        {
            win = old.gameObject;
        }
        else
        {
            GameObject prefab = Resources.Load(windowName) as GameObject;
            if (prefab == null)
            {
                Debug.LogError("no window prefab " + windowName);
                return null;
            }
            win = Object.Instantiate(prefab) as GameObject;
            win.name = windowName;
            win.transform.parent = UIScaleRoot.transform;
            win.transform.localScale = Vector3.one;
        }
        NGUI_windowBase window = win.GetComponent<NGUI_windowBase>();
        if (window != null)
        {
            window.SetFatherWindow(father);
        }
        win.SetActive(true);
        if (window != null)
        {
            window.AddEventListenToFather();
        }
        return win;
    }

    /// <summary>
    /// A hidden window stays active but its panel draws nothing.
    /// </summary>
    public static void setWindowVisible(bool visible, GameObject window)
    {
        UIPanel panel = window.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.enabled = visible;
        }
    }

    /// <summary>
    /// A window goes one depth above the highest open window.
    /// </summary>
    public static void initWindowDepth(NGUI_windowBase window)
    {
        int depth = 0;
        foreach (NGUI_windowBase open in windowList)
        {
            if (open != null && open != window && open.Depth >= depth)
            {
                depth = open.Depth + 1;
            }
        }
        window.changeDepth(depth);
    }

    public static void AddNewWindow(NGUI_windowBase window)
    {
        if (!windowList.Contains(window))
        {
            windowList.Add(window);
        }
    }

    public static void RemoveWindow(NGUI_windowBase window)
    {
        windowList.Remove(window);
    }

    /// <summary>
    /// The object's position in UIScaleRoot's space.
    /// </summary>
    public static Vector3 objToUIscaleRootPosition(Transform obj)
    {
        Vector3 pos = obj.localPosition;
        for (Transform t = obj.parent; t != null && t != UIScaleRoot.transform; t = t.parent)
        {
            pos = new Vector3(t.localPosition.x + pos.x * t.localScale.x, t.localPosition.y + pos.y * t.localScale.y, t.localPosition.z + pos.z * t.localScale.z);
        }
        return pos;
    }

    /// <summary>
    /// Takes every row out of the table and destroys it.
    /// </summary>
    public static void ClearUITable(UITable table)
    {
        if (table == null)
        {
            return;
        }
        List<Transform> rows = new List<Transform>();
        foreach (Transform row in table.transform)
        {
            rows.Add(row);
        }
        foreach (Transform row in rows)
        {
            row.parent = null;
            Object.Destroy(row.gameObject);
        }
    }

    /// <summary>
    /// The error line window with the text, its messages going to the father.
    /// </summary>
    public static void Create_NGUI_MessageBoxError(string text, NGUI_windowBase father)
    {
        GameObject win = openWindow("PVZ_messagebox_lineError", father);
        if (win != null)
        {
            win.GetComponent<PVZ_messagebox_errorLine>().startError(text);
        }
    }

    /// <summary>
    /// The mouse position in the scene (the game camera's view of the screen point).
    /// </summary>
    public static Vector3 getMousePosition()
    {
        return GameCamera.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// The sprite shows the face of that face URL: the URL's file name without its extension.
    /// </summary>
    public static void getSpriteName(UISprite sprite, string face)
    {
        if (sprite == null || face == null)
        {
            return;
        }
        string name = face.Replace("\\", "/");
        name = name.Substring(name.LastIndexOf('/') + 1);
        int dot = name.LastIndexOf('.');
        sprite.spriteName = dot > 0 ? name.Substring(0, dot) : name;
    }

    /// <summary>
    /// A plant button's mark of where the plant stands (0 garden, 1 arena, 2 territory): a sprite
    /// child of the button.
    /// </summary>
    public static GameObject CreatePlantIco_ico(int kind, GameObject button)
    {
        GameObject ico = new GameObject("ico_InIco" + kind);
        ico.transform.parent = button.transform;
        ico.transform.localPosition = Vector3.zero;
        ico.transform.localScale = Vector3.one;
        UISprite sprite = ico.AddComponent<UISprite>();
        sprite.spriteName = "ico_InIco" + kind;
        return ico;
    }
}
