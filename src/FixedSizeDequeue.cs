using System.Collections.Generic;

/// <summary>
/// Queue with a fixed capacity; pushing onto a full one drops the oldest entry.
/// </summary>
public class FixedSizeDequeue<T>
{
    private int _size;
    private LinkedList<T> _list = new LinkedList<T>();

    public FixedSizeDequeue(int size)
    {
        _size = size;
    }

    public bool isEmpty { get { return _list.Count == 0; } }

    public void PushBack(T item)
    {
        if (_list.Count >= _size) _list.RemoveFirst();
        _list.AddLast(item);
    }

    public T PopFront()
    {
        T item = _list.First.Value;
        _list.RemoveFirst();
        return item;
    }
}
