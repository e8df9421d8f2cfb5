// Stand-in for the EZ GUI kit's UIPanelManager: keeps which panel of a menu is current, and
// swaps panels by dismissing the current one and bringing in the next.
using System;
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
    static UIPanelManager cached;

    /// <summary>Panel brought in by Start, set by the host.</summary>
    public UIPanelBase initialPanel;

    UIPanelBase current;

    /// <summary>The manager in the scene, found again once the cached one is destroyed.</summary>
    public static UIPanelManager instance
    {
        get
        {
            if (!cached)
            {
                cached = FindObjectOfType(typeof(UIPanelManager)) as UIPanelManager;
            }
            return cached;
        }
    }

    /// <summary>The panel last brought in, or null when none or dismissed.</summary>
    public UIPanelBase CurrentPanel
    {
        get { return current; }
    }

    void Start()
    {
        if (initialPanel != null)
        {
            BringIn(initialPanel);
        }
    }

    public void BringIn(UIPanelBase panel)
    {
        Swap(panel, false);
    }

    public void BringIn(string panelName)
    {
        BringIn(FindPanel(panelName));
    }

    public void BringInImmediate(UIPanelBase panel)
    {
        Swap(panel, true);
    }

    public void BringInImmediate(string panelName)
    {
        BringInImmediate(FindPanel(panelName));
    }

    /// <summary>Dismisses the current panel and brings in panel, which becomes current.</summary>
    void Swap(UIPanelBase panel, bool immediate)
    {
        if (panel == null)
        {
            return;
        }
        if (current != null && current != panel)
        {
            if (immediate) current.DismissImmediate(); else current.Dismiss();
        }
        current = panel;
        if (immediate) panel.BringInImmediate(); else panel.BringIn();
    }

    /// <summary>Dismisses the current panel; none is current afterwards.</summary>
    public void Dismiss()
    {
        if (current != null)
        {
            current.Dismiss();
        }
        current = null;
    }

    public void DismissImmediate()
    {
        if (current != null)
        {
            current.DismissImmediate();
        }
        current = null;
    }

    UIPanelBase FindPanel(string panelName)
    {
        GameObject go = GameObject.Find(panelName);
        if (go == null)
        {
            Debug.LogWarning("UIPanelManager: no panel named " + panelName);
            return null;
        }
        return go.GetComponent<UIPanelBase>();
    }
}
