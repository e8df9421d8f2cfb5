// Stand-in for the EZ GUI kit's EZAnimation: the base of the animations that move, scale, rotate
// or shake a GameObject over game time. Each animation is stepped by the EZAnimationRunner on its
// subject and ends with its subject.
using System;
using UnityEngine;

public abstract class EZAnimation
{
    public delegate void CompletionDelegate(EZAnimation anim);

    /// <summary>Value at time (0..duration) of an ease from start to start + delta.</summary>
    public delegate float Interpolator(float time, float start, float delta, float duration);

    /// <summary>To: the vector is the end value. By: the end value is the start plus the vector.</summary>
    public enum ANIM_MODE { To, By }

    public static readonly Interpolator linear = Linear;

    /// <summary>Which transform value an animation drives.</summary>
    protected enum Property { Position, Scale, Rotation }

    /// <summary>Slack for float sums of frame times.</summary>
    const float Epsilon = 0.00001f;

    protected GameObject subject;
    protected Property property;
    protected Interpolator interpolator;
    float duration;
    float delay;
    CompletionDelegate startDel;
    CompletionDelegate endDel;
    float elapsed;
    bool started;
    bool finished;

    /// <summary>The GameObject being animated.</summary>
    public object GetSubject()
    {
        return subject;
    }

    static float Linear(float time, float start, float delta, float duration)
    {
        if (duration <= 0f)
        {
            return start + delta;
        }
        return start + delta * time / duration;
    }

    /// <summary>Records the settings and hands the animation to its subject's runner; a zero delay starts it at once.</summary>
    protected void Run(GameObject subject, Property property, Interpolator interpolator, float duration, float delay,
                       CompletionDelegate startDel, CompletionDelegate endDel)
    {
        this.subject = subject;
        this.property = property;
        this.interpolator = interpolator != null ? interpolator : linear;
        this.duration = duration;
        this.delay = delay;
        this.startDel = startDel;
        this.endDel = endDel;
        if (!subject)
        {
            Debug.LogWarning("EZAnimation: no subject to animate");
            finished = true;
            return;
        }
        EZAnimationRunner.For(subject).Add(this);
        if (delay <= 0f)
        {
            Begin();
        }
    }

    /// <summary>Advances by dt seconds; returns true when the animation is over.</summary>
    internal bool Step(float dt)
    {
        if (finished)
        {
            return true;
        }
        if (!subject)
        {
            finished = true;
            return true;
        }
        elapsed += dt;
        if (!started)
        {
            if (elapsed < delay - Epsilon)
            {
                return false;
            }
            Begin();
            if (finished)
            {
                return true;
            }
        }
        float time = elapsed - delay;
        if (time < duration - Epsilon)
        {
            Apply(Mathf.Clamp01(time / duration));
            return false;
        }
        Apply(1f);
        finished = true;
        if (endDel != null)
        {
            endDel(this);
        }
        return true;
    }

    void Begin()
    {
        started = true;
        OnBegin();
        if (startDel != null)
        {
            startDel(this);
        }
        if (!subject)
        {
            finished = true;
            return;
        }
        Apply(0f);
    }

    /// <summary>Eased fraction of the way at fraction t of the duration.</summary>
    protected float Ease(float t)
    {
        return interpolator(t, 0f, 1f, 1f);
    }

    protected Vector3 Read()
    {
        Transform t = subject.transform;
        switch (property)
        {
            case Property.Scale: return t.localScale;
            case Property.Rotation: return t.localEulerAngles;
            default: return t.position;
        }
    }

    protected void Write(Vector3 v)
    {
        Transform t = subject.transform;
        switch (property)
        {
            case Property.Scale: t.localScale = v; break;
            case Property.Rotation: t.localEulerAngles = v; break;
            default: t.position = v; break;
        }
    }

    /// <summary>Called when the delay is over, before the start delegate: take the start value.</summary>
    protected abstract void OnBegin();

    /// <summary>Puts the subject where it is at fraction t (0..1) of the duration; 1 is the exact end.</summary>
    protected abstract void Apply(float t);
}

/// <summary>
/// An animation taking a transform value from one vector to another: from where it is to vec (To)
/// or by vec (By).
/// </summary>
public abstract class EZTweenAnimation : EZAnimation
{
    protected Vector3 from;
    protected Vector3 to;
    ANIM_MODE mode;
    Vector3 vec;

    protected static T Tween<T>(T anim, Property property, GameObject sub, ANIM_MODE mode, Vector3 vec, Interpolator interp,
                                float duration, float delay, CompletionDelegate startDel, CompletionDelegate endDel) where T : EZTweenAnimation
    {
        anim.mode = mode;
        anim.vec = vec;
        anim.Run(sub, property, interp, duration, delay, startDel, endDel);
        return anim;
    }

    protected override void OnBegin()
    {
        from = Read();
        to = mode == ANIM_MODE.To ? vec : from + vec;
    }

    protected override void Apply(float t)
    {
        if (t >= 1f)
        {
            Write(to);
        }
        else
        {
            Write(from + (to - from) * Ease(t));
        }
    }
}

/// <summary>An animation that moves a transform value about its start and returns to it.</summary>
public abstract class EZShakeAnimation : EZAnimation
{
    protected Vector3 start;
    protected Vector3 amount;

    protected static T Swing<T>(T anim, Property property, GameObject sub, Vector3 amount, float duration, float delay,
                                CompletionDelegate startDel, CompletionDelegate endDel) where T : EZShakeAnimation
    {
        anim.amount = amount;
        anim.Run(sub, property, null, duration, delay, startDel, endDel);
        return anim;
    }

    protected override void OnBegin()
    {
        start = Read();
    }

    protected override void Apply(float t)
    {
        if (t >= 1f)
        {
            Write(start);
        }
        else
        {
            Write(start + amount * Offset(t));
        }
    }

    /// <summary>How far along amount the value is at fraction t; 0 at both ends.</summary>
    protected abstract float Offset(float t);
}
