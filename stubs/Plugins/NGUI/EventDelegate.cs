// Stand-in for the NGUI plug-in: EventDelegate, a callback held in a UI event list.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback _callback;

    public EventDelegate(Callback callback)
    {
        _callback = callback;
    }

    public void Execute()
    {
        if (_callback != null) _callback();
    }

    public override bool Equals(object obj)
    {
        var other = obj as EventDelegate;
        if (other == null) return false;
        if (_callback == null || other._callback == null) return _callback == other._callback;
        return ReferenceEquals(_callback.Target, other._callback.Target) && _callback.Method == other._callback.Method;
    }

    public override int GetHashCode()
    {
        return _callback == null ? 0 : _callback.Method.GetHashCode();
    }

    // Adds the callback unless an equal one is already in the list.
    public static void Add(List<EventDelegate> list, Callback callback)
    {
        var del = new EventDelegate(callback);
        if (!list.Contains(del)) list.Add(del);
    }

    public static void Set(List<EventDelegate> list, Callback callback)
    {
        list.Clear();
        list.Add(new EventDelegate(callback));
    }

    // Runs a copy of the list, so callbacks may change the list itself.
    public static void Execute(List<EventDelegate> list)
    {
        foreach (var del in list.ToArray()) del.Execute();
    }
}
