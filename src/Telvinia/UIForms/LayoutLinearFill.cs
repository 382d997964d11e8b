using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Lays the controls of a host out in one line, left to right (horz) or top to bottom, each with its margin.
    /// Wrap: the controls keep their sizes and the host takes the size of the line.
    /// Fill: the host has a given size and the filler control takes what the others leave of it; this is done
    /// again whenever the host is resized.
    /// </summary>
    public class LayoutLinearFill
    {
        private readonly Control host;
        private readonly bool horz;
        private bool dir;
        private Control filler;
        private List<Control> ctls = new List<Control>();
        // set by LOFacGrp: every control of the group gets this size and margin
        internal Size? elmSize;
        internal Padding? elmPad;

        public LayoutLinearFill(bool horz, Control host)
        {
            this.host = host;
            this.horz = dir = horz;
            host.Resize += (o, e) => { if (filler != null) layout(); };
        }

        public void Wrap(params Control[] cs) => Wrap(horz, cs);
        public void Wrap(IEnumerable<Control> cs) => Wrap(horz, cs.ToArray());
        public void Wrap(bool horz, params Control[] cs)
        {
            set(horz, null, cs);
            layout();
            host.Size = (ctls.Count > 0 ? ctls.reqLinSize(dir) : Size.Empty) + host.Padding.Size;
        }

        public void Fill(Control filler, Size s, params Control[] cs) => Fill(filler, s, horz, cs);
        public void Fill(Control filler, Size s, bool horz, params Control[] cs)
        {
            set(horz, filler, cs);
            host.Size = s;
            layout();
        }

        private void set(bool horz, Control filler, Control[] cs)
        {
            dir = horz;
            this.filler = filler;
            ctls = cs.ToList();
            foreach (var c in ctls)
            {
                if (elmSize.HasValue) c.Size = elmSize.Value;
                if (elmPad.HasValue) c.Margin = elmPad.Value;
                host.Controls.Add(c);
            }
        }

        public void layout()
        {
            if (ctls.Count < 1) return;
            var area = host.ClientSize - host.Padding.Size;
            if (filler != null)
            {
                var rest = (dir ? area.Width : area.Height) - ctls.Where(c => c != filler).Sum(c => dir ? c.exWdtMgn() : c.exHgtMgn());
                var s = dir
                    ? new Size(rest - filler.Margin.Horizontal, area.Height - filler.Margin.Vertical)
                    : new Size(area.Width - filler.Margin.Horizontal, rest - filler.Margin.Vertical);
                filler.Size = new Size(System.Math.Max(0, s.Width), System.Math.Max(0, s.Height));
            }
            var p = host.Padding.exToLoc();
            foreach (var c in ctls)
            {
                c.Location = new Point(p.X + c.Margin.Left, p.Y + c.Margin.Top);
                if (dir) p.X += c.exWdtMgn(); else p.Y += c.exHgtMgn();
            }
        }
    }
}
