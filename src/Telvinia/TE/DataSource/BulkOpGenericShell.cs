/*
 * Builds a dialog-free bulk operation that forwards each row to a pluggable IBareDelegate, passing
 * itself as context; the row index i is not used.
 */
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkOpGenericShell :AbsBulkOpDelegateShell{

        public IBareDelegate Operation
        { get; set; }

        public BulkOpGenericShell(IBareDelegate op, BulkDelegateInit iniObj, BulkDelegateCallBacksBase cb) : base(iniObj, cb)
        {
            Operation = op;
        }

        protected internal override void rowDel(DataRow row, int i)
        {
            Operation.rowDel(row, this);
        }
    }
}
