/*
 * Builds a labeled text box with a select button and a refresh button, and paints the box in an
 * error color while the subclass's Valid check fails. Validity is rechecked on construction, after
 * focus leaves the box, on a changed Val and on refresh. ListSel loads its items through a
 * delegate that can be rerun. The string-list variant accepts any non-blank text, reloads its list
 * on refresh, and on select shows a searchable list dialog whose chosen item is copied into the
 * box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;

namespace Telvinia.UIForms {
  public abstract class ucRequire : ucWrapPanel { private readonly bool compact; private readonly ucLbl lbl;
    private readonly ucBtn btnSel, btnRef;   protected ucTB tb { get; private set; }
    protected abstract void hSel();
    public ucRequire(bool compact, string l) : base(true) { this.compact = compact;
      btnSel = new ucBtn("...", hSel)        { Size = Style.Sizes.btnsmPrt };
      btnRef = new ucBtn("R"  , hRef)        { Size = Style.Sizes.btnsmPrt };
      tb = new ucTB(Style.Sizes.DBLTot, null)  { }; tb.Leave += (o, e) => updCtls();
      lbl = new ucLbl(false);
      // In compact mode the label and both buttons share one row above the text box; otherwise all
      // four sit in a single row.
      if (this.compact) lo.Wrap(!this.compact, new ucWrapPanel(true, lbl, btnSel, btnRef), tb);
      else lo.Wrap(!this.compact, lbl, tb, btnSel, btnRef);
      // Compact mode uses the width of the widest child and a height of 46 for two rows. The other
      // mode sums the four widths with margins at a height of 23.
      Size = this.compact ? new Size(Controls.Cast<Control>().Select(p => p.Width).Max(), 46) : //2 ROWS
        new Size(EXTWfSd.exWdtMgn(btnSel) + EXTWfSd.exWdtMgn(btnRef) + EXTWfSd.exWdtMgn(lbl) + EXTWfSd.exWdtMgn(tb), 23);
      LTxt = l; updCtls();
    }
    [Browsable(false)] public string LTxt { get { return lbl.Text; } set { lbl.Text = value; } }
    /// <summary>
    /// Assigning identical text returns early, so no validity recheck runs.
    /// </summary>
    [Browsable(false)] public string Val  { get { return tb.Text; } set { if (tb.Text == value) return; tb.Text = value; updCtls(); } }
    protected void updCtls() { tb.BackColor = Valid ? default(Color) : Style.Cols.ErrorBGCol; }
    protected virtual void hRef() { updCtls(); } }

  public class ListSelDummy<T> : ListSel<T> {
    public ListSelDummy(params T[] ss) : base(ss.ToList(), ss.FirstOrDefault(), "ERROR") { } }

  public class ListSel<T> { private readonly T ini;
    /// <summary>
    /// The initial item is offered only while the current Items still contains it; otherwise
    /// default(T) is returned.
    /// </summary>
    public T PreffedItem { get { return Items.Contains(ini) ? ini : default(T); } }
    public List<T> Items { get; private set; } public string getError { get; private set; }
    readonly Func<List<T>> gItems;
    /// <summary>
    /// Any exception from the loader shows getError and falls back to an empty list, so callers
    /// keep working after a failed load.
    /// </summary>
    public List<T> UpdItms() { try { Items = gItems(); } catch (Exception) { ExTEMessageBoxIF.ActiveUIFB.ShowError(getError); Items = new List<T>(); } return Items; }
    public ListSel(List<T> items, T ini, string getError = null) : this(()=>items, ini, getError) { }
    public ListSel(Func<List<T>> gItems, T ini, string getError = null) { this.getError = getError; this.gItems = gItems; UpdItms();
      this.ini = ini;}
  }

  public class ucRequireListSel : ucRequire { private readonly ListSel<string> ls;
    public ucRequireListSel(bool c, ListSel<string> ls, string l) : base(c, l) {
      this.ls = ls; updCtls(); }
    protected override void hRef() { ls.UpdItms(); base.hRef(); }
    public override bool Valid { get { return !Val.exIsNullOrWS(); } }
    protected override void hSel() { var ucl = new ucListInputSearchString("NONE"); ucl.ItemsAll = ls.Items;
      // The dialog can only be confirmed once an item is selected. Val is written only on a
      // positive dialog result.
      var dia = new WinDialogTE(FindForm(), ucl, () => ucl.SelectedItem != null);
      if (dia.ShowDialog().exIsPos()) Val = ucl.SelectedItem;
    } }
}
