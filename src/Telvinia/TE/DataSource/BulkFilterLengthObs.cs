/*
 * Builds a length filter on the pair's Tgt column, offering three comparisons. PrepareFilter reads
 * the dialog's choice, so PrepareDialog must run first.
 */
using Telvinia.Data.Base;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLengthObs : AbsBulkFilterDelegate<frmLengthFilterOBS>
    {
        public BulkFilterLengthObs() : base(FilterBits.TextLength, "mnuViewFilterLength") { }

        public override void PrepareDialog()
        {
            Dialog = new frmLengthFilterOBS();
            Dialog.HasLengthInfo = para.Session.DS.HasLengthInfo;
        }

        protected override void PrepareFilter()
        {
            // Absolute checks the Tgt text length; Relative compares Tgt with Src length as a
            // percentage; any other value uses the data source's length infos.
            if (Dialog.CurrentComparison == LenBelnerenMethod.Absolute)
            { Delegate = new FilterLengthAbsolute(para.Culs.Tgt, Dialog.TextLength, Dialog.LengthComparisonType, Dialog.CompareByLineAbsolute); }
            else if (Dialog.CurrentComparison == LenBelnerenMethod.Relative)
            { Delegate = new FilterLengthRelative(para.Culs, Dialog.Threshold, Dialog.CompareByLineRelative); }
            else
            { Delegate = new FilterLengthInfo(para.Culs.Tgt, para.Session.DS.LengthInfos); }
        }
    }
}
