// Stand-in for the EZ GUI kit's UIScrollList: a list of items cloned from templates, with a
// selected item. The host sets SelectedItem and calls the list's handler by name.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
    List<UIListItem> items = new List<UIListItem>();

    public UIListItem SelectedItem { get; set; }

    public int Count
    {
        get { return items.Count; }
    }

    public UIListItem CreateItem(GameObject prefab)
    {
        return CreateItem(prefab, null);
    }

    /// <summary>
    /// Clones the template under the list and appends its UIListItem; text, when not null,
    /// becomes the item's Text. Returns null when the template has no UIListItem.
    /// </summary>
    public UIListItem CreateItem(GameObject prefab, string text)
    {
        GameObject clone = UnityEngine.Object.Instantiate(prefab) as GameObject;
        clone.transform.parent = transform;
        UIListItem item = clone.GetComponent<UIListItem>();
        if (item == null)
        {
            Debug.LogError("UIScrollList: template " + prefab.name + " has no UIListItem");
            return null;
        }
        item.Index = items.Count;
        if (text != null)
        {
            item.Text = text;
        }
        items.Add(item);
        return item;
    }

    /// <summary>The item at position i, or null when out of range.</summary>
    public UIListItem GetItem(int i)
    {
        if (i < 0 || i >= items.Count)
        {
            return null;
        }
        return items[i];
    }

    /// <summary>Empties the list, destroying the items' objects when destroy is true.</summary>
    public void ClearList(bool destroy)
    {
        if (destroy)
        {
            foreach (UIListItem item in items)
            {
                if (item != null)
                {
                    Destroy(item.gameObject);
                }
            }
        }
        items.Clear();
        SelectedItem = null;
    }
}
