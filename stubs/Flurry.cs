// Stand-in for the Flurry analytics agent: records sessions and events instead of sending them.
using System;
using System.Collections.Generic;

public class FlurryAgent
{
    static readonly FlurryAgent instance = new FlurryAgent();

    public static FlurryAgent Instance
    {
        get { return instance; }
    }

    /// <summary>True between onStartSession and onEndSession.</summary>
    public bool InSession { get; private set; }

    /// <summary>Key of each session started, in order.</summary>
    public readonly List<string> Sessions = new List<string>();

    /// <summary>Number of onEndSession calls.</summary>
    public int SessionsEnded { get; private set; }

    /// <summary>Each event logged, in order.</summary>
    public readonly List<string> Events = new List<string>();

    public void onStartSession(string key)
    {
        InSession = true;
        Sessions.Add(key);
    }

    public void onEndSession()
    {
        InSession = false;
        SessionsEnded++;
    }

    public void logEvent(string id)
    {
        Events.Add(id);
    }

    /// <summary>Clears what the agent recorded; Instance stays the same object.</summary>
    public static void Reset()
    {
        instance.InSession = false;
        instance.Sessions.Clear();
        instance.SessionsEnded = 0;
        instance.Events.Clear();
    }
}
