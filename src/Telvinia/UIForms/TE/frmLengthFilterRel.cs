using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the filter "target longer than x % of the source": the percentage, whole text or line by line.
    /// </summary>
    public class frmLengthFilterRel : WinDialogTE
    {
        private readonly ucSpinnerIntPrc nmThreshold = new ucSpinnerIntPrc(nameof(nmThreshold), false, true, 1000) { Name = nameof(nmThreshold) };
        private readonly ucCheckInput ckByLine = new ucCheckInput(nameof(ckByLine), false) { Name = nameof(ckByLine) };

        public frmLengthFilterRel()
        {
            nmThreshold.ValCtl.Value = 100;
            Controls.Add(new ucWrapPanel(false, nmThreshold, ckByLine, new ucBtnsOKCancel()));
            Name = nameof(frmLengthFilterRel);
            this.LocalizeControl();
        }

        /// <summary>percent of the source length</summary>
        public int Threshold => nmThreshold.ValInt;

        public bool CompareByLineRelative => ckByLine.Checked;
    }
}
