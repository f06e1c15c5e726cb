// Stand-in for NGUI's UITweener: runs a tween factor over frames with easing, delay and play style.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f;
    public float delay = 0f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mFactor;
    float mDirection = 1f;
    bool mStarted;
    float mStartTime;

    // Raw progress, 0..1, before easing.
    public float tweenFactor { get { return mFactor; } set { mFactor = Clamp01(value); } }

    float amountPerDelta { get { return duration > 0f ? 1f / duration : 1000f; } }

    void Update()
    {
        // Timing here uses Time.time and Time.deltaTime, so the time scale slows or stops the
        // tween; NGUI's tweener ignores the time scale by default.
        if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
        if (Time.time < mStartTime) return;

        mFactor += mDirection * amountPerDelta * Time.deltaTime;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)Math.Floor(mFactor);
            else if (mFactor < 0f) mFactor -= (float)Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)Math.Floor(mFactor)); mDirection = -mDirection; }
            else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)Math.Floor(mFactor); mDirection = -mDirection; }
        }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(mFactor, false);
    }

    // Applies the eased factor to whatever the tween drives.
    public void Sample(float factor, bool isFinished)
    {
        float t = Clamp01(factor);
        const float halfPi = (float)(Math.PI * 0.5);
        switch (method)
        {
            case Method.EaseIn: t = 1f - (float)Math.Sin(halfPi * (1f - t)); break;
            case Method.EaseOut: t = (float)Math.Sin(halfPi * t); break;
            case Method.EaseInOut: t = t - (float)(Math.Sin(2.0 * Math.PI * t) / (2.0 * Math.PI)); break;
            case Method.BounceIn: t = 1f - Bounce(1f - t); break;
            case Method.BounceOut: t = Bounce(t); break;
        }
        OnUpdate(t, isFinished);
    }

    // A ball dropped from 1 to 0 that bounces three times, lower each time.
    static float Bounce(float t)
    {
        const float k = 7.5625f, d = 2.75f;
        if (t < 1f / d) return k * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return k * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return k * t * t + 0.9375f; }
        t -= 2.625f / d;
        return k * t * t + 0.984375f;
    }

    static float Clamp01(float v) { return v < 0f ? 0f : v > 1f ? 1f : v; }

    // Runs the tween towards 1 (forward) or 0; a tween that has not run yet starts from the other end.
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        if (!mStarted) mFactor = forward ? 0f : 1f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Gets or adds the tween on go and starts it forward from the beginning.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.method = Method.Linear;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}
