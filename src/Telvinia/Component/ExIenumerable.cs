using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    public static class ExIenumerable
    {
        /// <summary>A list holding just this one item.</summary>
        public static List<T> exToList<T>(this T t) => new List<T> { t };

        /// <summary>An array holding just this one item.</summary>
        public static T[] exToArray<T>(this T t) => new T[] { t };

        public static void exForEach<T>(this IEnumerable<T> ts, Action<T> a)
        {
            foreach (var t in ts)
                a(t);
        }

        /// <summary>A new list: this one, then the others.</summary>
        public static List<T> exAppendNew<T>(this List<T> l, IEnumerable<T> others) => l.Concat(others).ToList();
        public static List<T> exAppendNew<T>(this List<T> l, params T[] others) => l.Concat(others).ToList();
        public static List<T> exAppendNew<T>(this List<T> l, IEnumerable<IEnumerable<T>> others) => l.Concat(others.SelectMany(p => p)).ToList();

        public static T[] exAppend<T>(this IEnumerable<T> l, IEnumerable<T> others) => l.Concat(others).ToArray();
        public static T[] exAppendParam<T>(this IEnumerable<T> l, params T[] others) => l.Concat(others).ToArray();

        /// <summary>Adds the item n times; gives the list back.</summary>
        public static List<T> exAddToList<T>(this List<T> l, T t, int n)
        {
            for (int i = 0; i < n; i++)
                l.Add(t);
            return l;
        }

        /// <summary>The list without its last n items.</summary>
        public static List<T> exRangeTrimEnd<T>(this List<T> l, int n) => l.GetRange(0, l.Count - n);

        /// <summary>The items from index start on.</summary>
        public static List<T> exRngFromStart<T>(this List<T> l, int start) => l.GetRange(start, l.Count - start);

        /// <summary>Pads the list with fill up to len items.</summary>
        public static void exExpandLength<T>(this List<T> l, int len, T fill)
        {
            while (l.Count < len)
                l.Add(fill);
        }

        public static bool exEqual<T>(Func<T, T, bool> eq, IEnumerable<T> l1, IEnumerable<T> l2) =>
            l1.Count() == l2.Count() && l1.Zip(l2, eq).All(p => p);

        public static bool exAllEqual<T>(this IEnumerable<T> l, IEqualityComparer<T> eq) => l.All(p => eq.Equals(p, l.First()));

        public static List<R> exZip<A, B, R>(this IEnumerable<A> a, IEnumerable<B> b, Func<A, B, R> f) => a.Zip(b, f).ToList();

        public static List<R> exZip<A, B, C, R>(this IEnumerable<A> a, IEnumerable<B> b, IEnumerable<C> c, Func<A, B, C, R> f) =>
            a.Zip(b, (p, q) => (p, q)).Zip(c, (pq, r) => f(pq.p, pq.q, r)).ToList();

        public static IEnumerable<T> exDimFlatten<T>(this IEnumerable<IEnumerable<T>> ll) => ll.SelectMany(p => p);
    }
}
