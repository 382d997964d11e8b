/*
 * Builds a dialog-backed bulk operation that forwards each row to its IBareDelegate, passing
 * itself as context. The catch rethrows the exception unchanged.
 */
using Telvinia.Data.Base;
using System;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkOpGenericUI : AbsBulkOpDelegateUI
    {
        public IBareDelegate Operation { get; }

        public BulkOpGenericUI(IBareDelegate op, BulkDelegateInit iniObj, 
            bool textOp ):base(iniObj, textOp)
        {
            Operation = op;
        }

        protected internal override void rowDel(DataRow row, int i)
        {
            try
            {
                Operation.rowDel(row, this);
                // The grid row is rechecked only for text operations and only after rowDel
                // returns; an exception skips the recheck.
                if (TextOp)
                { Callback.dgv.RecheckRow(i); }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
