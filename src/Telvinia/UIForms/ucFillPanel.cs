using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A panel holding its controls in one line where one of them (the filler) takes the room the others leave.
    /// </summary>
    public class ucFillPanel : ucPanel
    {
        public ucFillPanel(bool horz) : base(new LOFac(), horz) { }
        public ucFillPanel(Control filler, bool horz, params Control[] cs) : this(horz) { lo.Fill(filler, cs.reqLinSize(horz), cs); }
    }
}
