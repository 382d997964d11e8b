/*
 * Collects the backup choices, which the caller reads after the dialog closes: three check boxes,
 * of which only the translations one starts checked, and a field for a file with the tebak
 * extension. Before showing the dialog, the caller can disable the terminology and translation
 * memory choices through the setter-only properties.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// Options of a database backup: which databases of the session (translations, terminology, translation
    /// memory) go into which backup file.
    /// </summary>
    public class frmDumpDatabase : WinDialogTE
    {
        private readonly ucCheckInput ckTrn = new ucCheckInput(nameof(ckTrn), false, System.Windows.Forms.CheckState.Checked) { Name = nameof(ckTrn) };
        private readonly ucCheckInput ckTrm = new ucCheckInput(nameof(ckTrm), false) { Name = nameof(ckTrm) };
        private readonly ucCheckInput ckTM = new ucCheckInput(nameof(ckTM), false) { Name = nameof(ckTM) };
        private readonly ucRequireFile ucFile = new ucRequireFile(false, FileExtEnum.tebak, nameof(ucFile)) { Name = nameof(ucFile) };

        public frmDumpDatabase(SessionIF s)
        {
            Controls.Add(new ucWrapPanel(false, ckTrn, ckTrm, ckTM, ucFile, new ucBtnsOKCancel()));
            Name = nameof(frmDumpDatabase);
            this.LocalizeControl();
        }

        /// <summary>
        /// Disabling also unchecks through &amp;=, so a disabled option never reads as selected;
        /// enabling it again leaves it unchecked.
        /// </summary>
        public bool TranslationMemoryEnabled { set { ckTM.Enabled = value; ckTM.Checked &= value; } }

        public bool TerminologyEnabled { set { ckTrm.Enabled = value; ckTrm.Checked &= value; } }

        public bool Translations => ckTrn.Checked;

        public bool Terminology => ckTrm.Checked;

        public bool TranslationMemory => ckTM.Checked;

        public string BackupFile => ucFile.Val;
    }
}
