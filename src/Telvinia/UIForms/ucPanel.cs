using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Base of the uc* panels: a UserControl whose child controls are placed by its layout lo.
    /// </summary>
    public class ucPanel : UserControl, FrmBaseIF
    {
        public LayoutLinearFill lo { get; }

        public ucPanel(LOFac fac, bool horz)
        {
            Margin = Style.Sizes.pad0;
            lo = fac.create(this, horz);
        }

        public virtual bool Valid => true;
    }
}
