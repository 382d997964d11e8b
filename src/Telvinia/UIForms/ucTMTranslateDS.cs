/*
 * Builds an options panel with one checkbox and a target-language checklist, ending in an
 * OK/Cancel row. It reports the choices through properties that read those controls directly.
 */
using System.Collections.Generic;
using System.Drawing;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms {

    public class ucTMTranslateDS : ucWrapPanel {

        #region constructor

        /// <summary>
        /// The checkbox is offset horizontally by a width from the style sizes. The checklist lists
        /// all targets and preselects the current target cultures.
        /// </summary>
        public ucTMTranslateDS(TermiCuls culs): base(false) {
            this.culs = culs;
            lo.Wrap(new ucLabelSecHead("Optionen") { Name = "lblOpts" },
                ow = new ucCheckInput(ExLngTxts.ExlngDefTxt(""), false) { Location = new Point(Style.Sizes.MEDTot.Width, 0) },
                new ucSpacer(), new ucLabelSecHead("Verwendete Sprachen:") { Name = "lblLngs" },
                uc = new ucChkGrpTrmPckCuls { Items = culs.allTgts, Selection = culs.culs.Tgt.exToList() },
                new ucBtnsOKCancel());
        }

        #endregion constructor

        private readonly TermiCuls culs;
        private readonly ucChkGrpTrmPckCuls uc;
        private readonly ucCheckInput ow;

        public bool OW { get { return ow.Checked; } }

        public List<Cul> TgtCuls { get { return uc.Selection; } }

        /// <summary>
        /// Becomes invalid as soon as every target language is unchecked.
        /// </summary>
        public override bool Valid { get { return TgtCuls.Count>0; } }
    }
}
