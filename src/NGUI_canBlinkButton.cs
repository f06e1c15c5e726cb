/*
 * descript:在NGUI的UIButton上添加可闪烁
 */

using UnityEngine;

/// <summary>
/// An NGUI button that can blink between two colors; while blinking, press and hover are ignored so
/// the base button's state colors don't interrupt the tween.
/// </summary>
public class NGUI_canBlinkButton : UIButton
{
    private bool _isFlare = false;
    public Color flareFrom;
    public Color flareTo;
    public UITweener.Method flareMehod = UITweener.Method.Linear;
    public float blinkDuration = 0.5f;
    //是否闪烁
    public bool isFlare
    {
        set
        {
            _isFlare = value;
            // Setting the flag starts or stops the blink at once.
            DoColor(value);
        }
        get 
        {
            return _isFlare;
        }
    }
    
    /// <summary>
    /// 设置颜色
    /// </summary>
    private void DoColor(bool flare)
    {
        // While the component is disabled the flag still changes, but no tween starts and the
        // color stays as it is.
        if (this.enabled)
        {
            TweenColor tc = UITweener.Begin<TweenColor>(tweenTarget, blinkDuration);
            if (flare)
            {
                tc.from = flareFrom;
                tc.to = flareTo;
                // PingPong keeps cycling between the two colors for as long as blinking is on.
                tc.style = UITweener.Style.PingPong;
                tc.method = flareMehod;
            }
            else
            {
                // Stopping tweens once from the current color back to defaultColor instead of
                // jumping to it.
                tc.from = tc.color;
                tc.to = defaultColor;
                tc.style = UITweener.Style.Once;
                tc.method = flareMehod;
            }
        }
    }

    /// <summary>
    /// 按下状态
    /// </summary>
    /// <param name="isPressed"></param>
    public override void OnPress(bool isPressed)
    {
        // While blinking, the base press handling is skipped, so its press color doesn't replace
        // the blink tween.
        if (!isFlare)
        {
            base.OnPress(isPressed);
        }
    }

    /// <summary>
    /// 悬空状态
    /// </summary>
    /// <param name="isOver"></param>
    public override void OnHover(bool isOver)
    {
        if (!isFlare)
        {
            base.OnHover(isOver);
        }
    }
    
}
