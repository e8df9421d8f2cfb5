// Stand-in for the EZ GUI kit's EZTransition and AnimParams: a panel transition and its
// editable animation settings. Transitions here carry settings only; they move nothing.
using System;
using UnityEngine;

/// <summary>Settings of one animation of a transition.</summary>
public class AnimParams
{
    public Vector3 vec;
}

public class EZTransition
{
    public AnimParams[] animParams = { new AnimParams() };
}
