/*
 * Describes grid columns for items of type T. Each ColDsc supplies an ID, a header, a width
 * weight, display and form values, and a list of comparers. ColDscColl groups descriptors under
 * one filling ID. DGVCompColumn walks a copied comparer list with a wrapping cursor. The
 * subclasses fix the weight by column kind: numbers and images 2, and short, medium and long
 * strings 4, 8 and 12.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia;
using Telvinia.Component;
namespace Telvinia.UIForms
{
    public class DGVCompColumn<T>
    {
        public BelnerenAbsInvertible<T> Curr { get { return hasComp ? cmps[active] : null; } }
        /// <summary>
        /// Next and Prev move the cursor as they are read and wrap around. With Count 3 and active
        /// 2, Next returns index 0. With active 0, Prev returns (0 - 1 + 3) % 3 = 2.
        /// </summary>
        public BelnerenAbsInvertible<T> Next { get { return hasComp ? cmps[active = (active + 1) % Count] : null; } }
        public BelnerenAbsInvertible<T> Prev { get { return hasComp ? cmps[active = (active - 1 + Count) % Count] : null; } }
        int active = 0;

        public int Count { get { return cmps.Count; } }
        readonly List<BelnerenAbsInvertible<T>> cmps;
        public DGVCompColumn(List<BelnerenAbsInvertible<T>> cmps)
        {
            // The list is copied, so later changes to the caller's list do not reach this column.
            // A null argument makes the List constructor throw.
            this.cmps = new List<BelnerenAbsInvertible<T>>(cmps);
        }
        public bool hasComp { get { return cmps != null && cmps.Count > 0; } }
    }

    public class ColDscColl<T>
    {
        public string fillingID { get; set; }
        public List<ColDsc<T>> List { get; set; }
        public ColDscColl(string fill, List<ColDsc<T>> cols)
        {
            fillingID = fill;
            List = cols;
        }
    }

    public abstract class ColDsc<T>
    {
        public List<BelnerenAbsInvertible<T>> Cmps { get; private set; }

        public abstract object getDspVal(T t);
        public abstract object getFrmVal(T t);

        public string ColumnHead { get; private set; }
        public string ColumnID { get; private set; }
        public int Weight { get; private set; }
        /// <summary>
        /// Cmps always ends with the null added by the constructor, so it is never empty. The
        /// column counts as sortable only if at least one real comparer was passed in.
        /// </summary>
        public bool isSortable { get { return Cmps.Any(p => p != null); } }

        public ColDsc(string id, string head, int w, List<BelnerenAbsInvertible<T>> cmps)
        {
            Cmps = new List<BelnerenAbsInvertible<T>>(cmps);
            // Null entries in the caller's list are rejected, so the appended entry is the only
            // null. throw null raises a NullReferenceException.
            if (Cmps.Any(p => p == null)) { throw null; }
            // Every descriptor's list ends with exactly one null after the given comparers; for
            // example, two comparers give a Cmps count of 3.
            Cmps.Add(null);

            Weight = w;
            ColumnID = id;
            ColumnHead = head;
        }
    }

    public abstract class ColDscStr<T> : ColDsc<T>
    {
        /// <summary>
        /// The one string serves as both the ID and the header.
        /// </summary>
        public ColDscStr(string s, int w, List<BelnerenAbsInvertible<T>> cmps) : base(s, s, w, cmps) { }
        public override object getFrmVal(T t)
        {
            return t;
        }
    }

    public abstract class ColDscNum<T> : ColDsc<T>
    {
        /// <summary>
        /// The ID and header default to "#".
        /// </summary>
        public ColDscNum(List<BelnerenAbsInvertible<T>> cmps, string s = "#") : base(s, s, 2, cmps) { }
        public override object getFrmVal(T t)
        {
            return t;
        }
    }

    public abstract class ColDscImg<T> : ColDsc<T>
    {
        public abstract string getKey(T o);
        public ColDscImg(IDictionary<string, System.Drawing.Image> keyToImg, List<BelnerenAbsInvertible<T>> cmps, string s = "") : base(s, s, 2, cmps)
        {
            // A null map is replaced by an empty one, so getDspVal needs no null check and returns
            // null for every key.
            this.keyToImg = (keyToImg != null) ? keyToImg : new Dictionary<string, System.Drawing.Image>();
        }
        readonly IDictionary<string, System.Drawing.Image> keyToImg;
        public override object getDspVal(T t)
        {
            var s = getKey(t);
            // A null key, or a key missing from the map, returns null instead of throwing.
            return (s != null && keyToImg.ContainsKey(s)) ? keyToImg[s] : null;
        }
        public override object getFrmVal(T t)
        {
            return t;
        }
    }

    public abstract class ColDscStrLong<T> : ColDscStr<T> { public ColDscStrLong(string s, List<BelnerenAbsInvertible<T>> cmps) : base(s, 12, cmps) { } }

    public abstract class ColDscStrShrt<T> : ColDscStr<T> { public ColDscStrShrt(string s, List<BelnerenAbsInvertible<T>> cmps) : base(s, 4, cmps) { } }

    public abstract class ColDscStrMedi<T> : ColDscStr<T> { public ColDscStrMedi(string s, List<BelnerenAbsInvertible<T>> cmps) : base(s, 8, cmps) { } }
}
