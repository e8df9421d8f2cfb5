// Stand-ins for the EZ GUI kit's PunchScale, PunchPosition, PunchRotation, Shake and Crash: move
// the subject's local scale, position or local Euler angles about where they start, and return
// them there at the end.
using System;
using UnityEngine;

/// <summary>Goes out by amount and back, along a half sine.</summary>
public abstract class EZPunchAnimation : EZShakeAnimation
{
    protected override float Offset(float t)
    {
        return Mathf.Sin(Mathf.PI * t);
    }
}

/// <summary>Punches transform.localScale.</summary>
public class PunchScale : EZPunchAnimation
{
    public static PunchScale Do(GameObject sub, Vector3 amount, float duration, float delay,
                                EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Swing(new PunchScale(), Property.Scale, sub, amount, duration, delay, startDel, endDel);
    }
}

/// <summary>Punches transform.position.</summary>
public class PunchPosition : EZPunchAnimation
{
    public static PunchPosition Do(GameObject sub, Vector3 amount, float duration, float delay,
                                   EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Swing(new PunchPosition(), Property.Position, sub, amount, duration, delay, startDel, endDel);
    }
}

/// <summary>Punches transform.localEulerAngles.</summary>
public class PunchRotation : EZPunchAnimation
{
    public static PunchRotation Do(GameObject sub, Vector3 amount, float duration, float delay,
                                   EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Swing(new PunchRotation(), Property.Rotation, sub, amount, duration, delay, startDel, endDel);
    }
}

/// <summary>
/// Swings transform.position rate times over the duration, each swing out by up to amount and
/// back, alternating sides (half sine waves, so a shake still shows at a frame time of half a swing).
/// </summary>
public class Shake : EZShakeAnimation
{
    float rate;

    public static Shake Do(GameObject sub, Vector3 amount, float rate, float duration, float delay,
                           EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Swing(new Shake { rate = rate }, Property.Position, sub, amount, duration, delay, startDel, endDel);
    }

    protected override float Offset(float t)
    {
        return Mathf.Sin(Mathf.PI * rate * t);
    }
}

/// <summary>Jolts transform.position by up to amount, dying away over the duration.</summary>
public class Crash : EZShakeAnimation
{
    /// <summary>Swings over the duration.</summary>
    const float Swings = 4f;

    public static Crash Do(GameObject sub, Vector3 amount, float duration, float delay,
                           EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Swing(new Crash(), Property.Position, sub, amount, duration, delay, startDel, endDel);
    }

    protected override float Offset(float t)
    {
        return Mathf.Sin(2f * Mathf.PI * Swings * t) * (1f - t);
    }
}
