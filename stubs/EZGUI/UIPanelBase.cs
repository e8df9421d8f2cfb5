// Stand-in for the EZ GUI kit's UIPanelBase: a panel that is brought in and dismissed through
// transitions. A transition moves nothing; one started by BringIn or Dismiss completes on the
// next frame, and the Immediate variants complete it at once.
using System;
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
    public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);

    /// <summary>Index of the transition BringIn starts.</summary>
    public const int BringInTransition = 0;

    /// <summary>Index of the transition Dismiss starts.</summary>
    public const int DismissTransition = 2;

    /// <summary>The panel's transitions, made here so they exist before Awake.</summary>
    public EZTransition[] transitions = { new EZTransition(), new EZTransition(), new EZTransition(), new EZTransition() };

    bool showing;
    EZTransition running;
    int startFrame;
    TransitionCompleteDelegate tempDelegates;

    /// <summary>True after BringIn, false after Dismiss.</summary>
    public bool IsShowing
    {
        get { return showing; }
    }

    /// <summary>The i-th transition, or null when out of range.</summary>
    public EZTransition GetTransition(int i)
    {
        if (i < 0 || i >= transitions.Length)
        {
            return null;
        }
        return transitions[i];
    }

    /// <summary>Calls del once, when the panel's next transition (or the running one) completes.</summary>
    public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
    {
        tempDelegates += del;
    }

    public void BringIn()
    {
        showing = true;
        StartTransition(BringInTransition);
    }

    public void Dismiss()
    {
        showing = false;
        StartTransition(DismissTransition);
    }

    public void BringInImmediate()
    {
        BringIn();
        CompleteTransition();
    }

    public void DismissImmediate()
    {
        Dismiss();
        CompleteTransition();
    }

    void StartTransition(int index)
    {
        running = GetTransition(index);
        startFrame = Time.frameCount;
    }

    /// <summary>Completes a transition started in an earlier frame.</summary>
    void Update()
    {
        if (running != null && Time.frameCount > startFrame)
        {
            CompleteTransition();
        }
    }

    /// <summary>Ends the running transition and calls, then clears, the temp delegates.</summary>
    void CompleteTransition()
    {
        EZTransition done = running;
        running = null;
        TransitionCompleteDelegate dels = tempDelegates;
        tempDelegates = null;
        if (dels != null)
        {
            dels(this, done);
        }
    }
}
