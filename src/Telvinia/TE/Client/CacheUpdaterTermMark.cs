using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.UIForms.TE;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Updater that matches parsed document with termi marks.
    /// This updater is created when a terminology editor desires matching marks. When a data
    /// window does not need marks information, the updater is
    /// destroyed or changed into a different updater.
    /// </summary>
    public class CacheUpdaterTermMark : CacheUpdaterTermMarkBase
    {
        // basically constants
        private SessionIF s { get; }

        /// <summary>
        /// Row cache to be considered when caching marks.
        /// </summary>
        public override DataRowCacheTrn ChcTrn_ { get; }

        /// <summary>
        /// Terminologies
        /// </summary>
        public TermiCollIF Trms => s.Terminologies;

        /// <summary>
        /// Terminology collection
        /// </summary>
        public TCIF TC => (Trms == null || !Trms.hasAnyTermi) ? null : Trms.Selected.TC;

        /// <summary>
        /// Has an active terminology
        /// </summary>
        public bool hasTC => TC != null;

        /// <summary>
        /// Calculate whether marks update is needed.
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public override bool NeedsUpdate(int rowID)
        {
            DataRow row = ChcTrn_.IDToRow(rowID);
            return row.hasMarks() && row.getTranslatable();
        }

        /// <summary>
        /// List of source columns to be used for marks calculation.
        /// </summary>
        private List<int> colSrcs { get; }

        /// <summary>
        /// Target column to be used for marks calculation.
        /// </summary>
        private int colTgt { get; }

        /// <summary>
        /// Create a marks cache and updater.
        /// </summary>
        /// <param name="chcTrn_">Cache to be computed.</param>
        /// <param name="colSrcs">Source columns to be used.</param>
        /// <param name="colTgt">Target column (-1 or lower if invalid).</param>
        public CacheUpdaterTermMark(SessionIF s, DataRowCacheTrn chcTrn_, List<int> colSrcs, int colTgt) : base()
        {
            this.s = s;
            this.ChcTrn_ = chcTrn_;
            this.colSrcs = colSrcs;
            this.colTgt = colTgt;
        }

        private IntPair ColSrcTgtInd => new IntPair(colSrcs[0], colTgt);

        /// <summary>
        /// Create updated marks for row.
        /// </summary>
        /// <param name="rowID"></param>
        /// <returns></returns>
        public override MarksDocPairWithInds RecheckRow(int rowID)
        {
            if (ChcTrn_ == null) return null;

            DataRow row = ChcTrn_.IDToRow(rowID);
            return RecheckRow(row, colTgt >= 0 ? row[colTgt] as string : null, false);
        }

        /// <summary>
        /// Create updated marks for a row already inspected on the main window GUI data grid
        /// </summary>
        /// <param name="row"></param>
        /// <param name="targetText"></param>
        /// <param name="isParsed"></param>
        /// <returns></returns>
        public override MarksDocPairWithInds RecheckRow(DataRow row, string targetText, bool isParsed)
        {
            if (s != null && s.DS != null &&
                this.colSrcs != null && this.colTgt > int.MinValue)
            {
                CulPair cp = new CulPair(s.DS.CulCol.Src.Eff, s.DS.EffTgtCul);
                var psr = row.getCT().GetParser();
                if (!isParsed)
                    targetText = psr.RawToDoc(targetText).GetText();
                // for row match
                TxtCulPair txtcp = new TxtCulPair(new TxtPair(psr.RawToDoc(row[colSrcs[0]] as string).GetText(), targetText), cp);
                if (s.Terminologies == null || !hasTC || !Cul.IsSameLng(cp.Src, s.Terminologies.Selected.Culs.src)) return null;
                var marks = TC.GetRowMarks(txtcp);
                return new MarksDocPairWithInds(marks, ColSrcTgtInd);
            }
            return null;
        }
    }
}
