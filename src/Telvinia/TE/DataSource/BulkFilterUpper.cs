/*
 * Uppercase entry. PrepareDialog opens a frmFilterUppercase over the grid's columns, and
 * PrepareFilter builds a FilterUppercase from the chosen column's culture and ratio.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterUpper : AbsBulkFilterDelegate<frmFilterUppercase>
  {

    public BulkFilterUpper()
      : base(FilterBits.Uppercase, "mnuViewFilterUppercase") { }

    public override void PrepareDialog()
    {
      // With no current cell, no column is preselected.
      var cur = para.dgv.CurrentCell == null ? null : para.dgv.CurrentCell.OwningColumn;
      this.Dialog =
        new frmFilterUppercase(para.dgv.Columns, cur);
    }

    protected override void PrepareFilter()
    {
      Delegate = new FilterUppercase(CulFac.FromColName(Dialog.FilterColumn, false), Dialog.Ratio);
    }
  }
}
