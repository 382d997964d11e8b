using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A panel holding its controls in one line, sized around them.
    /// </summary>
    public class ucWrapPanel : ucPanel
    {
        public ucWrapPanel(bool horz) : base(new LOFacLinWrap(), horz) { }
        public ucWrapPanel(bool horz, params Control[] cs) : this(horz) { lo.Wrap(cs); }
    }
}
