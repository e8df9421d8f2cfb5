// Stand-in for the EZ GUI kit's animation driver: a component on an animated GameObject that
// steps that object's EZAnimations each frame by Time.deltaTime.
using System;
using System.Collections.Generic;
using UnityEngine;

public class EZAnimationRunner : MonoBehaviour
{
    List<EZAnimation> animations = new List<EZAnimation>();

    /// <summary>Number of animations not yet over.</summary>
    public int Count
    {
        get { return animations.Count; }
    }

    /// <summary>The runner on go, added when there is none.</summary>
    public static EZAnimationRunner For(GameObject go)
    {
        EZAnimationRunner runner = go.GetComponent<EZAnimationRunner>();
        if (runner == null)
        {
            runner = go.AddComponent<EZAnimationRunner>();
        }
        return runner;
    }

    internal void Add(EZAnimation anim)
    {
        animations.Add(anim);
    }

    /// <summary>
    /// Steps a snapshot, so animations started by completion delegates wait for the next frame.
    /// Animations of another object (copied here by Instantiate) are dropped.
    /// </summary>
    void Update()
    {
        float dt = Time.deltaTime;
        foreach (EZAnimation anim in animations.ToArray())
        {
            if (anim.GetSubject() != (object)gameObject || anim.Step(dt))
            {
                animations.Remove(anim);
            }
        }
    }
}
