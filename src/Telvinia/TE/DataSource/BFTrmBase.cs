/*
 * Base for bulk filters whose dialog holds only a priority selector. PrepareDialog creates that
 * control and wraps it in a dialog that accepts input only while the control reports itself valid.
 */
using Telvinia.Data.Base;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    public abstract class BFTrmBase : AbsBulkFilterDelegate<WinDialogTE>
    {
        protected ucTrmFilterPriOnly uc;

        public BFTrmBase(FilterBits bits, string inikey, bool useOpts = false) : base(bits, inikey)
        {
            UseOpts = useOpts;
        }

        public bool UseOpts
        { get; private set; }

        /// <summary>
        /// Reads uc, which is only assigned in PrepareDialog, so reading MinPri before that throws
        /// a NullReferenceException.
        /// </summary>
        public PrioritySelectionIF MinPri
        { get { return uc.Pri; } }

        public override void PrepareDialog()
        {
            uc = new ucTrmFilterPriOnly();
            Dialog = WinDialogTE.exCreate((Control)null, uc, () => uc.Valid, "ucTrmFilterOpts.ucTrmFilterOpts");
        }
    }
}
