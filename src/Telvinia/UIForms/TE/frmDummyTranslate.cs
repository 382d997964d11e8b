using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of the dummy translation: the language of the sample text (the target language where there is a
    /// sample for it), the length of the runs taken from it, and whether existing translations are replaced.
    /// </summary>
    public class frmDummyTranslate : WinDialogTE
    {
        private readonly List<(string name, int lcid)> samples = TextGenerationTextCollection.getLcidList();
        private readonly ucBRABEVIOInputCul cbSample = new ucBRABEVIOInputCul { Name = nameof(cbSample), LTxt = nameof(cbSample) };
        private readonly ucSpinnerIntPrc nmRunLength = new ucSpinnerIntPrc(nameof(nmRunLength), false, true, 10000) { Name = nameof(nmRunLength) };
        private readonly ucCheckInput ckReplace = new ucCheckInput(nameof(ckReplace), false) { Name = nameof(ckReplace) };

        public frmDummyTranslate(CulPair cp)
        {
            // the sample languages this system knows (Mono lacks e.g. 1034 and 2074)
            var known = new HashSet<int>(CultureInfo.GetCultures(CultureTypes.AllCultures).Select(p => p.LCID));
            List<Cul> l = samples.Where(p => known.Contains(p.lcid)).Select(p => CulFac.FromLCID(p.lcid, false)).ToList();
            cbSample.ItemsRaw = l;
            cbSample.SelectedItem = l.Contains(cp.Tgt) ? cp.Tgt : l.FirstOrDefault(p => p.LngID == cp.Tgt.LngID) ?? CulFac.FromLCID(1033, false);
            nmRunLength.ValCtl.Value = 150;
            Controls.Add(new ucWrapPanel(false, cbSample, nmRunLength, ckReplace, new ucBtnsOKCancel()));
            Name = nameof(frmDummyTranslate);
            this.LocalizeControl();
        }

        /// <summary>the sample text the dummy texts are taken from</summary>
        public string Sample => samples.First(p => p.lcid == cbSample.SelectedItem.LCID).name;

        public int RunLength => nmRunLength.ValInt;

        public bool Replace => ckReplace.Checked;

        /// <summary>the sample's language may be split anywhere, not only between words</summary>
        public bool Splittable => cbSample.SelectedItem.Splittable;
    }
}
