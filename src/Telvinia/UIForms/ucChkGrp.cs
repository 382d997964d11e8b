/*
 * Shows one check box per item of Items, captioned and keyed by the string gDisp makes of the
 * item. nameToVals and keyToCtl map that string back to the item and its box, and chks keeps the
 * boxes in creation order for the int indexer. A click on any box reaches onChg, while the bulk
 * setters hold suspChg true.
 */
using Telvinia;
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace Telvinia.UIForms
{
    public class ucChkGrp<T> : ucGrpChkRad
    {
        readonly Func<T, string> gDisp;
        readonly bool rgt;
        List<T> Items__ = new List<T>();
        readonly List<ucCheckInput> chks = new List<ucCheckInput>();
        readonly Dictionary<string, T> nameToVals = new Dictionary<string, T>();
        readonly Dictionary<string, ucCheckInput> keyToCtl = new Dictionary<string, ucCheckInput>();

        public ucChkGrp(Func<T, string> gDisp, Size elm, bool rgt = true) : base(false, elm, Style.Sizes.pad0) { this.rgt = rgt; this.gDisp = gDisp; }
        public ucChkGrp(Func<T, string> gDisp, bool rgt = true) : this(gDisp, Style.Sizes.chklabeledAsGroup, rgt) { }
        public ucChkGrp() : this(p => p.ToString(), true) { }

        public bool hasCheck { get { return keyToCtl.Any(p => p.Value.Checked); } }
        public int CheckCount { get { return keyToCtl.Where(p => p.Value.Checked).Count(); } }
        /// <summary>
        /// Setting checks each box whose item the given list contains, by T's Equals, and clears
        /// all others; e.g. items a, b, c with value [b] leaves only b checked.
        /// </summary>
        [Browsable(false)] public List<T> Selection { get { return keyToCtl.Where(p => p.Value.Checked).Select(p => nameToVals[p.Key]).ToList(); } set { suspChg = true; foreach (string k in keyToCtl.Keys) { keyToCtl[k].Checked = value.Contains(nameToVals[k]); } suspChg = false; } }
        [Browsable(false)]
        public IDictionary<T, bool> Flags
        {
            get
            {
                var ret = new Dictionary<T, bool>();
                foreach (T o in Items) { ret.Add(o, keyToCtl[gDisp(o)].Checked); }
                return ret;
            }
            set
            { suspChg = true; foreach (T t in value.Keys) { keyToCtl[gDisp(t)].Checked = value[t]; } suspChg = false; }
        }

        [Browsable(false)]
        public List<T> Items
        {
            get { return Items__; }
            set
            {
                // Assigning the same list instance again returns at once, so items added to it in
                // place appear only after a different list is assigned.
                if (Items__ == value) { return; }
                Items__ = value;
                // Old boxes are unhooked from chkChg before disposal so they raise no further
                // changes.
                keyToCtl.Values.exForEach(p => { p.evChg -= chkChg; p.Dispose(); });
                this.Controls.Clear(); keyToCtl.Clear(); nameToVals.Clear(); chks.Clear();
                int i = 0; foreach (T t in Items) { CreateItem(t, i++); }
                lo.Wrap(keyToCtl.Values);
            }
        }

        protected void CreateItem(T t, int i)
        {
            string key = gDisp(t);
            // Two items with the same display string make Dictionary.Add throw, so display strings
            // must be unique within Items.
            nameToVals.Add(key, t);
            keyToCtl.Add(key, new ucCheckInput(key, rgt, CheckState.Unchecked, true));
            keyToCtl[key].evChg += chkChg;
            chks.Add(keyToCtl[key]);
        }

        private void chkChg() { onChg(); }

        protected ucCheckInput this[string s] { get { return keyToCtl[s]; } }
        protected ucCheckInput this[int s] { get { return chks[s]; } }
    }
}
