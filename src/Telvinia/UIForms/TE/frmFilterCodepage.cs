using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the code page filter: the code pages whose characters are valid, and whether to show the
    /// rows that have only valid characters instead.
    /// </summary>
    public class frmFilterCodepage : WinDialogTE
    {
        private readonly ucCodePage ucPages = new ucCodePage();
        private readonly ucCheckInput ckInvert = new ucCheckInput(nameof(ckInvert), false) { Name = nameof(ckInvert) };

        /// <param name="tgt">the culture whose texts are filtered</param>
        public frmFilterCodepage(Cul tgt)
        {
            Controls.Add(new ucWrapPanel(false, ucPages, ckInvert, new ucBtnsOKCancel()));
            Name = nameof(frmFilterCodepage);
            this.LocalizeControl();
            Text += " - " + tgt.DisplayName;
        }

        /// <summary>the characters of the chosen code pages</summary>
        public Dictionary<char, bool> ValidChars
        {
            get
            {
                var res = new Dictionary<char, bool>();
                foreach (CodePage cp in ucPages.Selection)
                    foreach (char c in cp.chars)
                        res[c] = true;
                return res;
            }
        }

        public bool invertSelected => ckInvert.Checked;
    }
}
