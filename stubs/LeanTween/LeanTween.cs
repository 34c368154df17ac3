// Stand-in for LeanTween (DentedPixel tween library): tweens advanced on the frame loop, linear for every ease, with delay, loops, cancel and callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This is a subset of LeanTween's types: the library also has easeInCubic, easeInOutElastic,
/// easeSpring and more.
/// </summary>
public enum LeanTweenType
{
    linear, easeOutQuad, easeInQuad, easeInOutQuad, easeInSine, easeOutSine, easeInOutSine,
    easeOutBounce, easeInBack, easeOutBack, easeOutElastic, once, clamp, pingPong,
}

public class LTDescr
{
    internal readonly GameObject gameObject;
    internal bool done;
    readonly float time;
    readonly Func<Action<float>> init;
    Action<float> apply;
    float passed, delay;
    int loopCount = 1;
    LeanTweenType loopType = LeanTweenType.once;
    bool reverse, useUnscaledTime, destroyOnComplete;
    internal Action<float> onUpdateFloat;
    internal Action<Color> onUpdateColor;
    public Action onComplete;

    // init runs when the delay is over: it reads the start values and returns how to apply a ratio 0..1.
    internal LTDescr(GameObject gameObject, float time, Func<Action<float>> init)
    {
        this.gameObject = gameObject;
        this.time = time;
        this.init = init;
    }

    /// <summary>
    /// The ease type is dropped here; in LeanTween the ratio is bent through the chosen curve, so
    /// easeOutElastic overshoots the target and settles back there, while here it stops at the
    /// target.
    /// </summary>
    public LTDescr setEase(LeanTweenType easeType) { return this; }
    public LTDescr setDelay(float delay) { this.delay = delay; return this; }
    public LTDescr setIgnoreTimeScale(bool useUnscaledTime) { this.useUnscaledTime = useUnscaledTime; return this; }
    public LTDescr setDestroyOnComplete(bool doesDestroy) { destroyOnComplete = doesDestroy; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }
    public LTDescr setOnUpdate(Action<float> onUpdate) { onUpdateFloat = onUpdate; return this; }
    public LTDescr setOnUpdateColor(Action<Color> onUpdate) { onUpdateColor = onUpdate; return this; }
    public LTDescr setLoopPingPong() { loopType = LeanTweenType.pingPong; loopCount = -1; return this; }
    public LTDescr setLoopClamp() { loopType = LeanTweenType.clamp; loopCount = -1; return this; }
    public LTDescr setLoopCount(int loopCount) { return setRepeat(loopCount); }

    // Each pass counts once, so a ping-pong with 2 goes there and back; -1 loops for ever.
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if (loopType == LeanTweenType.once && repeat != 1)
            loopType = LeanTweenType.clamp;
        return this;
    }

    internal void Step(float scaledDelta, float unscaledDelta)
    {
        if (gameObject == null)
        {
            done = true;
            return;
        }
        float dt = useUnscaledTime ? unscaledDelta : scaledDelta;
        if (delay > 0f)
        {
            delay -= dt;
            if (delay > 0f)
                return;
            dt = -delay;
        }
        if (apply == null)
            apply = init();
        passed += dt;
        bool end = passed >= time;
        float ratio = end ? 1f : passed / time;
        apply(reverse ? 1f - ratio : ratio);
        if (!end || done)
            return;
        if (loopCount > 0)
            loopCount--;
        if (loopCount != 0)
        {
            passed = 0f;
            if (loopType == LeanTweenType.pingPong)
                reverse = !reverse;
            return;
        }
        done = true;
        if (destroyOnComplete)
            UnityEngine.Object.Destroy(gameObject);
        if (onComplete != null)
            onComplete();
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static LeanTweenRunner runner;

    static LeanTween()
    {
        Player.OnReset += tweens.Clear;
    }

    internal static void Update()
    {
        foreach (LTDescr tween in tweens.ToArray())
            if (!tween.done)
                tween.Step(Time.deltaTime, Time.unscaledDeltaTime);
        tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject gameObject, float time, Func<Action<float>> init)
    {
        if (runner == null)
        {
            GameObject host = new GameObject("~LeanTween");
            UnityEngine.Object.DontDestroyOnLoad(host);
            runner = host.AddComponent<LeanTweenRunner>();
        }
        LTDescr tween = new LTDescr(gameObject, time, init);
        tweens.Add(tween);
        return tween;
    }

    static LTDescr Tween(GameObject gameObject, float time, Func<Vector3> get, Action<Vector3> set, Vector3 to)
    {
        return Add(gameObject, time, () =>
        {
            Vector3 from = get();
            return r => set(Vector3.LerpUnclamped(from, to, r));
        });
    }

    static LTDescr Tween(GameObject gameObject, float time, Func<float> get, Action<float> set, float to)
    {
        return Add(gameObject, time, () =>
        {
            float from = get();
            return r => set(Mathf.LerpUnclamped(from, to, r));
        });
    }

    // Rotations take the short way round, as LeanTween does.
    static Vector3 Closest(Vector3 from, Vector3 to)
    {
        return new Vector3(from.x + Mathf.DeltaAngle(from.x, to.x), from.y + Mathf.DeltaAngle(from.y, to.y), from.z + Mathf.DeltaAngle(from.z, to.z));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.position, v => t.position = v, to);
    }

    // Cubic Bezier segments of four points each, in LeanTween's order: start, control 2, control 1, end.
    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        int segments = to.Length / 4;
        return Add(gameObject, time, () => r =>
        {
            int i = Mathf.Min((int)(r * segments), segments - 1);
            float u = r * segments - i, v = 1f - u;
            Vector3 a = to[i * 4], c1 = to[i * 4 + 2], c2 = to[i * 4 + 1], d = to[i * 4 + 3];
            t.position = a * (v * v * v) + c1 * (3f * v * v * u) + c2 * (3f * v * u * u) + d * (u * u * u);
        });
    }

    // Catmull-Rom through the points; the first and last only steer the ends.
    public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time)
    {
        Transform t = gameObject.transform;
        int segments = to.Length - 3;
        return Add(gameObject, time, () => r =>
        {
            int i = Mathf.Min((int)(r * segments), segments - 1);
            float u = r * segments - i;
            Vector3 p0 = to[i], p1 = to[i + 1], p2 = to[i + 2], p3 = to[i + 3];
            t.position = 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
        });
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.position.x, x => t.position = new Vector3(x, t.position.y, t.position.z), to);
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.position.y, y => t.position = new Vector3(t.position.x, y, t.position.z), to);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localPosition, v => t.localPosition = v, to);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localPosition.x, x => t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z), to);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localPosition.y, y => t.localPosition = new Vector3(t.localPosition.x, y, t.localPosition.z), to);
    }

    public static LTDescr rotate(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.eulerAngles, end = Closest(from, to);
            return r => t.eulerAngles = Vector3.LerpUnclamped(from, end, r);
        });
    }

    public static LTDescr rotateLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            Vector3 from = t.localEulerAngles, end = Closest(from, to);
            return r => t.localEulerAngles = Vector3.LerpUnclamped(from, end, r);
        });
    }

    public static LTDescr rotateY(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = t.eulerAngles.y, end = from + Mathf.DeltaAngle(from, to);
            return r => t.eulerAngles = new Vector3(t.eulerAngles.x, Mathf.LerpUnclamped(from, end, r), t.eulerAngles.z);
        });
    }

    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Add(gameObject, time, () =>
        {
            float from = t.eulerAngles.z, end = from + Mathf.DeltaAngle(from, to);
            return r => t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, Mathf.LerpUnclamped(from, end, r));
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale, v => t.localScale = v, to);
    }

    public static LTDescr scale(RectTransform rectTrans, Vector3 to, float time)
    {
        return scale(rectTrans.gameObject, to, time);
    }

    public static LTDescr scaleX(GameObject gameObject, float to, float time)
    {
        Transform t = gameObject.transform;
        return Tween(gameObject, time, () => t.localScale.x, x => t.localScale = new Vector3(x, t.localScale.y, t.localScale.z), to);
    }

    // The UI graphic on the rect transform changes colour.
    public static LTDescr color(RectTransform rectTrans, Color to, float time)
    {
        UnityEngine.UI.Graphic graphic = rectTrans.GetComponent<UnityEngine.UI.Graphic>();
        return Add(rectTrans.gameObject, time, () =>
        {
            Color from = graphic != null ? graphic.color : to;
            return r =>
            {
                if (graphic != null)
                    graphic.color = Color.Lerp(from, to, r);
            };
        });
    }

    public static LTDescr value(GameObject gameObject, float from, float to, float time)
    {
        LTDescr tween = null;
        tween = Add(gameObject, time, () => r =>
        {
            if (tween.onUpdateFloat != null)
                tween.onUpdateFloat(Mathf.LerpUnclamped(from, to, r));
        });
        return tween;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return value(gameObject, from, to, time).setOnUpdate(callOnUpdate);
    }

    public static LTDescr value(GameObject gameObject, Color from, Color to, float time)
    {
        LTDescr tween = null;
        tween = Add(gameObject, time, () => r =>
        {
            if (tween.onUpdateColor != null)
                tween.onUpdateColor(Color.Lerp(from, to, r));
        });
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in tweens)
            if (tween.gameObject == gameObject)
                tween.done = true;
    }

    public static bool isTweening(GameObject gameObject)
    {
        return tweens.Exists(t => !t.done && t.gameObject == gameObject);
    }
}

sealed class LeanTweenRunner : MonoBehaviour
{
    void Update()
    {
        LeanTween.Update();
    }
}
