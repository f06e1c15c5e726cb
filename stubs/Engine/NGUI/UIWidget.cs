// Stand-in for NGUI's UIWidget: the base of drawn widgets, keeps colour, alpha and depth.
using UnityEngine;

public abstract class UIWidget : MonoBehaviour
{
    [SerializeField] Color mColor = Color.white;
    [SerializeField] int mDepth;

    public Color color { get { return mColor; } set { mColor = value; MarkAsChanged(); } }

    public float alpha
    {
        get { return mColor.a; }
        set { Color c = mColor; c.a = value; color = c; }
    }

    public int depth { get { return mDepth; } set { mDepth = value; MarkAsChanged(); } }

    // Set when a visible property changes; nothing is drawn here.
    public bool changed { get; private set; }

    public void MarkAsChanged() { changed = true; }

    public virtual void MakePixelPerfect() { }
}
