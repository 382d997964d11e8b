using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the text length filter: the culture, and either a number of characters with a comparison
    /// (whole text or line by line) or the length information of the data source.
    /// </summary>
    public class frmLengthFilterAbs : WinDialogTE
    {
        private readonly ucBRABEVIOInputCul cbCul = new ucBRABEVIOInputCul { Name = nameof(cbCul), LTxt = nameof(cbCul) };
        private readonly ucBRABEVIOInput<LenBelnerenMethod> cbMethod = new ucBRABEVIOInput<LenBelnerenMethod>(nameof(cbMethod), EqualityComparer<LenBelnerenMethod>.Default) { Name = nameof(cbMethod) };
        private readonly ucBRABEVIOInput<OrdRel> cbRel = new ucBRABEVIOInput<OrdRel>(nameof(cbRel), EqualityComparer<OrdRel>.Default) { Name = nameof(cbRel) };
        private readonly ucSpinnerIntPrc nmLength = new ucSpinnerIntPrc(nameof(nmLength), false, true, 100000) { Name = nameof(nmLength) };
        private readonly ucCheckInput ckByLine = new ucCheckInput(nameof(ckByLine), false) { Name = nameof(ckByLine) };

        /// <param name="culs">cultures to choose from</param>
        /// <param name="col">name of the current column; its culture is chosen first</param>
        public frmLengthFilterAbs(List<Cul> culs, string col)
        {
            cbCul.ItemsRaw = culs;
            cbCul.SelectedIndex = Math.Max(0, culs.FindIndex(p => p.ColNameText == col));
            HasLengthInfo = false;
            cbRel.ItemsRaw = new List<OrdRel> { OrdRel.gt, OrdRel.ge, OrdRel.eq, OrdRel.le, OrdRel.lt };
            cbRel.SelectedIndex = 0;
            Controls.Add(new ucWrapPanel(false, cbCul, cbMethod, cbRel, nmLength, ckByLine, new ucBtnsOKCancel()));
            Name = nameof(frmLengthFilterAbs);
            this.LocalizeControl();
        }

        /// <summary>offers the check against the length information (LengthInfos) of the data source</summary>
        public bool HasLengthInfo
        {
            set
            {
                cbMethod.ItemsRaw = value
                    ? new List<LenBelnerenMethod> { LenBelnerenMethod.Absolute, LenBelnerenMethod.Pixel }
                    : new List<LenBelnerenMethod> { LenBelnerenMethod.Absolute };
                cbMethod.SelectedIndex = 0;
            }
        }

        public LenBelnerenMethod CurrentComparison => cbMethod.SelectedItem;

        public Cul selectedCul => cbCul.SelectedItem;

        public int TextLength => nmLength.ValInt;

        /// <summary>how the text length must compare to TextLength</summary>
        public OrdRel LengthComparisonType => cbRel.SelectedItem;

        public bool CompareByLineAbsolute => ckByLine.Checked;
    }
}
