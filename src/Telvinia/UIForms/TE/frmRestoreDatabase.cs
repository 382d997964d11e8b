/*
 * Collects restore options in a dialog: a file control built with FileExtEnum.tebak and three
 * check boxes, one each for translations, terminology and translation memory. The caller reads
 * BackupFile and the three flags once the dialog closes, and each property reads its control at
 * the time of the call.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of a database restore: the backup file and which of its databases (translations, terminology,
    /// translation memory) replace those on the server.
    /// </summary>
    public class frmRestoreDatabase : WinDialogTE
    {
        private readonly ucRequireFile ucFile = new ucRequireFile(false, FileExtEnum.tebak, nameof(ucFile), true) { Name = nameof(ucFile) };
        /// <summary>
        /// Only ckTrn is built with CheckState.Checked, so translations start selected and the
        /// other two do not.
        /// </summary>
        private readonly ucCheckInput ckTrn = new ucCheckInput(nameof(ckTrn), false, System.Windows.Forms.CheckState.Checked) { Name = nameof(ckTrn) };
        private readonly ucCheckInput ckTrm = new ucCheckInput(nameof(ckTrm), false) { Name = nameof(ckTrm) };
        private readonly ucCheckInput ckTM = new ucCheckInput(nameof(ckTM), false) { Name = nameof(ckTM) };

        public frmRestoreDatabase(SessionIF s)
        {
            Controls.Add(new ucWrapPanel(false, ucFile, ckTrn, ckTrm, ckTM, new ucBtnsOKCancel()));
            Name = nameof(frmRestoreDatabase);
            this.LocalizeControl();
        }

        public bool Translations => ckTrn.Checked;

        public bool Terminology => ckTrm.Checked;

        public bool TranslationMemory => ckTM.Checked;

        public string BackupFile => ucFile.Val;
    }
}
