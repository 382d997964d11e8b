using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Layout of a group of like controls (check boxes, radio buttons, buttons): all get the same size and margin.
    /// </summary>
    public class LOFacGrp : LOFac
    {
        private readonly Size elmPart;
        private readonly Padding elmPad;

        public LOFacGrp(Size elmPart, Padding elmPad)
        {
            this.elmPart = elmPart;
            this.elmPad = elmPad;
        }

        public override LayoutLinearFill create(Control host, bool horz) => new LayoutLinearFill(horz, host) { elmSize = elmPart, elmPad = elmPad };
    }
}
