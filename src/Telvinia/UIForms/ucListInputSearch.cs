/*
 * Pairs a text box with a list box. Each text change rebuilds the list from tf.start with the
 * typed text, storing the result in ItemsCurr. Arrow and page keys in the text box move the list
 * selection. A selection change raises evChg, and hChg raises evEdit only when the item differs
 * from LastItem by Comparer. susp holds both events back while updList refills the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;

namespace Telvinia.UIForms {
  public class ucListInputSearch<T> : ucWrapPanel { ucTextInput tb; ucLB lb; Delayedfilter<T> tf;
    bool susp; List<T> items_;
    public ucListInputSearch(string txt, IEqualityComparer<T> belneren) : base(false)  {
      lb = new ucLB(); lb.SelectedValueChanged += (o, e) => onChg();
      lb.DoubleClick += (o, e) => { if (CloseOnDoubleClick) { FindForm().DialogResult = DialogResult.OK; FindForm().Close();} };
      lb.MouseDoubleClick += (o, e) => { if (CloseOnDoubleClick) { FindForm().DialogResult = DialogResult.OK; FindForm().Close();} };
      tf = new Delayedfilter<T>(0, () => ItemsAll, () => ItemsCurr);
      tb = new ucTextInput(txt){ }; tb.evValChg += onTxtChg; tb.ValCtl.KeyDown += hKeyTB;
      // evTxtChg is the route by which typing reaches updList, so onTxtChg's susp check also keeps
      // a text change during a rebuild from starting another one.
      evTxtChg += () => updList(); evChg += hChg; Comparer = belneren;
      lo.Wrap(tb, lb);
    }
    public bool CloseOnDoubleClick { get; set; }
    public event Action evTxtChg; protected void onTxtChg() { if (!susp && evTxtChg != null) evTxtChg(); }
    public event Action evChg;    protected void onChg()    { if (!susp && evChg    != null) evChg();   }
    public event Action evEdit;    protected void onEdit()    { evEdit?.Invoke();   }
    public void SetDefaultFocus() { tb.SelectionLength = 0; tb.SelectionStart = tb.Val.Length; tb.Select(); }
    /// <summary>
    /// Down, Up, PageDown and PageUp step by 1 or 5 and are marked handled. End and Home set the
    /// index directly and return without marking it, so the text box still handles those keys too.
    /// </summary>
    void hKeyTB(object o, KeyEventArgs e) { var ind = 0; switch (e.KeyCode) {
        case Keys.Down:     ind = SelectedIndex + 1; break;
        case Keys.Up:       ind = SelectedIndex - 1; break;
        case Keys.PageDown: ind = SelectedIndex + 5; break;
        case Keys.PageUp:   ind = SelectedIndex - 5; break;
        case Keys.End:      SelectedIndex = lb.Items.Count - 1; return;
        // Math.Min(0, Count - 1) is 0 for a filled list and -1 for an empty one, which clears the
        // selection.
        case Keys.Home:     SelectedIndex = Math.Min(0, lb.Items.Count - 1); return;
        default:            return;
      } SelectedIndex = ExMath.Clamp(ind, Math.Min(0, lb.Items.Count - 1), lb.Items.Count - 1); e.Handled = true; }
    [Browsable(false)] public string DisplayMember { get { return lb.DisplayMember; } set { lb.DisplayMember = value; } }
    public T LastItem { get; private set; } [Browsable(false)] public IEqualityComparer<T> Comparer { get; set; }
    /// <summary>
    /// Events raised inside updList never get here because of susp; updList records LastItem
    /// itself.
    /// </summary>
    void hChg() { if (Comparer.Equals(LastItem, SelectedItem)) return; onEdit(); LastItem = SelectedItem; }
    [Browsable(false)] public int SelectedIndex { get { return lb.SelectedIndex; } set { lb.SelectedIndex = value; } }
    /// <summary>
    /// The setter matches with T's Equals, not with Comparer.
    /// </summary>
    [Browsable(false)] public T SelectedItem {    get { return lb.SelectedItem != null ? (T)lb.SelectedItem : default(T); }  set { SelectedIndex = ItemsCurr.IndexOf(ItemsCurr.Where(p => p.Equals(value)).FirstOrDefault()); } }
    /// <summary>
    /// The getter hands back a copy made by ToList, so changing it leaves the stored items
    /// untouched; assign a list to change them.
    /// </summary>
    [Browsable(false)] public List<T> ItemsAll {   get { var x = items_; return x == null ? null : x.ToList(); } 
      set { items_ = value == null ? null : value; updList(); } }
    public List<T> ItemsCurr { get; set; }
    void updCtls() { if (lb.Items.Count > 0 && lb.SelectedIndex < 0) lb.SelectedIndex = 0; }
    /// <summary>
    /// susp is held for the whole rebuild, so clearing and refilling the list box raises neither
    /// evChg nor evTxtChg.
    /// </summary>
    void updList() { susp = true; lb.Items.Clear(); ItemsCurr = tf.start(tb.Val);
      // The list box is disabled with one entry or none.
      if (ItemsAll != null) lb.Items.AddRange(ItemsCurr.Cast<object>().ToArray()); lb.Enabled = lb.Items.Count > 1;
      // LastItem stays selected if it is still listed. li > 0 leaves index 0 to the fallback,
      // which selects the first row when nothing is selected. LastItem is then set to the
      // resulting selection, so the rebuild itself never counts as an edit.
      int li = ItemsCurr.IndexOf(LastItem); if (li > 0) lb.SelectedIndex = li; else if (lb.Items.Count > 0 && lb.SelectedIndex < 0) lb.SelectedIndex = 0; LastItem = SelectedItem; susp = false; }
    /// <summary>
    /// Assigning an empty list runs updList, which empties the list box.
    /// </summary>
    public void Clear() { ItemsAll = new List<T>(); } } }
