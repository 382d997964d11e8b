using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Empty room of one line between two sections of a panel.
    /// </summary>
    public class ucSpacer : Control
    {
        public ucSpacer()
        {
            Margin = Style.Sizes.pad0;
            Size = Style.Sizes.narrPrt;
        }
    }
}
