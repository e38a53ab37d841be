// Stand-in for NGUI: EventDelegate, the callbacks that NGUI widgets keep in lists and call.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() { callback(); }

    /// <summary>
    /// Adds duplicates: the same callback added twice runs twice here, while NGUI's Add keeps one.
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        return list.RemoveAll(d => d.callback == callback) > 0;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}
