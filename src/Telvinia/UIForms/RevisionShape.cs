using System;
using System.Drawing;

using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A revision as a box in a GraphControl at a place of its grid (x: place in the level, counted to the left;
    /// y: level), with its number and text.
    /// </summary>
    public class RevisionShape : ShapeBase
    {
        private readonly GraphControl gc;
        private readonly Brush border;

        public RevisionShape(GraphControl gc, Revision rev, Point gridPos, Brush border)
        {
            this.gc = gc;
            this.border = border;
            Rev = rev;
            GridPos = gridPos;
        }

        public Revision Rev { get; }
        public Point GridPos { get; }

        public override void Paint(Graphics g, bool selected)
        {
            g.FillRectangle(selected ? SystemBrushes.Highlight : Brushes.White, Bounds);
            using (var p = new Pen(border, 2))
                g.DrawRectangle(p, Bounds);
            var txt = Rev.ID == Guid.Empty ? Rev.RevisionText : Rev.RevisionNumber + ": " + Rev.RevisionText;
            using (var sf = new StringFormat() { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center, Trimming = StringTrimming.EllipsisCharacter })
                g.DrawString(txt, gc.Font, selected ? SystemBrushes.HighlightText : Brushes.Black, Bounds, sf);
        }
    }
}
