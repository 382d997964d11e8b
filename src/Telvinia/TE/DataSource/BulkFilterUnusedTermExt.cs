/*
 * Unused-terminology entry with its own settings panel. PrepareDialog wraps a ucTrmFilterPriAndTyp
 * in a dialog and passes the panel's Valid as its check. PrepareFilter then reads the priority and
 * flags from that same panel, together with the user's threading settings.
 */
using Telvinia.Data.Base;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.DataSource
{
  public class BulkFilterUnusedTermExt : BFTrmBase
  {
    private ucTrmFilterPriAndTyp uc2;

    public BulkFilterUnusedTermExt()
      : base(FilterBits.UnusedTerminology, "mnuViewFilterUnusedTerminology", true)
    { }

    public override void PrepareDialog()
    {
      uc2 = new ucTrmFilterPriAndTyp();
      this.Dialog = WinDialogTE.exCreate(uc2, () => { return uc2.Valid; }, "ucTrmFilterPriAndTyp.ucTrmFilterPriAndTyp");
    }

    protected override void PrepareFilter()
    {
      // SüperFilter2000 fills doComposedCover, Nons fills filternotwords and Trms fills
      // filterunused, following FilterUnusedTerminology's parameter order.
      Delegate = new FilterUnusedTerminology(uc2.Pri,
        para.Culs, para.Session.Terminologies,
        uc2.SüperFilter2000, uc2.Nons, uc2.Trms, 
        para.Session.UserSettings.UseMultiThreading,
        para.Session.UserSettings.ThreadCount,
        para.Session.UserSettings.ThreadChunkCount);
    }
  }
}
