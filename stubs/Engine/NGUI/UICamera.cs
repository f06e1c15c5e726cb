// Stand-in for NGUI's UICamera: sends interface events to objects by message; the host calls its helpers.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    static readonly List<UICamera> mList = new List<UICamera>();

    // The UICamera and its Camera that handle the current event.
    public static UICamera current;
    public static Camera currentCamera;

    void Awake() { if (currentCamera == null) currentCamera = GetComponent<Camera>(); }
    void OnEnable() { if (!mList.Contains(this)) mList.Add(this); }
    void OnDisable() { mList.Remove(this); }

    // Sends funcName(obj) to go when it is active, whether or not anything there receives it.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    // Host helpers: as on screen, only an active object with an enabled collider can be hit.
    public static bool Click(GameObject go)
    {
        if (!Hit(go)) return false;
        PointAt(go);
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        return true;
    }

    public static bool Press(GameObject go, bool down)
    {
        if (!Hit(go)) return false;
        if (down) PointAt(go);
        Notify(go, "OnPress", down);
        return true;
    }

    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (!Hit(go)) return false;
        Input.mousePosition += new Vector3(delta.x, delta.y, 0f);
        Notify(go, "OnDrag", delta);
        return true;
    }

    public static bool Hover(GameObject go, bool isOver)
    {
        if (!Hit(go)) return false;
        Notify(go, "OnHover", isOver);
        return true;
    }

    // A press or click puts the pointer on the object's screen point; a drag moves it from there.
    static void PointAt(GameObject go)
    {
        if (currentCamera == null) return;
        Vector3 p = currentCamera.WorldToScreenPoint(go.transform.position);
        Input.mousePosition = new Vector3(p.x, p.y, 0f);
    }

    static bool Hit(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponent<Collider>();
        if (col == null || !col.enabled) return false;
        current = mList.Count > 0 ? mList[0] : null;
        if (current != null) currentCamera = current.GetComponent<Camera>();
        return true;
    }
}
