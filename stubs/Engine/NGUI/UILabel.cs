// Stand-in for NGUI's UILabel: keeps its text, colour, effect and line width.
using UnityEngine;

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline }

    [SerializeField] string mText = "";
    [SerializeField] Effect mEffect = Effect.None;
    [SerializeField] Color mEffectColor = Color.black;
    [SerializeField] int mLineWidth;

    /// <summary>
    /// Null becomes empty text here; NGUI's label ignores null.
    /// </summary>
    public string text { get { return mText; } set { mText = value ?? ""; MarkAsChanged(); } }
    public Effect effectStyle { get { return mEffect; } set { mEffect = value; MarkAsChanged(); } }
    public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; MarkAsChanged(); } }
    public int lineWidth { get { return mLineWidth; } set { mLineWidth = value; MarkAsChanged(); } }
}
