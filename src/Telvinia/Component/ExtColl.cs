/*
 * Collection helpers: common-prefix tests over segment lists, intersection through Contains,
 * shortening a word list for display, bulk removal, and bulk Add with key or value conversion. The
 * bulk Add helpers use IDictionary.Add, so a repeated key throws and leaves the entries added
 * before it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Resources;
using S = Telvinia.Resources.S;

namespace Telvinia.Component
{
	public static class ExtColl
	{
        private const int listMax = 12;

		/// <summary>
		/// Flattens nested dictionaries into one keyed by the inner keys; an inner key appearing
		/// under two outer keys throws on Add.
		/// </summary>
		public static Dictionary<K2, T> telviniaToList<T, K1, K2>(this Dictionary<K1, Dictionary<K2, T>> all){
			var ANS = new Dictionary<K2, T>();
			foreach(var t in all.Keys)
					ANS.telviniaAdd(all[t]);
			return ANS;
		}

        #region Common Elements

        /// <summary>
        /// Length of the common prefix by Equals: [a,b,c] and [a,b,d] give 2, and [a,b] and [a,b,c]
        /// also give 2; a null item in ss1 within that range throws.
        /// </summary>
        public static int telviniaGetComInt<T>(List<T> ss1, List<T> ss2) where T : class
        {
            var min = Math.Min(ss1.Count, ss2.Count);
            for (var i = 0; i < min; i++)
                if (!ss1[i].Equals(ss2[i]))
                    return i;
            return min;
        }

        public static int telviniaUnifyCount<T>(this IEnumerable<T> ss1, IEnumerable<T> ss2)
        {
            var o = 0;
            // Every item of ss1 found in ss2 counts, duplicates included, so [x,x] against [x]
            // gives 2.
            foreach (var t in ss1) if (ss2.Contains(t)) o = o + 1;
            return o;
        }

        public static List<T> telviniaUnify<T>(this IEnumerable<T> ss1, IEnumerable<T> ss2)
        {
            var o = new List<T>();
            foreach (var t in ss1) if (ss2.Contains(t)) o.Add(t);
            return o;
        }

        public static string[] shortArray(this IEnumerable<string> Word)
        {
            if (Word.Count() > listMax)
            {
                // 15 words give the first 11 plus "...", 12 entries in all; exactly 12 words come
                // back unchanged.
                var ANS = Word.ToList().GetRange(0, listMax - 1);
                ANS.Add("...");
                return ANS.ToArray();
            }
            return Word.ToArray();
        }
        
        public static bool telviniaAreCom<T>(List<T> ss1, List<T> ss2) where T : class
        {
            var min = Math.Min(ss1.Count, ss2.Count);
            // True when one list is a prefix of the other, since the common prefix then reaches
            // the shorter length; an empty list makes the bound -1, so the answer is always true.
            if (telviniaGetComInt(ss1, ss2) > (min - 1)) return true;
            return false;
        }

        public static List<T> telviniaGetMerged<T>(this List<T> l1, List<T> l2)
        {
            var o = new List<T>(l1);
            o.AddRange(l2);
            return o;
        }

        public static List<T> telviniaGetRangeFrom<T>(this List<T> ss, int from)
        {
            return ss.GetRange(from, ss.Count - from);
        }

        public static string telviniaGetComStr(List<string> ss1, List<string> ss2)
        {
            // Joins the common leading segments of ss1 with backslashes, e.g. [C:,a,b] and
            // [C:,a,c] give "C:\a"; no common segment gives "".
            var ind = telviniaGetComInt(ss1, ss2);
            var sep = "\\";
            return string.Join(sep, ss1.GetRange(0, ind).ToArray());
        }

        #endregion


        #region Redundant Elements
        public static void telviniaRemAll<T>(this List<T> ss, List<T> torem)
        {
            // List.Remove drops only the first match, so an item listed once in torem and twice in
            // ss stays once.
            foreach (var t in torem) ss.Remove(t);
        }

        public static void exRemAll<K,V>(this SortedDictionary<K,V> ss, IEnumerable<K> torem)
        {
            foreach (var t in torem) ss.Remove(t);
        }

        public static void telviniaAddEmpty<K,V>(this SortedDictionary<K,V> dic, List<K> keys)
        {
            foreach (K key in keys)
              dic.Add(key,default(V));
        }

        public static List<myStr>   Castmystr<I>(this IEnumerable<I> lst) where I : myStr
                {return CastList<myStr,I>(lst);}
        public static List<string>  getStrs(this IEnumerable<myStr> lst) {
            return lst.Select(p => p.str).ToList();}
        public static List<string>  CasTtl_(this IEnumerable<myStr> lst) {
            return CastList<string,myStr>(lst);}
        public static List<string>  CastImg(this IEnumerable<myStr> lst) {
            return CastList<string,myStr>(lst);}
        public static List<string>  CastSrc(this IEnumerable<myStr> lst) {
            return CastList<string,myStr>(lst);}
        
        /// <summary>
        /// Enumerable.Cast does only reference and unboxing conversions, so an element of another
        /// type throws InvalidCastException while the list is built.
        /// </summary>
        public static List<O>   CastList<O,I>(this IEnumerable<I> lst) {
            return lst.Cast<O>().ToList();}
        public static O[]       CastAray<O,I>(this IEnumerable<I> lst) {
            return lst.Cast<O>().ToArray();}

        public static void    telviniaAddConvVal<K,V,X>(this IDictionary<K,V> d1, IDictionary<K,X> d2, Func<X,V> convert)
        {
            // Entries of d2 equal to default(X), such as null or 0, skip convert and get
            // default(V): {a:null, b:"5"} with int.Parse gives {a:0, b:5}.
            foreach(var k in d2.Keys)
                d1.Add(k, 
                    !EqualityComparer<X>.Default.Equals(d2[k], default(X))
                    ? convert(d2[k])
                    : default(V)
                );
        }

        public static void    telviniaAddConvKey<K,V,X>(this IDictionary<K,V> d1, IDictionary<X,V> d2, Func<X,K> convert)
        {
            // convert must give distinct keys; two source keys mapping to one key throw on Add.
            foreach(var k in d2.Keys)
                d1.Add( convert(k), d2[k]);
        }

        public static void    telviniaAdd<K,V>(this IDictionary<K,V> d1, IEnumerable<KeyValuePair<K,V>> d2)
        {
            foreach(var k in d2)
                d1.Add(k.Key,k.Value);
        }

        public static IDictionary<K,V>  telviniaConvKey<K,V,X>(this IDictionary<X,V> d1, Func<X,K> convert)
        {var ANS = new Dictionary<K,V>(); ANS.telviniaAddConvKey(d1,convert); return ANS;}

        #endregion
    }
}
