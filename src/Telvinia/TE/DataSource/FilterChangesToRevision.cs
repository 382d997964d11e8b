/*
 * Builds a filter that matches rows whose current texts differ from those stored for a chosen
 * revision. The dialog is built from the session and supplies the revision. PrepareFilter casts
 * the session's data source to DSDBIF, so any other data source type throws InvalidCastException
 * there.
 */
using Telvinia.Data.Base;
using System.Data;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLastRev : AbsBulkFilterDelegate<frmRevisionSelection>
    {
        private frmRevisionSelection dlg;

        public BulkFilterLastRev() : base(FilterBits.ChangesToRevision, "mnuViewFilterChangesToRevision") { }
        
        public override frmRevisionSelection Dialog => dlg;

        public override void PrepareDialog()
        {
            dlg = new frmRevisionSelection(para.Session);
        }

        protected override void PrepareFilter()
        {
            Delegate = new FilterChangesToRevision((DSDBIF)para.Session.DS, dlg.SelectedRevision.RevisionNumber);
        }
    }

    public class FilterChangesToRevision : IFilter
    {
        private readonly DSDBIF dbds;
        private readonly int revNo;

        public FilterChangesToRevision(DSDBIF datasource, int revision_number)
        {
            dbds = datasource;
            revNo = revision_number;
        }

        public override bool lineDelegate(DataRow row)
        {
            // The lookup uses the row's translation id and the effective Src and Tgt columns, the
            // same pair used to read the row's current texts below.
            var trev = dbds.GetRevisionText(row.getTrnIDInt(), dbds.CulCol.Src.Eff, dbds.CulCol.Tgt.Eff, revNo);
            //no revision found - returning "true" shows all lines that are not stored in xml
            if (trev == null)
            { return true; }

            var t = row.getTxtsRaw(dbds.CulCol.toCulPairEff);
            // Raw texts are compared with the shared BelnerenTxtPair comparer; a result of true
            // means the row differs from the revision.
            return !BelnerenTxtPair.I.Equals(t, trev.TxtPair);
        }
    }
}
