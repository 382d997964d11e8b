using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A bare check box (its text is a separate label). notalign: inside a group, without the input margin.
    /// </summary>
    public class ucCB : CheckBox
    {
        public ucCB(bool notalign, CheckState cs)
        {
            AutoSize = false;
            Size = Style.Sizes.chkonlyPart;
            Margin = notalign ? Style.Sizes.pad0 : Style.Sizes.pad3;
            CheckState = cs;
        }
    }
}
