using System.Drawing;

namespace Telvinia.UIForms
{
    /// <summary>
    /// The heading of a section of a panel, in bold.
    /// </summary>
    public class ucLabelSecHead : ucLbl
    {
        public ucLabelSecHead(string txt) : base(txt, Style.Sizes.widePrt)
        {
            Font = new Font(Style.Fonts.f, FontStyle.Bold);
        }
    }
}
