/*
 * First-in, first-out queue built on a linked list. Unlike Queue, it can also remove the first
 * occurrence of an arbitrary element.
 */
using System.Collections.Generic;

public class SpecialQueue<T>
{
    LinkedList<T> list = new LinkedList<T>();

    public void Enqueue(T t)
    {
        list.AddLast(t);
    }

    public T Dequeue()
    {
        // On an empty queue First is null, so this throws NullReferenceException; callers must
        // check Count first.
        T t = list.First.Value;
        list.RemoveFirst();
        return t;
    }

    public T Peek()
    {
        // Same precondition as Dequeue: on an empty queue First is null and this throws.
        return list.First.Value;
    }

    public bool Remove(T t)
    {
        // Removes only the first matching element, and returns false if none is found.
        return list.Remove(t);
    }

    public void Clear()
    {
        list.Clear();
    }

    public int Count
    {
        get { return list.Count; }
    }
}
