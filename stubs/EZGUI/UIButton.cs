// Stand-in for the EZ GUI kit's UIButton: a button with a label, an enabled flag and a hidden
// state.
using System;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    /// <summary>The button's label (a field, so Instantiate copies it).</summary>
    public string text = "";

    /// <summary>False makes the button ignore input.</summary>
    public bool controlIsEnabled = true;

    /// <summary>Set by Hide.</summary>
    public bool hidden;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public void Hide(bool tf)
    {
        hidden = tf;
    }

    public bool IsHidden()
    {
        return hidden;
    }
}
