// Stand-in for the string-keyed Messenger event hub the game's scripts broadcast through.
using System;
using System.Collections.Generic;

/// <summary>Listener of an event without payload.</summary>
public delegate void Callback();

/// <summary>Listener of an event carrying one argument.</summary>
public delegate void Callback<T>(T arg);

/// <summary>
/// Events without payload. Listeners run in the order added; a broadcast runs over a snapshot,
/// so listeners may add or remove listeners while it runs.
/// </summary>
public static class Messenger
{
    static readonly Dictionary<string, List<Callback>> table = new Dictionary<string, List<Callback>>();
    static readonly List<Action> clearActions = new List<Action>();

    public static void AddListener(string eventType, Callback handler)
    {
        List<Callback> list;
        if (!table.TryGetValue(eventType, out list))
        {
            list = new List<Callback>();
            table[eventType] = list;
        }
        list.Add(handler);
    }

    /// <summary>Removes one registration of handler; does nothing when it is not there.</summary>
    public static void RemoveListener(string eventType, Callback handler)
    {
        List<Callback> list;
        if (table.TryGetValue(eventType, out list))
        {
            list.Remove(handler);
        }
    }

    public static void Broadcast(string eventType)
    {
        List<Callback> list;
        if (!table.TryGetValue(eventType, out list))
        {
            return;
        }
        foreach (Callback handler in list.ToArray())
        {
            handler();
        }
    }

    /// <summary>Drops every listener, of every payload type.</summary>
    public static void Cleanup()
    {
        table.Clear();
        foreach (Action clear in clearActions.ToArray())
        {
            clear();
        }
    }

    /// <summary>Lets each Messenger&lt;T&gt; have its table cleared by Cleanup.</summary>
    internal static void RegisterClear(Action clear)
    {
        clearActions.Add(clear);
    }
}

/// <summary>
/// Events carrying a T. A listener hears only broadcasts made with its own payload type.
/// </summary>
public static class Messenger<T>
{
    static readonly Dictionary<string, List<Callback<T>>> table = new Dictionary<string, List<Callback<T>>>();

    static Messenger()
    {
        Messenger.RegisterClear(table.Clear);
    }

    public static void AddListener(string eventType, Callback<T> handler)
    {
        List<Callback<T>> list;
        if (!table.TryGetValue(eventType, out list))
        {
            list = new List<Callback<T>>();
            table[eventType] = list;
        }
        list.Add(handler);
    }

    /// <summary>Removes one registration of handler; does nothing when it is not there.</summary>
    public static void RemoveListener(string eventType, Callback<T> handler)
    {
        List<Callback<T>> list;
        if (table.TryGetValue(eventType, out list))
        {
            list.Remove(handler);
        }
    }

    public static void Broadcast(string eventType, T arg)
    {
        List<Callback<T>> list;
        if (!table.TryGetValue(eventType, out list))
        {
            return;
        }
        foreach (Callback<T> handler in list.ToArray())
        {
            handler(arg);
        }
    }
}
