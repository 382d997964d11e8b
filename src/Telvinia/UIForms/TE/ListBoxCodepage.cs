/*
 * Lists code pages in an owner-drawn list box: each item is measured and painted as two columns,
 * the short Key in grey on the left and the Long name starting TAB pixels further right. Items are
 * expected to be CodePage objects.
 */
using Telvinia.Resources;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
  public class ListBoxCodepage : ListBoxCustom
  {
    /// <summary>
    /// TAB is the pixel offset of the second column from the item's left edge.
    /// </summary>
    public const int TAB = 90;

    public ListBoxCodepage() : base()
    {
    }

    protected override void hMeasureItem(object o, MeasureItemEventArgs e)
    {
      var gr = e.Graphics;
      var cp = Items[e.Index] as CodePage;
      var s_cp = gr.MeasureString(cp.Long, FONT);
      // Width leaves room for the key column plus the long name, for example 90 + 150 + 4 = 244
      // when the name measures 150 pixels.
      e.ItemWidth = TAB + (int)s_cp.Width + PAD2;
      e.ItemHeight = (int)s_cp.Height + PAD2;
    }

    protected override void hDrawItem(object o, DrawItemEventArgs e)
    {
      // A negative index can arrive when the list has no item to paint, so nothing is drawn.
      if (e.Index < 0)
      {
        return;
      }
      var gr = e.Graphics;
      var cp = Items[e.Index] as CodePage;
      bool selected = SelectedIndex == e.Index;
      var b = selected ? Brushes.Blue : Brushes.White;
      debug(String.Format("Painting CP={0}; Index={1}; SelB={2} (SelI={3})",
                          cp.Long, e.Index, selected, SelectedIndex));
      gr.FillRectangle(b, e.Bounds);
      gr.DrawString(cp.Key, FONT,
                    selected ? Brushes.LightGray : Brushes.DarkGray,
                    e.Bounds.X, PAD + e.Bounds.Y);
      gr.DrawString(cp.Long, FONT,
                    selected ? Brushes.White : Brushes.Black,
                    (PAD + e.Bounds.X + TAB), PAD + e.Bounds.Y);
    }
  }
}
