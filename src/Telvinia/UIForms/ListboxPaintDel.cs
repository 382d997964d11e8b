/*
 * Turns an lbProced into an owner-drawn list whose rows show an icon from imgGetter followed by
 * the item's ToString text. The constructor switches to variable-height owner drawing, repaints on
 * selection change and tracks font and back-colour changes; Init then hooks MeasureItem and
 * DrawItem. For each row, hMeasItem sizes it through Measure and hDrawItem packs a ListDrawRunItem
 * for Draw, and both of those virtual steps can be overridden. Items are cast to T when read, so
 * every list entry must be a T.
 */
using System.Linq;

using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class ListBoxPaintDel<T>
    {
        public ListBoxPaintDel(lbProced lb, System.Func<T, Image> imgGetter, Size iconSize)
        {
            this.lb = lb;
            this.iconSize = iconSize;
            this.imgGetter = imgGetter;
            this.lb.DrawMode = DrawMode.OwnerDrawVariable;
            // The repaint is needed because the highlight comes from comparing with SelectedIndex,
            // not from the draw state, so the old and new rows must be redrawn.
            this.lb.SelectedIndexChanged += (o, e) => this.lb.Invalidate();
            this.lb.BackColorChanged += hBackChg;
            this.lb.FontChanged += hFontChg;

            hFontChg(null, System.EventArgs.Empty);
            backBrush = new System.Drawing.SolidBrush(this.lb.BackColor);
            hBackChg(null, System.EventArgs.Empty);
            Init();
        }
        public void hFontChg(object o, System.EventArgs e)
        {
            // Rebuilt as a strike-out copy of the list font on every font change.
            this.FontUnwort = new Font(lb.Font, lb.Font.Style | FontStyle.Strikeout);
        }
        public void hBackChg(object o, System.EventArgs e)
        {
            var old = this.backBrush;
            this.backBrush = new System.Drawing.SolidBrush(lb.BackColor);
            old?.Dispose();
        }



        private readonly lbProced lb;
        private readonly System.Func<T, Image> imgGetter;
        private Size iconSize;
        private Brush backBrush;

        public int Count => this.lb.Items.Count;
        public Font Font => this.lb.Font;
        public Font FontUnwort { get; set; }
        public T this[int i] => (T)this.lb.Items[i];

        public void Init()
        {
            this.lb.MeasureItem += hMeasItem;
            this.lb.DrawItem += hDrawItem;
        }

        //color etc comes from here
        protected virtual void Draw(ListDrawRunItem<T> ldri)
        {
            var b = ldri.ItemSelected ? Brushes.Blue : lb.ListBoxSelected ? backBrush : backBrush;
            ldri.Gfx.FillRectangle(b, ldri.Bounds);

            var im = this.imgGetter(ldri.Item);
            ldri.Gfx.DrawImage(im,
                new Rectangle(ldri.Bounds.Location, iconSize).CenterHeight(ldri.Bounds));

            ldri.Gfx.DrawString(ldri.Item.ToString(), this.lb.Font, Brushes.Black,
                ldri.Bounds.Shift(iconSize.Width, 0).CenterHeight(ldri.Bounds));
        }
        private void hDrawItem(object sender, DrawItemEventArgs e)
        {
            var ldri = new ListDrawRunItem<T>();
            // DrawItem can arrive with an index of -1 when the list is empty; indexes past Count
            // are ignored as well.
            if (e.Index < 0)
                return;
            if (e.Index >= Count)
                return;

            var o = this[e.Index];
            ldri.Item = o;
            ldri.Index = e.Index;
            ldri.ItemSelected = e.Index == this.lb.SelectedIndex;
            ldri.Bounds = e.Bounds;
            ldri.Gfx = e.Graphics;

            this.Draw(ldri);

        }
        protected virtual Size Measure(T t, Graphics g)
        {
            var sz = g.MeasureString(t.ToString(), this.Font).toInt();
            // A 16x16 icon and text measuring 40.3x13.6, rounded up to 41x14, give a 57x16 row.
            return new Size(this.iconSize.Width + sz.Width, System.Math.Max(this.iconSize.Height, sz.Height));
        }
        private void hMeasItem(object sender, MeasureItemEventArgs e)
        {
            var t = this[e.Index];
            var s = Measure(t, e.Graphics);
            e.ItemHeight = s.Height;
            e.ItemWidth = s.Width;
        }

    }
}
