/*
 * LOBtns forwards true and its control to LayoutLinearFill; ucPanelBtn builds its ucPanel from a
 * new LOFacBtns and true.
 */
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class LOBtns : LayoutLinearFill
    {
        public LOBtns(Control c) : base(true, c) { }
    }

    public class LOFacBtns : LOFac
    {
        public LOFacBtns() { }
    }

    public class ucPanelBtn : ucPanel
    {
        public ucPanelBtn() : base(new LOFacBtns(), true) { }
    }
}
