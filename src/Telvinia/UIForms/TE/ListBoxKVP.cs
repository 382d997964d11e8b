/*
 * Shows key/value pairs in an owner-drawn list box: a converter turns each item into a (key,
 * value) pair, the key is drawn at the left edge and the value at XOffset pixels. Changing XOffset
 * repaints the list.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
  public class ListBoxKVP : ListBoxCustom
  {
    int xOffset_;

    public int XOffset
    {
      get {
        return xOffset_;
      }

      set
      {
        // Setting the same offset again does nothing, which avoids a repaint.
        if (value == XOffset)
          return;
        xOffset_ = value;
        Refresh();
      }
    }

    public ListBoxKVP(int x, Func<object, (string, string)> f) : base()
    {
      xOffset_ = x;
      this.f = f;
    }

    /// <summary>
    /// The default uses an 80-pixel value column and expects each item to already be a (string,
    /// string) tuple; any other item makes the cast throw.
    /// </summary>
    public ListBoxKVP() : this(80, o => ((string, string))o)
    {
    }
    Func<object, (string, string)> f { get; }

    protected override void hMeasureItem(object o, MeasureItemEventArgs e)
    {
      var gr = e.Graphics;
      var (ky, v) = f(Items[e.Index]);
      var s_kv = gr.MeasureString(ky + v, FONT);
      var s_v = gr.MeasureString(v, FONT);
      // Width counts only the value text after the offset, for example 80 + 60 + 4 = 144. Height
      // comes from the key and value measured together.
      e.ItemWidth = XOffset + (int)s_v.Width + PAD2;
      e.ItemHeight= (int)s_kv.Height + PAD2;
    }

    protected override void hDrawItem(object o, DrawItemEventArgs e)
    {
      if (e.Index < 0)
      {
        return;
      }
      var gr = e.Graphics;
      var (ky, v) = f(Items[e.Index]);
      bool selected = SelectedIndex == e.Index;
      var b = selected ? Brushes.Blue : Brushes.White;
      gr.FillRectangle(b, e.Bounds);
      gr.DrawString(ky, FONT,
                    selected ? Brushes.LightGray : Brushes.DarkGray,
                    e.Bounds.X, PAD + e.Bounds.Y);
      gr.DrawString(v, FONT,
                    selected ? Brushes.White : Brushes.Black,
                    (PAD + e.Bounds.X + XOffset), PAD + e.Bounds.Y);
    }
  }
}
