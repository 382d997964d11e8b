/*
 * Base for the two TM-match filters, which differ only in filter bit, menu key and the used flag.
 * PrepareFilter reads dialog.Opts, so PrepareDialog must run first.
 */
using Telvinia.Data.Base;
using Telvinia.UIForms;

namespace Telvinia.TE.DataSource
{
    public abstract class BulkFilterTMBase : AbsBulkFilterDelegate<frmFilterTMMatch>
    {
        readonly bool used;
        frmFilterTMMatch dialog;

        public BulkFilterTMBase(FilterBits bits, bool used, string key) :base(bits, key)
        {
            this.used = used;
        } 

        public override void PrepareDialog()
        {
            dialog = new frmFilterTMMatch();
        }

        public override frmFilterTMMatch Dialog => dialog;
        protected override void PrepareFilter()
        {
            // Combines para.Culs, the data source's useChkCul setting, the session's TM, the
            // dialog options, the used flag and the data source filename, all as they are when
            // PrepareFilter runs.
            Delegate = new FilterNoTranslationMemoryMatch(para.Culs, para.Session.DS.IniObject.useChkCul, para.Session.TM, dialog.Opts, used, para.Session.DS.Filename);
        }
    }

    public class BulkFilterTMUnused : BulkFilterTMBase
    {
        public BulkFilterTMUnused() : base(FilterBits.NoTMMatch, false, "mnuViewFilterNoTMMatch") { }
        
    }

    public class BulkFilterTMUsed : BulkFilterTMBase
    {
        public BulkFilterTMUsed() : base(FilterBits.TMMatch, true, "mnuViewFilterTMMatch") { }
    }

}
