// Stand-in for the Messenger event hub the game's scripts call, written from those calls: named
// events with no argument or with one, listeners added and removed, Cleanup forgets them all.
using System;
using System.Collections.Generic;

public static class Messenger
{
    static readonly Dictionary<string, Delegate> s_Events = new Dictionary<string, Delegate>();

    static void Add(string eventType, Delegate handler)
    {
        Delegate current;
        s_Events.TryGetValue(eventType, out current);
        s_Events[eventType] = Delegate.Combine(current, handler);
    }

    static void Remove(string eventType, Delegate handler)
    {
        Delegate current;
        if (s_Events.TryGetValue(eventType, out current))
            s_Events[eventType] = Delegate.Remove(current, handler);
    }

    static Delegate Get(string eventType)
    {
        Delegate current;
        s_Events.TryGetValue(eventType, out current);
        return current;
    }

    public static void AddListener(string eventType, Action handler)
    {
        Add(eventType, handler);
    }

    public static void AddListener<T>(string eventType, Action<T> handler)
    {
        Add(eventType, handler);
    }

    public static void RemoveListener(string eventType, Action handler)
    {
        Remove(eventType, handler);
    }

    public static void RemoveListener<T>(string eventType, Action<T> handler)
    {
        Remove(eventType, handler);
    }

    public static void Broadcast(string eventType)
    {
        Action handler = Get(eventType) as Action;
        if (handler != null)
            handler();
    }

    public static void Broadcast<T>(string eventType, T arg)
    {
        Action<T> handler = Get(eventType) as Action<T>;
        if (handler != null)
            handler(arg);
    }

    public static void Cleanup()
    {
        s_Events.Clear();
    }
}
