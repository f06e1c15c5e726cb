// Stand-in for NGUI's NGUITools: helpers that work on the object hierarchy.
using UnityEngine;

public static class NGUITools
{
    // One more than the highest widget depth under go (its own widgets included); 0 when there are none.
    public static int CalculateNextDepth(GameObject go)
    {
        int depth = -1;
        foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>(true))
            if (w.depth > depth) depth = w.depth;
        return depth + 1;
    }

    // Destroys obj at the end of the frame; a GameObject leaves its parent at once.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    // Instantiates prefab under parent at local position 0 and scale 1.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
        }
        return go;
    }
}
