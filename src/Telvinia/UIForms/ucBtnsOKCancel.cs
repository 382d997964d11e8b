using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    /// <summary>
    /// OK and Cancel for a panel shown in a dialog: they close the form with that result (WinDialogTE still
    /// keeps it open on OK while the panel is not Valid).
    /// </summary>
    public class ucBtnsOKCancel : ucBtnGrp
    {
        public ucBtnsOKCancel() : base(new List<string>() { "OK", "Cancel" }, true)
        {
            this[0].Name = "btnOK";
            this[1].Name = "btnCancel";
            this[0].clk = () => close(DialogResult.OK);
            this[1].clk = () => close(DialogResult.Cancel);
        }

        private void close(DialogResult dr)
        {
            var f = FindForm();
            if (f == null) return;
            f.DialogResult = dr;
            f.Close();
        }
    }
}
