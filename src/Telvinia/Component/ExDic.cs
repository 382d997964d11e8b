/*
 * Converts and builds dictionaries with LINQ: keys or values are mapped through a function, pairs
 * or tuples are collected, and sequences are keyed by themselves or by a derived key. Each "Srt"
 * form first builds the matching Dictionary and then copies it into a SortedDictionary ordered by
 * the default comparer of the key type.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>Building and converting dictionaries; "Nrm" gives a Dictionary, "Srt" a SortedDictionary.</summary>
    public static class ExDic
    {
        public static Dictionary<K, W> ExCvValNrm<K, V, W>(this IDictionary<K, V> d, Func<V, W> f) => d.ToDictionary(p => p.Key, p => f(p.Value));
        /// <summary>
        /// Like the overload above, but the conversion also sees the key, e.g. {1:"a"} with (k, v)
        /// =&gt; v + k gives {1:"a1"}.
        /// </summary>
        public static Dictionary<K, W> ExCvValNrm<K, V, W>(this IDictionary<K, V> d, Func<K, V, W> f) => d.ToDictionary(p => p.Key, p => f(p.Key, p.Value));
        public static SortedDictionary<K, W> ExCvValSrt<K, V, W>(this IDictionary<K, V> d, Func<V, W> f) => new SortedDictionary<K, W>(d.ExCvValNrm(f));

        /// <summary>
        /// ToDictionary throws ArgumentException if f maps two keys to the same new key, e.g. "A"
        /// and "a" under ToLower.
        /// </summary>
        public static Dictionary<L, V> ExCvKeyNrm<K, V, L>(this IDictionary<K, V> d, Func<K, L> f) => d.ToDictionary(p => f(p.Key), p => p.Value);
        public static SortedDictionary<L, V> ExCvKeySrt<K, V, L>(this IDictionary<K, V> d, Func<K, L> f) => new SortedDictionary<L, V>(d.ExCvKeyNrm(f));

        public static Dictionary<K, V> ExtoDicNrm<K, V>(K k, V v) => new Dictionary<K, V> { { k, v } };
        public static Dictionary<K, V> ExtoDicNrm<K, V>(this IEnumerable<KeyValuePair<K, V>> kvs) => kvs.ToDictionary(p => p.Key, p => p.Value);
        /// <summary>
        /// Each tuple's first item is the key; a repeated first item throws ArgumentException, as
        /// in every ToDictionary here.
        /// </summary>
        public static Dictionary<K, V> ExtoDicNrm<K, V>(this IEnumerable<(K, V)> kvs) => kvs.ToDictionary(p => p.Item1, p => p.Item2);
        public static SortedDictionary<K, V> ExtoDicSrt<K, V>(K k, V v) => new SortedDictionary<K, V> { { k, v } };
        public static SortedDictionary<K, V> ExtoDicSrt<K, V>(this IEnumerable<KeyValuePair<K, V>> kvs) => new SortedDictionary<K, V>(kvs.ExtoDicNrm());

        /// <summary>The keys, each with a value made from it.</summary>
        public static Dictionary<K, V> ExExpandKeysNrm<K, V>(this IEnumerable<K> ks, Func<K, V> f) => ks.ToDictionary(p => p, f);

        /// <summary>The values, each under a key made from it.</summary>
        public static Dictionary<K, V> ExExpandValsNrm<K, V>(this IEnumerable<V> vs, Func<V, K> f) => vs.ToDictionary(f, p => p);

        /// <summary>The values, grouped under the key made from each, sorted by key.</summary>
        public static SortedDictionary<K, List<V>> ExExpandValsSrtWithDupl<K, V>(this IEnumerable<V> vs, Func<V, K> f) => new SortedDictionary<K, List<V>>(vs.GroupBy(f).ToDictionary(g => g.Key, g => g.ToList()));

        /// <summary>Values become keys and keys values.</summary>
        public static SortedDictionary<V, K> ExInvertSrt<K, V>(this IDictionary<K, V> d) => new SortedDictionary<V, K>(d.ToDictionary(p => p.Value, p => p.Key));

        /// <summary>
        /// Delegates to Add of the given dictionary, so a Dictionary refuses a key already present
        /// with an exception.
        /// </summary>
        public static void ExAdd<K, V>(this IDictionary<K, V> d, (K, V) kv) => d.Add(kv.Item1, kv.Item2);
    }
}
