// Stand-in for NGUI's TweenColor: tweens the colour of the widget on its object.
using UnityEngine;

public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    // The widget's colour when the object has one, otherwise the colour kept by the tween.
    public Color color
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mColor; }
        set { mColor = value; UIWidget w = GetComponent<UIWidget>(); if (w != null) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = new Color(from.r + (to.r - from.r) * factor, from.g + (to.g - from.g) * factor,
                          from.b + (to.b - from.b) * factor, from.a + (to.a - from.a) * factor);
    }

    // Tweens go's colour from its current one to color; a duration of 0 or less sets it at once.
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = UITweener.Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
