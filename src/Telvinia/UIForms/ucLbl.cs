using System.Drawing;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A label of the form style; rgt aligns its text to the right (next to the input it names).
    /// </summary>
    public class ucLbl : Label
    {
        public ucLbl() : this(false) { }
        public ucLbl(bool rgt) : this(null, rgt) { }
        public ucLbl(Size s) : this(null, s) { }
        public ucLbl(string txt, Size s) : this(txt, false) { Size = s; }
        public ucLbl(string txt, bool rgt)
        {
            AutoSize = false;
            Font = Style.Fonts.f;
            Margin = Style.Sizes.pad3;
            Size = Style.Sizes.MEDPrt;
            TextAlign = rgt ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            Text = txt;
        }
    }
}
