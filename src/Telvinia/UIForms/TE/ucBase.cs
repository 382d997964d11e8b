/*
 * Defines small Windows Forms input controls for terminology import screens. Most classes only fix
 * a label and a typed value converter for the generic ucBRABEVIOInput base, and two of them also
 * replace Items with a list from an extension method. ucPropGridExTab2 lets Tab step between
 * property grid entries before focus leaves the grid. ucRadioTrmImpSrc offers eight source options
 * whose order in Opts fixes which index each flag property reads, and setVals switches options off
 * according to what the caller has available.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.UIForms.TE
{
    using Telvinia.TE.Components;
    using Telvinia.TE.Forms;
    using PJLControls;
    using Telvinia.UIForms;
    using Telvinia.Data.Base;
    using Telvinia.Component;

    public class ucBRABEVIOInputTermColl : ucBRABEVIOInput<TCIF>
    {
        /// <summary>
        /// Both terminology inputs share the label and pass true to BelnerenStrTyped; they differ
        /// only in the element type.
        /// </summary>
        public ucBRABEVIOInputTermColl() : base("Akt. Terminologie", new BelnerenStrTyped<TCIF>(true)) { }
    }

    public class ucBRABEVIOInputTermi : ucBRABEVIOInput<TerminologyIF>
    {
        public ucBRABEVIOInputTermi() : base("Akt. Terminologie", new BelnerenStrTyped<TerminologyIF>(true)) { }
    }
    public class ucBRABEVIOInputPOS : ucBRABEVIOInput<PartOfSpeech>
    {
        /// <summary>
        /// After the base constructor has set the label and converter, Items is replaced with the
        /// list from ExtPartOfSpeech.getBRABEVIOItems.
        /// </summary>
        public ucBRABEVIOInputPOS() : base("Wortlasse", new BelnerenEnum<PartOfSpeech>())
        {
            Items = ExtPartOfSpeech.getBRABEVIOItems();
        }
    }
    public class ucBRABEVIOInputTermType : ucBRABEVIOInput<TermType>
    {
        public ucBRABEVIOInputTermType() : base("Termtyp", new BelnerenEnum<TermType>())
        {
            Items = ExtTermType.getBRABEVIOItems();
        }
    }
    /// <summary>
    /// Adds no members; it only closes ucRadioInputEnum over ImportModes.
    /// </summary>
    public class ucRadioTrmImportMode : ucRadioInputEnum<ImportModes>
    {
        public ucRadioTrmImportMode() { }
    }
    #region PropGrid

    public class ucPropGridExTab2 : PropertyGrid
    {
        /// <summary>
        /// Tab handling goes through ProcessTabKey1; ProcessTabKey2 is a separate public method.
        /// </summary>
        protected override bool ProcessTabKey(bool forward)
        {
            return ProcessTabKey1(forward);
        }
        protected bool ProcessTabKey1(bool forward)
        {
            // Reads the non-public field allGridEntries from the grid's child control at index 2
            // by reflection, so this depends on that child order and field name inside
            // PropertyGrid.
            var inner = Controls[2];
            var entriesProp = inner.GetType().GetField("allGridEntries", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            var entries = (entriesProp.GetValue(inner) as System.Collections.IEnumerable).Cast<GridItem>();
            var items = entries.ToList();
            // IndexOf gives -1 when the selection is not in the list, and a forward Tab then
            // selects items[0].
            var idx = items.IndexOf(SelectedGridItem);

            if (forward)
            {
                // With five entries and index 4 selected, 4 < 4 fails and base.ProcessTabKey runs,
                // so focus can leave the grid; with index 2 selected, entry 3 is selected and true
                // is returned.
                if (idx < items.Count - 1)
                    items[idx + 1].Select();
                else
                    return base.ProcessTabKey(forward);
            }
            else
            {
                // Backward Tab at index 0 likewise hands off to the base class.
                if (idx > 0)
                    items[idx - 1].Select();
                else
                    return base.ProcessTabKey(forward);
            }
            return true;
        }
        public bool ProcessTabKey2(bool forward)
        {
            Focus();

            var selectedGI = SelectedGridItem;
            // Children come first, so an item with sub-items moves to its first child.
            var childs = selectedGI.GridItems.Cast<GridItem>().ToList();

            if (childs.Count > 0)
            {
                SelectedGridItem = childs[0];
            }
            else
            {
                var parent = selectedGI.Parent;
                var siblings = parent.GridItems.Cast<GridItem>().ToList();
                var selectedChildIndex = siblings.IndexOf(selectedGI);
                var nextChildIndex = selectedChildIndex + 1;

                // With three siblings and the last one (index 2) selected, nextChildIndex is 3, so
                // selection wraps to siblings[0]; the block below may then override it.
                SelectedGridItem = siblings[nextChildIndex == siblings.Count ? 0 : nextChildIndex];

                // Tab forward into parent.
                if (nextChildIndex == siblings.Count && selectedGI.Parent.Parent != null)
                {
                    var uncles = selectedGI.Parent.Parent.GridItems.Cast<GridItem>().ToList();
                    // Moves to the entry after the parent among the grandparent's items, wrapping
                    // to index 0 past the end; only this path returns true.
                    var nextParentIndex = uncles.IndexOf(selectedGI.Parent) + 1;

                    if (uncles.Count > 0)
                    {
                        var newVal = uncles[nextParentIndex == uncles.Count ? 0 : nextParentIndex];
                        SelectedGridItem = newVal;
                        return true;
                    }
                }
            }
            // All other paths return false even though SelectedGridItem has already been changed.
            return false;
        }
    }
    #endregion

    #region CAT
    public class ucTermAddRemTermColl : ucWrapPanel
    {
        public ucTermAddRemTermColl() :base(true) {
            ucBRABEVIOInputTCs = new ucBRABEVIOInputTermi();
            lo.Wrap(ucBRABEVIOInputTCs);
        }
        public ucBRABEVIOInputTermi ucBRABEVIOInputTCs
        {
            get;
            private set;
        }
        [System.ComponentModel.Browsable(false)]
        public string LTxt
        {
            get { return ucBRABEVIOInputTCs.LTxt; }
            set { ucBRABEVIOInputTCs.LTxt = value; }
        }
    }

    public class ucRadioTrmImpSrc : ucRadioGrp
    {
        /// <summary>
        /// Each label is both display text and the key used with OptsSel and the indexer, so the
        /// Opts order below must match the index each flag property reads.
        /// </summary>
        const string tmcur = "TM aktuell";
        const string tmdbs = "TM PostGres";
        const string tmfil = "TM TMX";
        const string trncur = "Datenbank aktuell";
        const string trndbs = "Datenquelle PostGres";
        const string trnfil = "Datenquelle Datei";
        const string trmdbs = "Terminologie Postgres";
        const string trmfil = "Terminologie TBX";

        /// <summary>
        /// Chains to the parameterless constructor first so that Opts exists before setVals looks
        /// options up by label.
        /// </summary>
        public ucRadioTrmImpSrc(bool enableTMCur, bool enableDSCur, bool useDB)
            : this()
        {
            setVals(enableTMCur, enableDSCur, useDB);
        }
        /// <summary>
        /// Only ever sets options to false; a true argument leaves that option untouched here, so a
        /// later call with all true does not re-enable what an earlier call disabled.
        /// </summary>
        public void setVals(bool enableTMCur, bool enableDSCur, bool useDB)
        {
            if (useDB == false)
            {
                this[trndbs] = this[trmdbs] = this[tmdbs] = false;
            }
            if (enableDSCur == false)
            {
                this[trncur] = false;
            }
            if (enableTMCur == false)
            {
                this[tmcur] = false;
            }
        }
        public ucRadioTrmImpSrc()
            : base()
        {
            Opts = new List<string>() { tmcur, tmdbs, tmfil, trncur, trndbs, trnfil, trmdbs, trmfil };
            // EnabledOpts starts with a single entry, Opts[5] (trnfil) mapped to false; the other
            // labels get no entry here.
            EnabledOpts = new Dictionary<string, bool>() { {Opts[5],false} };
        }
        /// <summary>
        /// The aggregates group the eight options two ways: by medium (file, database, current) and
        /// by content (terminology, data source, TM); useCurr covers only two options because there
        /// is no current terminology option.
        /// </summary>
        public bool useFile
        {
            get
            {
                return TMTMX || TrmTBX || DSFile;
            }
        }
        public bool useDB
        {
            get
            {
                return TMPG || TrmPG || DSPG;
            }
        }
        public bool useCurr
        {
            get
            {
                return TMCur || DSCur;
            }
        }
        public bool useTrm
        {
            get
            {
                return TrmTBX || TrmPG;
            }
        }
        public bool useTrn
        {
            get
            {
                return DSCur || DSPG || DSFile;
            }
        }
        public bool useTM
        {
            get
            {
                return TMTMX || TMPG || TMCur;
            }
        }
        public bool TMCur
        {
            get
            {
                // Each flag reads OptsSel through a fixed Opts index, so indexes 0 to 7 follow the
                // list built in the constructor.
                return OptsSel[Opts[0]];
            }
        }
        public bool TMPG
        {
            get
            {
                return OptsSel[Opts[1]];
            }
        }
        public bool TMTMX
        {
            get
            {
                return OptsSel[Opts[2]];
            }
        }
        public bool DSCur
        {
            get
            {
                return OptsSel[Opts[3]];
            }
        }
        public bool DSPG
        {
            get
            {
                return OptsSel[Opts[4]];
            }
        }
        public bool DSFile
        {
            get
            {
                return OptsSel[Opts[5]];
            }
        }
        public bool TrmPG
        {
            get
            {
                return OptsSel[Opts[6]];
            }
        }
        public bool TrmTBX
        {
            get
            {
                return OptsSel[Opts[7]];
            }
        }
    }
    #endregion
}
