/*
 * NGUI button whose interactivity follows its collider. With no collider, or a disabled one, it
 * ignores hover and press and shows disabledColor. Changing isEnabled tweens its tween target
 * between defaultColor and disabledColor.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button")]
public class UIButton : UIButtonColor
{
    public Color disabledColor = Color.grey;

    protected override void OnEnable()
    {
        // A disabled button skips the base enable logic and snaps straight to disabledColor.
        if (isEnabled) base.OnEnable();
        else UpdateColor(false, true);
    }

    public override void OnHover(bool isOver)
    {
        if (isEnabled) base.OnHover(isOver);
    }

    public override void OnPress(bool isPressed)
    {
        if (isEnabled) base.OnPress(isPressed);
    }

    /// <summary>
    /// Whether the collider is enabled and the widget can be interacted with.
    /// </summary>

    public bool isEnabled
    {
        get
        {
            Collider col = collider;
            return col && col.enabled;
        }
        set
        {
            Collider col = collider;
            if (!col) return;

            // Only an actual change recolors, so setting the same value twice starts no tween.
            if (col.enabled != value)
            {
                col.enabled = value;
                UpdateColor(value, false);
            }
        }
    }

    //自定义
    public void resetButton()
    {
        this.Init();
    }

    /// <summary>
    /// Update the button's visuals to match the enabled state.
    /// </summary>

    public void UpdateColor(bool shouldBeEnabled, bool immediate)
    {
        if (tweenTarget)
        {
            // Runs Init once, if the button has not started yet, before defaultColor is read.
            if (!mStarted)
            {
                mStarted = true;
                Init();
            }

            Color c = shouldBeEnabled ? defaultColor : disabledColor;
            TweenColor tc = TweenColor.Begin(tweenTarget, 0.15f,c);
            // immediate jumps straight to the final color and stops the 0.15 second tween.
            if (immediate) { tc.color = c; tc.enabled = false; }
        }
    }
}
