/*
 * Builds a length filter on a column the user picks. The dialog lists the pair's columns.
 * PrepareFilter then reads the comparison method chosen in the dialog, so PrepareDialog must run
 * first.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms.TE;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterLengthAbs : AbsBulkFilterDelegate<frmLengthFilterAbs>
    {
        public BulkFilterLengthAbs() : base(FilterBits.TextLength, "mnuViewFilterLengthAbs") { }

        public override void PrepareDialog()
        {
            // The column of the grid's current cell is passed to the dialog by name; with no
            // current cell, null is passed instead.
            DataGridViewColumn current = null;
            if (para.dgv.CurrentCell != null)
            { current = para.dgv.CurrentCell.OwningColumn; }

            Dialog = new frmLengthFilterAbs(para.Culs.asList, current?.Name);
            Dialog.HasLengthInfo = para.Session.DS.HasLengthInfo;
        }

        protected override void PrepareFilter()
        {
            // Absolute compares the chosen column's text length with the dialog's value; any other
            // method uses the data source's length infos for that column.
            if (Dialog.CurrentComparison == LenBelnerenMethod.Absolute)
            { Delegate = new FilterLengthAbsolute(Dialog.selectedCul, Dialog.TextLength, Dialog.LengthComparisonType, Dialog.CompareByLineAbsolute);}
            else
            { Delegate = new FilterLengthInfo(Dialog.selectedCul, para.Session.DS.LengthInfos); }
        }
    }
}
