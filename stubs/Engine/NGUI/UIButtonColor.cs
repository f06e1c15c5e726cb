// Stand-in for NGUI's UIButtonColor: tints the target's widget on hover and press.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = new Color(0.6f, 1f, 0.2f, 1f);
    public Color pressed = Color.grey;
    public float duration = 0.2f;

    protected Color mColor = Color.white;
    protected bool mStarted;
    protected bool mHighlighted;

    // The target's own colour, captured by Init.
    public Color defaultColor
    {
        get { Start(); return mColor; }
        set { Start(); mColor = value; }
    }

    void Start()
    {
        if (!mStarted) { mStarted = true; Init(); }
    }

    // Picks the target (this object by default) and captures its widget's colour.
    protected void Init()
    {
        if (tweenTarget == null) tweenTarget = gameObject;
        // Only a UIWidget's colour is captured in this stub, whereas NGUI's UIButtonColor also
        // takes a renderer's material colour or a light's colour when there is no widget.
        UIWidget w = tweenTarget.GetComponent<UIWidget>();
        if (w != null) mColor = w.color;
    }

    protected virtual void OnEnable()
    {
        if (mStarted && tweenTarget != null) TweenColor.Begin(tweenTarget, 0f, mHighlighted ? hover : mColor);
    }

    void OnDisable()
    {
        if (mStarted && tweenTarget != null)
        {
            TweenColor tc = tweenTarget.GetComponent<TweenColor>();
            if (tc != null) { tc.color = mColor; tc.enabled = false; }
        }
    }

    public virtual void OnHover(bool isOver)
    {
        if (!enabled) return;
        Start();
        mHighlighted = isOver;
        TweenColor.Begin(tweenTarget, duration, isOver ? hover : mColor);
    }

    public virtual void OnPress(bool isPressed)
    {
        if (!enabled) return;
        Start();
        TweenColor.Begin(tweenTarget, duration, isPressed ? pressed : mHighlighted ? hover : mColor);
    }
}
