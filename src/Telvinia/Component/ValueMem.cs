/*
 * Defines a sorted set built on SortedList, with each element stored as both key and value, so it
 * enumerates in ascending order. It also defines a comparer that orders and compares struct
 * values, such as enum members, by their ToString text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Telvinia.Component
{
    public class SrtLst<T> : IEnumerable<T> where T : IComparable<T>
    {
        readonly SortedList<T, T> list__;

        public SrtLst() { this.list__ = new SortedList<T, T>(); }

        public void Add(T k)
        {
            // SortedList.Add throws ArgumentException on a duplicate key, so adding the same
            // element twice fails instead of being ignored.
            this.list__.Add(k, k);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return ((IEnumerable<T>)this.list__.Keys).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<T>)this.list__.Keys).GetEnumerator();
        }

        public bool Contains(T k)
        {
            return list__.ContainsKey(k);
        }

        public int Count { get { return this.list__.Count; } }

        public List<T> Values { get { return this.list__.Values.ToList(); } }
        /// <summary>
        /// Enumerable.First and Last throw InvalidOperationException when the list is empty.
        /// </summary>
        public T First() { return this.list__.First().Key; }
        public T Last() { return this.list__.Last().Key; }
    }

    public class BelnerenEnum<T> : IComparer<T>, IEqualityComparer<T>
    where T : struct
    {
        public int Compare(T x, T y)
        {
            // string.Compare uses the current culture, so the order of the names can depend on it.
            return string.Compare(x.ToString(), y.ToString());
        }

        public bool Equals(T x, T y)
        {
            return Compare(x, y) == 0;
        }

        public int GetHashCode(T obj)
        {
            // Hashes the same text that Compare uses, so values that compare equal also hash
            // alike.
            return obj.ToString().GetHashCode();
        }
    }
}
