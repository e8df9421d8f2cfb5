// Stand-in for the EZ GUI kit's UIListItem: an item of a UIScrollList carrying the caller's data
// and its position in the list.
using System;
using UnityEngine;

public class UIListItem : UIButton
{
    /// <summary>Whatever the caller attached to the item.</summary>
    public object Data { get; set; }

    /// <summary>Position in the list, set by UIScrollList.CreateItem.</summary>
    public int Index { get; set; }
}
