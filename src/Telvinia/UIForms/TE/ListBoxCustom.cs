/*
 * Base for owner-drawn list boxes: it switches to variable-size drawing, wires the subclasses'
 * measure and draw handlers, and repaints the whole list on every selection change. It also shares
 * padding constants and one static font that the subclasses use.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
  public abstract class ListBoxCustom : ListBox
  {
    public const int PAD = 2;
    public const int PAD2 = 4;

    public static readonly Font FONT = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular);

    protected abstract void hMeasureItem(object o, MeasureItemEventArgs e);
    protected abstract void hDrawItem(object o, DrawItemEventArgs e);

    public ListBoxCustom() : base()
    {
      // OwnerDrawVariable makes the list box raise MeasureItem for each item, so every row can
      // have its own size.
      this.DrawMode = DrawMode.OwnerDrawVariable;
      this.MeasureItem += new MeasureItemEventHandler(hMeasureItem);
      this.DrawItem += new DrawItemEventHandler(hDrawItem);
      this.SelectedIndexChanged += (object o, EventArgs e) =>
        {
          debug(String.Format("SelIndex = {0}", this.SelectedIndex));
          // A full repaint clears the highlight from the previously selected item, because the
          // draw handlers decide highlighting from SelectedIndex.
          this.Refresh();
        };
    }

    protected void debug(string s)
    {
    }
  }
}
