/*
 * A row of cell strings with helpers to pad it or cut it to a given width.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base 
{
    public class StrRow
    {
        public override string ToString()
        {
            return ExString.exJoin(";", Clls);
        }

        public void ExpandLength(int i)
        {
            Telvinia.Component.ExIenumerable.exExpandLength(this.Clls, i, "");
        }
        /// <summary>
        /// Removes the cell at index i until Count is at most i, so TrunkLength(2) on four cells
        /// keeps the first two.
        /// </summary>
        public void TrunkLength(int i)
        {
            while (this.Count > i) this.Clls.RemoveAt(i);
        }

        public int Count { get => Clls.Count; }
        public List<string> Clls { get; protected set; }

        /// <summary>
        /// Cells follow ascending key order and gaps are not filled, so keys 0 and 3 give two
        /// cells.
        /// </summary>
        public StrRow(SortedDictionary<int, string> cls,bool flat)
        {
            this.Clls = new List<string>();
            foreach (var k in cls.Keys)
            {
                this.Clls.Add(cls[k]);
            }
        }
        /// <summary>
        /// Keeps the caller's list itself, so later changes to that list change the row.
        /// </summary>
        public StrRow(List<string> cls)
        {
            this.Clls = cls;
        }
    }
}
