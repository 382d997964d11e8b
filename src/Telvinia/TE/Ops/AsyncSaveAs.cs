/*
 * Saves the session under a new path as a background job. Inside the shared lock it saves the data
 * source's ini settings and copies the ini file beside the target path. Only when the data source
 * is licensed does it write the effective target culture's translations to that path. Errors are
 * logged and shown to the user, and success sets a title text.
 */
using System.IO;

using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Data;
using Telvinia.Data.Base;
using Telvinia.TE.LicenseCheck;

namespace Telvinia.TE.Ops
{
    public class AsyncSaveAs : BWEventHandlerEmpty
    {
        private readonly SessionIF s;
        private readonly string fp;

        private readonly object lck;

        public AsyncSaveAs(SessionIF s, string fp, object lck)
        {
            this.s = s;
            this.fp = fp;

            this.lck = lck;
        }

        public string Text1 { get; private set; }

        public override void Run2(WorkArgs wa)
        {
            lock (lck)
            {
                if (s.DS is DSFileIF dSFileIF)
                {
                    s.DS.IniObject.Save(false);

                    if (s.DS.IniObject is IniObjectFile iniObjectFile)
                    {
                        // A failed ini copy is logged but not rethrown, so the translations are
                        // still saved.
                        try
                        {
                            // Overwrites any existing file at the target path plus ".te3.ini".
                            File.Copy(iniObjectFile.Filename, fp + ".te3.ini", true);
                        }
                        catch (System.Exception ex)
                        {
                            LogError("Could not copy ini file", ex);
                        }
                    }

                    if (ExDSIF.IsDataSourceLicensed(s.DS))
                        dSFileIF.SaveTranslations(wa.ps, fp, new System.Collections.Generic.List<Cul> { s.DS.EffTgtCul });
                }
            }
        }

        public override void Error(ComplArgs e)
        {
            LogError("Could not save session", e.Error);
            MsgError("error.Save", e.Error.Message);
        }

        public override void Success(ComplArgs e)
        {
            Text1 = ExLngTxts.ExlngDefTxt("frmMain.frmMain") + " - " + s.DS.Filename;
        }
    }
}
