// Stand-in for NGUI's UITable: lays its active children out in rows and columns sized by each child.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public enum Direction { Down, Up }

    public int columns = 0;
    public Direction direction = Direction.Down;
    public Vector2 padding = Vector2.zero;
    public bool sorted = false;
    public bool hideInactive = true;
    public bool repositionNow = false;

    void Start() { Reposition(); }

    void LateUpdate()
    {
        if (repositionNow) { repositionNow = false; Reposition(); }
    }

    // Each cell is as wide as the widest child in its column and as tall as the tallest in its row,
    // plus padding on every side; columns = 0 puts all children in one column.
    public void Reposition()
    {
        List<Transform> list = UIGrid.Children(transform, sorted, hideInactive);
        int cols = columns > 0 ? columns : 1;
        int rows = (list.Count + cols - 1) / cols;
        float[] widths = new float[cols];
        float[] heights = new float[rows];
        for (int i = 0; i < list.Count; ++i)
        {
            Vector2 s = Size(list[i]);
            if (s.x > widths[i % cols]) widths[i % cols] = s.x;
            if (s.y > heights[i / cols]) heights[i / cols] = s.y;
        }
        float sign = direction == Direction.Down ? -1f : 1f;
        float y = 0f;
        for (int r = 0; r < rows; ++r)
        {
            float x = 0f;
            for (int c = 0; c < cols && r * cols + c < list.Count; ++c)
            {
                Transform t = list[r * cols + c];
                t.localPosition = new Vector3(x + padding.x, sign * (y + padding.y), t.localPosition.z);
                x += widths[c] + padding.x * 2f;
            }
            y += heights[r] + padding.y * 2f;
        }
    }

    // A child's size: the largest collider or widget in it (NGUI widgets are sized by their scale);
    // 1 x 1 when it holds neither, so children never overlap.
    static Vector2 Size(Transform t)
    {
        Vector2 s = Vector2.zero;
        foreach (BoxCollider box in t.GetComponentsInChildren<BoxCollider>(true))
            s = new Vector2(System.Math.Max(s.x, box.size.x), System.Math.Max(s.y, box.size.y));
        foreach (UIWidget w in t.GetComponentsInChildren<UIWidget>(true))
            s = new Vector2(System.Math.Max(s.x, w.transform.localScale.x), System.Math.Max(s.y, w.transform.localScale.y));
        return s == Vector2.zero ? Vector2.one : s;
    }
}
