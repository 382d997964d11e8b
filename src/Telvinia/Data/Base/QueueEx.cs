/*
 * A double-ended queue keyed by position. Items added at the front get decreasing negative keys,
 * items added at the end get increasing keys from zero, and the smallest key leaves first.
 * Example: EnqueueEnd(a) gets 0, EnqueueEnd(b) gets 1 and EnQueueFront(c) gets -1, so the dequeue
 * order is c, a, b.
 */
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base;

public class QueueEx<V>
{
    private SortedDictionary<int, V> q = new SortedDictionary<int, V>();

    /// <summary>
    /// Starts at 0 and is decremented before use, so the first front key is -1.
    /// </summary>
    private int queueFrontPosition;

    private int queueLastPosition;

    public int Count => q.Count;

    public bool isEmpty => Count == 0;

    public virtual void EnQueueFront(V item)
    {
        q.Add(--queueFrontPosition, item);
    }

    public virtual void EnqueueEnd(V item)
    {
        // Every equal item is dropped first, so the item appears only once afterward; EnQueueFront
        // does not do this.
        Remove(item);
        q.Add(queueLastPosition++, item);
    }

    public IEnumerable<V> All => q.Values;

    public virtual void Remove(V item)
    {
        foreach (KeyValuePair<int, V> item2 in q.Where((KeyValuePair<int, V> p) => p.Value.Equals(item)).ToList())
        {
            q.Remove(item2.Key);
        }
    }

    public virtual V DequeueFront()
    {
        if (q.Count < 1)
        {
            return default(V);
        }
        // Scans all entries for the smallest key.
        KeyValuePair<int, V> keyValuePair = q.Aggregate((KeyValuePair<int, V> p1, KeyValuePair<int, V> p2) => (p1.Key < p2.Key) ? p1 : p2);
        q.Remove(keyValuePair.Key);
        return keyValuePair.Value;
    }

    public virtual V Peek()
    {
        if (q.Count < 1)
        {
            return default(V);
        }
        KeyValuePair<int, V> keyValuePair = q.Aggregate((KeyValuePair<int, V> p1, KeyValuePair<int, V> p2) => (p1.Key < p2.Key) ? p1 : p2);
        return keyValuePair.Value;
    }

    public virtual void Clear()
    {
        q = new SortedDictionary<int, V>();
        // The counters reset along with the contents, so keys restart at -1 and 0.
        queueFrontPosition = (queueLastPosition = 0);
    }
}
