// Stand-in for the EZ GUI kit's SpriteText: a text label that keeps its text and colour.
using System;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    /// <summary>The label's text (a field, so Instantiate copies it).</summary>
    public string text = "";

    /// <summary>The label's colour (a field, so Instantiate copies it).</summary>
    public Color color = Color.white;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }

    public Color Color
    {
        get { return color; }
    }

    public void SetColor(Color c)
    {
        color = c;
    }
}
