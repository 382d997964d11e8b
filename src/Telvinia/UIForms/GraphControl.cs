/*
 * Keeps revision shapes and connector lines in two lists and paints them on a scrollable,
 * double-buffered surface. AddRev places every shape in a fixed grid of cells and grows the scroll
 * area to fit. AddCon records a coloured line between two connectors, and a mouse press picks the
 * selected shape. All positions are recomputed on each add, because where every shape sits depends
 * on the largest grid X seen so far.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Draws revisions as boxes on a grid joined by lines; a click selects a revision.
    /// </summary>
    public class GraphControl : ScrollableControl
    {
        private static readonly Size cell = new Size(150, 50), box = new Size(130, 30);
        private const int mgn = 10;
        private readonly List<RevisionShape> shapes = new List<RevisionShape>();
        private readonly List<(ShapeBase.Connector a, ShapeBase.Connector b, Brush br)> cons = new List<(ShapeBase.Connector, ShapeBase.Connector, Brush)>();
        private RevisionShape selected;

        public GraphControl()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = Color.White;
        }

        public Revision SelectedRevision => selected?.Rev;

        public void Clear()
        {
            shapes.Clear();
            cons.Clear();
            selected = null;
            Invalidate();
        }

        public void AddRev(RevisionShape s)
        {
            shapes.Add(s);
            var maxX = shapes.Max(p => p.GridPos.X);
            foreach (var p in shapes)
                p.Bounds = new Rectangle(new Point(mgn + (maxX - p.GridPos.X) * cell.Width, mgn + p.GridPos.Y * cell.Height), box);
            AutoScrollMinSize = new Size(shapes.Max(p => p.Bounds.Right) + mgn, shapes.Max(p => p.Bounds.Bottom) + mgn);
            Invalidate();
        }

        public void AddCon(ShapeBase.Connector a, ShapeBase.Connector b, Brush br)
        {
            cons.Add((a, b, br));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Scroll offsets are zero or negative, so shifting by them maps content coordinates to
            // the visible area.
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            // Lines are drawn before shapes, so the boxes cover the line ends.
            foreach (var c in cons)
                using (var p = new Pen(c.br))
                    e.Graphics.DrawLine(p, c.a.Point, c.b.Point);
            foreach (var s in shapes)
                s.Paint(e.Graphics, s == selected);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Undoes the scroll offset to get content coordinates. LastOrDefault picks the shape
            // painted last, which is on top. A press on empty space gives null and clears the
            // selection.
            var p = new Point(e.X - AutoScrollPosition.X, e.Y - AutoScrollPosition.Y);
            selected = shapes.LastOrDefault(s => s.Bounds.Contains(p));
            Invalidate();
            base.OnMouseDown(e);
        }
    }
}
