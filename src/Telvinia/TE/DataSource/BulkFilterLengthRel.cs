/*
 * Builds a relative-length filter. PrepareFilter turns the dialog's percentage threshold and
 * per-line switch into a FilterLengthRelative over para.Culs.
 */
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLengthRel : AbsBulkFilterDelegate<frmLengthFilterRel>
    {

        public BulkFilterLengthRel() : base(Data.Base.FilterBits.TextLength, "mnuViewFilterLengthRel")
        { }

        public override void PrepareDialog()
        {
            Dialog = new frmLengthFilterRel();
        }

        protected override void PrepareFilter()
        { Delegate = new FilterLengthRelative(para.Culs, Dialog.Threshold, Dialog.CompareByLineRelative); }
    }
}
