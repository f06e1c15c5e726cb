// Stand-in for the iTween library: ValueTo and MoveTo run over frames of game time with their ease, sending onstart/onupdate/oncomplete.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
        easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
        easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
        easeInCirc, easeOutCirc, easeInOutCirc, linear, spring,
        easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
        easeInElastic, easeOutElastic, easeInOutElastic, punch
    }

    Dictionary<string, object> args;
    bool isMove, begun;
    float duration = 1f, delay, elapsed;
    EaseType ease = EaseType.easeOutExpo;
    object from, to;
    bool local;

    /// <summary>
    /// An odd trailing argument is dropped here without any message, unlike iTween, whose Hash logs
    /// an error and returns null when the argument count is odd.
    /// </summary>
    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }

    /// <summary>
    /// Unlike iTween, no conflict check runs here, so an earlier tween on the same object keeps
    /// going beside the new one, and keys such as speed and looptype are never read.
    /// </summary>
    static void Launch(GameObject target, Hashtable table, bool move)
    {
        Dictionary<string, object> a = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in table) a[e.Key.ToString()] = e.Value;
        iTween tween = target.AddComponent<iTween>();
        tween.args = a;
        tween.isMove = move;
        if (a.ContainsKey("time")) tween.duration = Convert.ToSingle(a["time"]);
        if (a.ContainsKey("delay")) tween.delay = Convert.ToSingle(a["delay"]);
        if (a.ContainsKey("easetype"))
        {
            object e = a["easetype"];
            tween.ease = e is EaseType ? (EaseType)e : (EaseType)Enum.Parse(typeof(EaseType), e.ToString(), true);
        }
        tween.local = a.ContainsKey("islocal") && (bool)a["islocal"];
        // A ValueTo without onupdate is accepted here, where iTween logs an error and starts
        // nothing; a missing from or to throws KeyNotFoundException instead of that logged error.
        if (!move) { tween.from = a["from"]; tween.to = a["to"]; }
    }

    void Update()
    {
        if (args == null) return;
        if (delay > 0) { delay -= Time.deltaTime; if (delay > 0) return; }
        if (!begun)
        {
            begun = true;
            if (isMove) BeginMove();
            Callback("onstart");
        }
        // Game time always drives the tween in this stub, so iTween's ignoretimescale option has
        // no effect.
        elapsed += Time.deltaTime;
        bool end = elapsed >= duration;
        object value = end ? to : Blend(from, to, Ease(ease, elapsed / duration));
        Apply(value);
        if (destroyed || args == null) return;
        if (end)
        {
            Callback("oncomplete");
            args = null;
            Destroy(this);
        }
    }

    void BeginMove()
    {
        Vector3 start = local ? transform.localPosition : transform.position;
        Vector3 goal = start;
        object p;
        if (args.TryGetValue("position", out p)) goal = p is Transform ? ((Transform)p).position : (Vector3)p;
        if (args.ContainsKey("x")) goal.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) goal.y = Convert.ToSingle(args["y"]);
        if (args.ContainsKey("z")) goal.z = Convert.ToSingle(args["z"]);
        from = start;
        to = goal;
    }

    void Apply(object value)
    {
        if (isMove)
        {
            if (local) transform.localPosition = (Vector3)value; else transform.position = (Vector3)value;
        }
        object method;
        // For MoveTo the onupdate receiver gets the current position here, where iTween sends the
        // onupdateparams value instead.
        if (args.TryGetValue("onupdate", out method) && method != null)
            Target("onupdatetarget").SendMessage(method.ToString(), value, SendMessageOptions.DontRequireReceiver);
    }

    void Callback(string name)
    {
        object method, param;
        if (!args.TryGetValue(name, out method) || method == null) return;
        args.TryGetValue(name + "params", out param);
        Target(name + "target").SendMessage(method.ToString(), param, SendMessageOptions.DontRequireReceiver);
    }

    GameObject Target(string key)
    {
        object t;
        return args.TryGetValue(key, out t) && t is GameObject ? (GameObject)t : gameObject;
    }

    static object Blend(object a, object b, float t)
    {
        if (a is Vector3 || b is Vector3)
        {
            Vector3 x = a is Vector2 ? (Vector3)(Vector2)a : (Vector3)a, y = b is Vector2 ? (Vector3)(Vector2)b : (Vector3)b;
            return x + (y - x) * t;
        }
        if (a is Vector2) { Vector2 x = (Vector2)a, y = (Vector2)b; return x + (y - x) * t; }
        if (a is Color) { Color x = (Color)a, y = (Color)b; return x + (y - x) * t; }
        if (a is Rect)
        {
            Rect x = (Rect)a, y = (Rect)b;
            return new Rect(L(x.x, y.x, t), L(x.y, y.y, t), L(x.width, y.width, t), L(x.height, y.height, t));
        }
        return L(Convert.ToSingle(a), Convert.ToSingle(b), t);
    }

    static float L(float a, float b, float t) { return a + (b - a) * t; }

    // Progress 0..1 through the ease curve (Penner's formulas, normalised to start 0 and end 1).
    static float Ease(EaseType e, float t)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (e)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2);
            case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: t -= 1; return t * t * t + 1;
            case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : (t - 1) * (2 * t - 2) * (2 * t - 2) + 1;
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeOutQuart: t -= 1; return 1 - t * t * t * t;
            case EaseType.easeInOutQuart: if (t < 0.5f) return 8 * t * t * t * t; t -= 1; return 1 - 8 * t * t * t * t;
            case EaseType.easeInQuint: return t * t * t * t * t;
            case EaseType.easeOutQuint: t -= 1; return t * t * t * t * t + 1;
            case EaseType.easeInOutQuint: if (t < 0.5f) return 16 * t * t * t * t * t; t -= 1; return 16 * t * t * t * t * t + 1;
            case EaseType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case EaseType.easeOutSine: return Mathf.Sin(t * Mathf.PI / 2);
            case EaseType.easeInOutSine: return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
            case EaseType.easeInExpo: return t == 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
            case EaseType.easeOutExpo: return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
            case EaseType.easeInOutExpo:
                if (t == 0 || t == 1) return t;
                return t < 0.5f ? 0.5f * Mathf.Pow(2, 20 * t - 10) : 1 - 0.5f * Mathf.Pow(2, -20 * t + 10);
            case EaseType.easeInCirc: return 1 - Mathf.Sqrt(1 - t * t);
            case EaseType.easeOutCirc: t -= 1; return Mathf.Sqrt(1 - t * t);
            case EaseType.easeInOutCirc:
                return t < 0.5f ? 0.5f * (1 - Mathf.Sqrt(1 - 4 * t * t)) : 0.5f * (Mathf.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1);
            case EaseType.easeInBack: return t * t * ((s + 1) * t - s);
            case EaseType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            case EaseType.easeInOutBack:
                t *= 2;
                if (t < 1) return 0.5f * t * t * ((s2 + 1) * t - s2);
                t -= 2; return 0.5f * (t * t * ((s2 + 1) * t + s2) + 2);
            case EaseType.easeInBounce: return 1 - Bounce(1 - t);
            case EaseType.easeOutBounce: return Bounce(t);
            case EaseType.easeInOutBounce: return t < 0.5f ? 0.5f * (1 - Bounce(1 - 2 * t)) : 0.5f * Bounce(2 * t - 1) + 0.5f;
            case EaseType.easeInElastic: return t == 0 || t == 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
            case EaseType.easeOutElastic:
            case EaseType.punch:
                return t == 0 || t == 1 ? t : Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * 2 * Mathf.PI / 0.3f) + 1;
            case EaseType.easeInOutElastic:
                if (t == 0 || t == 1) return t;
                t = 2 * t - 1;
                if (t < 0) return -0.5f * Mathf.Pow(2, 10 * t) * Mathf.Sin((t - 0.1125f) * 2 * Mathf.PI / 0.45f);
                return 0.5f * Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.1125f) * 2 * Mathf.PI / 0.45f) + 1;
            case EaseType.spring:
                return (Mathf.Sin(t * Mathf.PI * (0.2f + 2.5f * t * t * t)) * Mathf.Pow(1 - t, 2.2f) + t) * (1 + 1.2f * (1 - t));
        }
        return t;
    }

    static float Bounce(float t)
    {
        if (t < 1 / 2.75f) return 7.5625f * t * t;
        if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
        if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
