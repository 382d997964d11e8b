/*
 * Holds one spreadsheet row as cells keyed by column number in a SortedDictionary, tagged with an
 * XlxKey for sheet and row. List-based constructors number cells from 0. The other constructor
 * keeps the keys it is given, and the adding and shifting methods keep keys unique and ordered.
 * Read methods return values in key order or by key.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class XlxRow
    {
        public XlxKey k;
        public SortedDictionary<int, object> Clls;
        public override string ToString()
        {
            return ExString.exFmt("{0}: {1}", k.ToString(), ExString.exJoin(", ", Clls.Select(p => ExString.exFmt("{0} -> {1}", p.Key, p.Value))));
        }
        public object get(int i)
        {
            return Clls[i];
        }
        public string getStr(int i)
        {
            return Clls[i]?.ToString();
        }
        public SortedDictionary<int, string> getStrDic()
        {
            return ExDic.ExCvValSrt(Clls, p => p?.ToString());
        }
        public List<object> getValList()
        {
            return Clls.Values.ToList();
        }
        public List<string> getStrList()
        {
            return Clls.Values.Select(p => p?.ToString()).ToList();
        }
        public XlxRow(XlxKey k, string[] row) : this(k, row.ToList())
        {
        }
        public XlxRow(XlxKey k, params object[] row) : this(k, row.ToList())
        {
        }
        public XlxRow(XlxKey k, IEnumerable<string> row) : this(k, row.ToList())
        {
        }
        public XlxRow(XlxKey k, IEnumerable<object> row) : this(k, row.ToList())
        {
        }
        public XlxRow(XlxKey k, List<String> row) : this(k, row.Cast<object>().ToList()) { }
        /// <summary>
        /// Rejects a null key, then numbers the cells 0 to Count-1 in list order.
        /// </summary>
        public XlxRow(XlxKey k, List<object> row) : this(k)
        {
            if (k == null)
            {
                throw new Exception();
            }
            Clls = new SortedDictionary<int, object>();
            for (int i = 0; i < row.Count; i++)
            {
                Clls.Add(i, row[i]);
            }
        }
        /// <summary>
        /// Keeps the given keys as they are, so gaps such as {1, 3} are preserved.
        /// </summary>
        public XlxRow(XlxKey k, IEnumerable<KeyValuePair<int, string>> row) : this(k)
        {
            Clls = row.Select(p => new KeyValuePair<int, object>(p.Key, p.Value)).ExtoDicSrt();
        }
        private XlxRow(XlxKey k)
        {
            this.k = k;
        }
        public void AddRange(IEnumerable<String> ss)
        {
            // Appends after the highest key, not after Count: keys {0, 3} receive 4, 5 and so on.
            int max = Clls.Count > 0 ? Clls.Keys.Max() : -1;
            foreach (var s in ss)
            {
                Clls.Add(++max, s);
            }
        }
        /// <summary>
        /// SortedDictionary.Add throws if the index is already used.
        /// </summary>
        public void Add(int index, String s)
        {
            Clls.Add(index, s);
        }
        public void Add(String s)
        {
            Add(Clls.Count > 0 ? Clls.Keys.Max() + 1 : 0, s);
        }
        /// <summary>
        /// Rebuilds the dictionary with every key raised by i, for example {0, 1} becomes {1, 2}.
        /// </summary>
        public void ShiftR(int i = 1)
        {
            SortedDictionary<int, object> x = new SortedDictionary<int, object>();
            foreach (int ii in Clls.Keys)
            {
                x.Add(ii + i, Clls[ii]);
            }
            Clls = x;
        }
        public void InsertFront(String s)
        {
            this.ShiftR(1);
            // After the shift, the smallest key minus one is free: {0, 1} becomes {1, 2} and the
            // new cell takes 0. An empty row just gets key 0.
            Clls.Add(Clls.Count > 0 ? Clls.Keys.First() - 1 : 0, s);
        }
        /// <summary>
        /// Skips keys up to and including strt, then returns the values after it; if strt is
        /// absent, the first loop uses up every key and the result is empty.
        /// </summary>
        public List<String> GetRangeFromStart(int strt)
        {
            List<String> ss = new List<String>();
            var etor = Clls.Keys.GetEnumerator();
            while (etor.MoveNext() && etor.Current != strt)
            {
            }
            while (etor.MoveNext())
            {
                ss.Add(Clls[etor.Current].ToString());
            }
            return ss;
        }
        /// <summary>
        /// Returns the value at key strt followed by the values at the next cnt-1 keys in order,
        /// whatever their numbers.
        /// </summary>
        public List<String> GetRange(int strt, int cnt)
        {
            List<String> ss = new List<String>();
            var etor = Clls.Keys.GetEnumerator();
            while (etor.MoveNext() && etor.Current != strt) { }
            ss.Add(Clls[etor.Current].ToString());
            for (int i = 1; i < cnt; i++)
            {
                etor.MoveNext();
                ss.Add(Clls[etor.Current].ToString());
            }
            return ss;
        }
        /// <summary>   TRue if the Colth column is empty. </summary>
        public Boolean isColEmpty(int col)
        {
            // A missing column key throws KeyNotFoundException instead of returning true.
            return (Clls[col]?.ToString()).exIsNullOrEmpty();
        }
    }
}
