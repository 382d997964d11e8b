/*
 * Applies one font to the session's target culture in the background. Run2 passes a one-entry
 * culture-to-font map, the user's backup settings and the progress sink to the data set. Error
 * logs the failure and shows a localized message.
 */
using System.Collections.Generic;
using System.Data.Common;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
    public class AsyncFntChg : BWEventHandlerEmpty
    {
        public SessionIF s { get; }
        public FontSimpleEx Font { get; }

        public AsyncFntChg(SessionIF s, FontSimpleEx f)
        {
            this.s = s;
            this.Font = f;
        }

        public override void Run2(WorkArgs e)
        {
            Dictionary<CultureEntry, FontSimpleEx> d = new Dictionary<CultureEntry, FontSimpleEx>();
            // The map has exactly one key, the current target culture, so only that culture's font
            // is changed.
            d.Add(s.DS.CulCol.Tgt, Font);

            s.DS.SetFonts(d, s.UserSettings.BackupFiles, s.UserSettings.BackupFilesFormat, e.ps);
        }

        public override void Error(ComplArgs e)
        {
            LogError("Changing Fonts failed", e.Error);
            MsgError("error.ChangeFonts");
        }
    }
}
