// Stand-in for the Google Analytics tracker facade: records events and page views, shared by all
// instances, instead of sending them.
using System;
using System.Collections.Generic;

public class GATrackerFacade
{
    /// <summary>Every event recorded by any instance, in order.</summary>
    public static readonly List<string> Events = new List<string>();

    /// <summary>Every page view recorded by any instance, in order.</summary>
    public static readonly List<string> PageViews = new List<string>();

    public void Record(string evt)
    {
        Events.Add(evt);
    }

    public void GAPageView(string page)
    {
        PageViews.Add(page);
    }

    public static void Reset()
    {
        Events.Clear();
        PageViews.Clear();
    }
}
