using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A labeled whole-number spinner from 0 to max (a percentage by default).
    /// </summary>
    public class ucSpinnerIntPrc : ucLabeled<NumericUpDown>
    {
        public ucSpinnerIntPrc(string lbl, bool rgt, bool stretchlabel, int max = 100)
            : base(new NumericUpDown() { Minimum = 0, Maximum = max, Size = Style.Sizes.narrPrt, Margin = Style.Sizes.pad3, Font = Style.Fonts.f }, lbl, rgt, stretchlabel) { }

        public int ValInt => (int)ValCtl.Value;
    }
}
