// A small working replacement for LeanTween, the tweening library (not served by NuGet): moveX and
// moveY move a RectTransform's anchored position to a value over a time, after a delay, linearly or
// on a spring that overshoots and settles exactly on the value. Host.Frame advances the tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeSpring }

public static class LeanTween
{
    internal static readonly List<LTDescr> tweens = new List<LTDescr>();

    public static LTDescr moveX(RectTransform target, float to, float time) => Add(new LTDescr(target, 0, to, time));
    public static LTDescr moveY(RectTransform target, float to, float time) => Add(new LTDescr(target, 1, to, time));

    static LTDescr Add(LTDescr tween)
    {
        tweens.Add(tween);
        return tween;
    }

    internal static void Advance(float deltaTime) => tweens.RemoveAll(t => t.Advance(deltaTime));
}

public class LTDescr
{
    readonly RectTransform target;
    readonly int axis;
    readonly float to, time;
    float delay, elapsed, from;
    bool moving;
    LeanTweenType ease;

    internal LTDescr(RectTransform target, int axis, float to, float time)
    {
        this.target = target;
        this.axis = axis;
        this.to = to;
        this.time = time;
    }

    public LTDescr setEase(LeanTweenType ease)
    {
        this.ease = ease;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    // Moves the target for one frame; true once it stands on the value.
    internal bool Advance(float deltaTime)
    {
        elapsed += deltaTime;
        if (elapsed < delay)
            return false;
        if (!moving)
        {
            from = axis == 0 ? target.anchoredPosition3D.x : target.anchoredPosition3D.y;
            moving = true;
        }
        float t = time > 0 ? Math.Min(1, (elapsed - delay) / time) : 1;
        if (ease == LeanTweenType.easeSpring)
            t = 1 - (float)(Math.Pow(1 - t, 3) * Math.Cos(2.5 * Math.PI * t));
        float value = from + (to - from) * t;
        if (axis == 0)
            target.anchoredPosition3D.x = value;
        else
            target.anchoredPosition3D.y = value;
        return elapsed - delay >= time;
    }
}
