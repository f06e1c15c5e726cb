// Stand-in for NGUI's UIGrid: places its active children in fixed-size cells, row by row or column by column.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool repositionNow = false;
    public bool sorted = false;
    public bool hideInactive = true;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform t in Children(transform, sorted, hideInactive))
        {
            float z = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }

    // The children to lay out, in order or sorted by name (shared with UITable).
    internal static List<Transform> Children(Transform parent, bool sorted, bool hideInactive)
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < parent.childCount; ++i)
        {
            Transform t = parent.GetChild(i);
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        return sorted ? list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList() : list;
    }
}
