/*
 * Builds a panel of matching options (case sensitivity, special characters, a percentage threshold
 * at which a translation counts as a match) and a target-language checklist, with an OK/Cancel row
 * at the end. The constructor creates each control once and wraps them in order. The public
 * properties read the live control state each time they are asked.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Telvinia.UIForms {

    public class ucTMFilter : ucWrapPanel {

        #region constructor

        /// <summary>
        /// The checklist offers all targets from culs and preselects its current target cultures.
        /// The special-character option starts checked and case sensitivity starts unchecked.
        /// </summary>
        public ucTMFilter(TermiCuls culs): base(false) {
            this.culs = culs;
            lo.Wrap(new ucLabelSecHead("Optionen:") { Name = "lblOptions" },
                ckCaseSens = new ucCheckInput("Groß-/Kleinschreibung berücksichtigen", false) { Name = "ckCaseSens" },
                ckSpecChar = new ucCheckInput("Sonderzeichen nicht berücksichtigen", false, CheckState.Checked) { Name = "ckSpecChar" },
                nmThrshhld = new ucSpinnerIntPrc("Schwellwert in %, ab dem die Übersetzung als Übereinstimmung gilt", false, true, 100) { Name = "nmThrshhld" },
                new ucSpacer(), new ucLabelSecHead("Verwendete Sprachen:") { Name = "lblUsedCuls" },
                ckUsedCuls = new ucChkGrpTrmPckCuls { Name = "ckUsedCuls", Items = culs.allTgts, Selection = culs.culs.Tgt.exToList() }, new ucBtnsOKCancel());
        }

        #endregion constructor

        private readonly TermiCuls culs;
        private readonly ucCheckInput ckCaseSens;
        private readonly ucCheckInput ckSpecChar;
        private readonly ucSpinnerIntPrc nmThrshhld;
        private readonly ucChkGrpTrmPckCuls ckUsedCuls;
        private readonly ucWrapPanel wp1, wp2;

        public int TrheshholdPrc { get { return nmThrshhld.ValInt; } }

        /// <summary>
        /// Turns the integer percent into a fraction, e.g. 85 gives 0.85. The 100.0 divisor avoids
        /// integer division, which would truncate it to 0.
        /// </summary>
        public double Trheshhold { get { return nmThrshhld.ValInt / 100.0; } }

        public bool CaseSens { get { return ckCaseSens.Checked; } }

        public bool SpecChar { get { return ckSpecChar.Checked; } }

        public List<Cul> TgtCuls { get { return ckUsedCuls.Selection; } }

        /// <summary>
        /// Only valid while at least one target language is selected.
        /// </summary>
        public override bool Valid { get { return TgtCuls.Count > 0; } }
    }
}
