/*
 * Saves a session as background work. While holding a caller-supplied lock, it saves the data
 * source's ini object and, if the data source is licensed, its translations for the effective
 * target cultures, using the user's backup settings and the work's progress object. Failures are
 * logged and shown as a save error.
 */
using System;

using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.DataSource {
  public class AsyncSave : BWEventHandlerEmpty {
    private readonly SessionIF s;
    private readonly Object lck;
    private readonly Boolean auto;

    /// <summary>Constructor</summary>
    public AsyncSave(SessionIF s, Object lck, Boolean auto) {
      this.s = s;
      this.lck = lck;
      this.auto = auto;
    }

    #region AsyncSave Members

    override public void Run2(WorkArgs wa) {
      if (auto) {
        wa.ps.SetTxtKey("actions.WaitingforAutosave");
      }
      // Any other code that locks the same object waits until this save finishes.
      lock (lck) {
        // Data sources that are not DSFileIF skip saving entirely, ini object included.
        var f = s.DS as DSFileIF;
        if (f != null) {
          s.DS.IniObject.Save(false);
          if (s.DS.IsDataSourceLicensed()) {
            f.SaveTranslations(
            s.DS.EffTgtCul.exToList(),
            ((SessionIF1) s).UserSettings.BackupFiles,
            ((SessionIF1) s).UserSettings.BackupFilesFormat, wa.ps);
          }
        }
      }
    }

    override public void Error(ComplArgs e) {
      LogError("Could not save session", e.Error);
      MsgError("error.Save", e.Error.Message);
    }
    #endregion

  } // End of class
} // End of namespace
