/*
 * Keeps vals in step with the combo box's display texts, so box index i stands for vals[i]. set
 * replaces both at once, and SelectedItem converts between index and value through cmp. hChg
 * remembers the last value and raises evEdit only when the new one differs by cmp.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A labeled drop-down list of values of T, shown by their display texts (Items) or by ToString (ItemsRaw).
    /// evEdit: the selected value changed, as the comparer sees it.
    /// </summary>
    public class ucBRABEVIOInput<T> : ucLabeled<ucBRABEVIO>
    {
        private readonly IEqualityComparer<T> cmp;
        private List<T> vals = new List<T>();
        private T last;

        public ucBRABEVIOInput(string lbl, IEqualityComparer<T> cmp) : base(new ucBRABEVIO(null, null), lbl)
        {
            this.cmp = cmp;
            // DropDownList blocks typed text, so the selection is an index into vals or -1.
            ValCtl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ValCtl.SelectedIndexChanged += (o, e) => hChg();
        }

        public event Action evEdit;

        private void hChg()
        {
            // last starts as default(T), so a first selection equal to default raises nothing.
            if (cmp.Equals(last, SelectedItem)) return;
            last = SelectedItem;
            evEdit?.Invoke();
        }

        private void set(IEnumerable<T> vs, IEnumerable<string> ds)
        {
            // Values and texts pair by position, so vs and ds need the same count and order.
            vals = vs.ToList();
            ValCtl.Items.Clear();
            ValCtl.Items.AddRange(ds.Cast<object>().ToArray());
        }

        [Browsable(false)]
        public List<BrabevioItem<T>> Items { set => set(value.Select(p => p.Val), value.Select(p => p.Txt)); }

        [Browsable(false)]
        public List<T> ItemsRaw { get => vals.ToList(); set => set(value ?? new List<T>(), (value ?? new List<T>()).Select(p => p?.ToString())); }

        [Browsable(false)]
        public int SelectedIndex { get => ValCtl.SelectedIndex; set => ValCtl.SelectedIndex = value; }

        [Browsable(false)]
        public T SelectedItem
        {
            get => SelectedIndex < 0 ? default : vals[SelectedIndex];
            // FindIndex gives -1 for a value not in the list, which clears the selection.
            set => SelectedIndex = vals.FindIndex(p => cmp.Equals(p, value));
        }

        public void Clear() => set(new List<T>(), new List<string>());
    }
}
