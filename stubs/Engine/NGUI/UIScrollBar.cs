// Stand-in for NGUI's UIScrollBar: keeps its scroll position and bar size (both 0..1).
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
    [SerializeField] float mValue;
    [SerializeField] float mSize = 1f;

    public float scrollValue { get { return mValue; } set { mValue = Clamp01(value); } }
    public float barSize { get { return mSize; } set { mSize = Clamp01(value); } }

    static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }
}
