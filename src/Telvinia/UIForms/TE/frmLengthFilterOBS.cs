using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the combined length filter of the target: a number of characters with a comparison, a
    /// percentage of the source length, or the length information of the data source.
    /// </summary>
    public class frmLengthFilterOBS : WinDialogTE
    {
        private readonly ucBRABEVIOInput<LenBelnerenMethod> cbMethod = new ucBRABEVIOInput<LenBelnerenMethod>(nameof(cbMethod), EqualityComparer<LenBelnerenMethod>.Default) { Name = nameof(cbMethod) };
        private readonly ucBRABEVIOInput<OrdRel> cbRel = new ucBRABEVIOInput<OrdRel>(nameof(cbRel), EqualityComparer<OrdRel>.Default) { Name = nameof(cbRel) };
        private readonly ucSpinnerIntPrc nmLength = new ucSpinnerIntPrc(nameof(nmLength), false, true, 100000) { Name = nameof(nmLength) };
        private readonly ucSpinnerIntPrc nmThreshold = new ucSpinnerIntPrc(nameof(nmThreshold), false, true, 1000) { Name = nameof(nmThreshold) };
        private readonly ucCheckInput ckByLine = new ucCheckInput(nameof(ckByLine), false) { Name = nameof(ckByLine) };

        public frmLengthFilterOBS()
        {
            HasLengthInfo = false;
            cbRel.ItemsRaw = new List<OrdRel> { OrdRel.gt, OrdRel.ge, OrdRel.eq, OrdRel.le, OrdRel.lt };
            cbRel.SelectedIndex = 0;
            nmThreshold.ValCtl.Value = 100;
            Controls.Add(new ucWrapPanel(false, cbMethod, cbRel, nmLength, nmThreshold, ckByLine, new ucBtnsOKCancel()));
            Name = nameof(frmLengthFilterOBS);
            this.LocalizeControl();
        }

        /// <summary>offers the check against the length information (LengthInfos) of the data source</summary>
        public bool HasLengthInfo
        {
            set
            {
                var l = new List<LenBelnerenMethod> { LenBelnerenMethod.Absolute, LenBelnerenMethod.Relative };
                if (value) l.Add(LenBelnerenMethod.Pixel);
                cbMethod.ItemsRaw = l;
                cbMethod.SelectedIndex = 0;
            }
        }

        public LenBelnerenMethod CurrentComparison => cbMethod.SelectedItem;

        public int TextLength => nmLength.ValInt;

        public OrdRel LengthComparisonType => cbRel.SelectedItem;

        public bool CompareByLineAbsolute => ckByLine.Checked;

        /// <summary>percent of the source length</summary>
        public int Threshold => nmThreshold.ValInt;

        public bool CompareByLineRelative => ckByLine.Checked;
    }
}
