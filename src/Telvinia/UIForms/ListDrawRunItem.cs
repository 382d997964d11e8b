/*
 * Holds one list item's drawing state (item, index, selection, bounds and Graphics), which
 * ListBoxPaintDel fills before calling Draw.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class ListDrawRunItem<T>
    {
        public bool ItemSelected { get; set; }
        public T Item { get; set; }
        public int Index { get; set; }
        public Rectangle Bounds { get; set; }
        public Graphics Gfx { get; set; }
    }

}
