/*
 * Gathers translation memory match options in a dialog and returns them as one FilterTMopts built
 * from the controls at the time Opts is read.
 */
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms
{
    /// <summary>
    /// Options of the translation memory filters: the least similarity of a match, case and special characters.
    /// </summary>
    public class frmFilterTMMatch : WinDialogTE
    {
        private readonly ucSpinnerIntPrc nmThreshold = new ucSpinnerIntPrc(nameof(nmThreshold), false, true) { Name = nameof(nmThreshold) };
        private readonly ucCheckInput ckCaseSens = new ucCheckInput(nameof(ckCaseSens), false) { Name = nameof(ckCaseSens) };
        private readonly ucCheckInput ckSpecChar = new ucCheckInput(nameof(ckSpecChar), false) { Name = nameof(ckSpecChar) };

        public frmFilterTMMatch()
        {
            // The threshold starts at 100, which Opts turns into 1.0.
            nmThreshold.ValCtl.Value = 100;
            Controls.Add(new ucWrapPanel(false, nmThreshold, ckCaseSens, ckSpecChar, new ucBtnsOKCancel()));
            Name = nameof(frmFilterTMMatch);
            this.LocalizeControl();
        }

        /// <summary>
        /// Division by 100.0 keeps the fraction, so 85 gives 0.85, where integer division would
        /// give 0.
        /// </summary>
        public FilterTMopts Opts => new FilterTMopts { Threshold = nmThreshold.ValInt / 100.0, caseSens = ckCaseSens.Checked, FilterSpecial = ckSpecChar.Checked };
    }
}
