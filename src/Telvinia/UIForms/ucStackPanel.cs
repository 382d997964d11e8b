using System.Linq;
using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Holds controls on top of each other in the same place, of which one at a time is meant to be visible.
    /// </summary>
    public class ucStackPanel : UserControl
    {
        public ucStackPanel(params Control[] cs)
        {
            Margin = Style.Sizes.pad0;
            foreach (var c in cs)
            {
                c.Location = new Point(c.Margin.Left, c.Margin.Top);
                Controls.Add(c);
            }
            Size = new Size(cs.Max(p => p.exWdtMgn()), cs.Max(p => p.exHgtMgn()));
        }
    }
}
