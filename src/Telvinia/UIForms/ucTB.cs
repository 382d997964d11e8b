using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A text box of the form style.
    /// </summary>
    public class ucTB : TextBox
    {
        public ucTB(Size s) : this(s, null) { }
        public ucTB(Size s, string txt)
        {
            Font = Style.Fonts.f;
            Margin = Style.Sizes.pad3;
            Size = s;
            Text = txt;
        }
    }
}
