// Stand-ins for the EZ GUI kit's AnimatePosition, AnimateScale and AnimateRotation: take the
// subject's position, local scale or local Euler angles to a value over a duration.
using System;
using UnityEngine;

/// <summary>Moves transform.position.</summary>
public class AnimatePosition : EZTweenAnimation
{
    public static AnimatePosition Do(GameObject sub, EZAnimation.ANIM_MODE mode, Vector3 dest, EZAnimation.Interpolator interp,
                                     float duration, float delay, EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Tween(new AnimatePosition(), Property.Position, sub, mode, dest, interp, duration, delay, startDel, endDel);
    }
}

/// <summary>Scales transform.localScale from an explicit start: To ends at dest, By ends at the start scaled by dest.</summary>
public class AnimateScale : EZTweenAnimation
{
    public static AnimateScale Do(GameObject sub, EZAnimation.ANIM_MODE mode, Vector3 start, Vector3 dest, EZAnimation.Interpolator interp,
                                  float duration, float delay, EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        AnimateScale anim = new AnimateScale();
        anim.from = start;
        anim.to = mode == EZAnimation.ANIM_MODE.To ? dest : Vector3.Scale(start, dest);
        anim.Run(sub, Property.Scale, interp, duration, delay, startDel, endDel);
        return anim;
    }

    protected override void OnBegin()
    {
    }
}

/// <summary>Turns transform.localEulerAngles.</summary>
public class AnimateRotation : EZTweenAnimation
{
    public static AnimateRotation Do(GameObject sub, EZAnimation.ANIM_MODE mode, Vector3 amount, EZAnimation.Interpolator interp,
                                     float duration, float delay, EZAnimation.CompletionDelegate startDel, EZAnimation.CompletionDelegate endDel)
    {
        return Tween(new AnimateRotation(), Property.Rotation, sub, mode, amount, interp, duration, delay, startDel, endDel);
    }
}
