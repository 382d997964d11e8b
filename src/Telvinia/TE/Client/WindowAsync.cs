using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Informational window - shows the terms found.
    /// </summary>
    public class WindowAsync : Window
    {
        /// <summary>
        /// Create a new IDE window displaying informative text about terms and translation.
        /// </summary>
        public WindowAsync(SessionIF s, frmMain main, WindowTranslation wndTrn) : base(s, "WindowAsync")
        {
            this.main = main;
            this.wndTrn = wndTrn;
        }

        /// <summary>
        /// Main application window
        /// </summary>
        private frmMain main { get; }

        private WindowTranslation wndTrn { get; }

        /// <summary>
        /// Activatable by User
        /// </summary>
        public override bool CanActivate => true;

        /// <summary>
        /// Willl not register for updates
        /// </summary>
        public override ContextTypes ContextTypes => ContextTypes.None;

        /// <summary>
        /// Whether or not terminology matching is turned on (ON means has no changes)
        /// </summary>
        public bool AutoInvalidateTermi => Session_.UserSettings.AutoInvalidateTermi;

        /// <summary>
        /// Manage the updates for the control window.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="info"></param>
        /// <param name="data"></param>
        public override void Update(string name, WindowInfo info, params object[] data)
        {
            switch (info) { 
            case WindowInfo.TermiFinished:
                releaseTerminology(); break;
            case WindowInfo.TermsContentsChanged:
                rebindTerminology(); break;
            case WindowInfo.TermiDeleted:
                releaseTerminology(); break;
            case WindowInfo.DataContentsChanged:
                bindTerminology(); break;
            }
        }

        /// <summary>
        /// Update Language
        /// </summary>
        protected override void UpdateLanguage()
        {
        }

        // release from translations window
        private void releaseTerminology()
        {
            // idempotent
            if (Session_.CacheTrnTrmMarkAsync.TermCheckMode != TermCheckMode.NONE &&
                this.hasSelTC && ChcTrn_ != null)
            {
                Session_.CacheTrnTrmMarkAsync.SetUpdater(null);
                Notify(WindowInfo.CacheCleared);
            }
        }

        // bind to translations window
        private void rebindTerminology()
        {
            releaseTerminology();
            bindTerminology();
        }

        // bind to translations window
        private void bindTerminology()
        {
            // make sure we're only creating the updater if we have a translation Window = ChcTrn_ is filled
            if (ChcTrn_ != null)
            {
                if (Trms?.Selected != null)
                {
                    Trms.Selected.SwitchCul(EffCuls, Ini_.useChkCul, PrgSinkDummy.I);
                    // GET COLUMN INDICES
                    Session_.CacheTrnTrmMarkAsync.SetUpdater(CacheUpdaterTrm = new CacheUpdaterTermMark(Session_, ChcTrn_, wndTrn.colIndSrcs, wndTrn.colIndTgt));
                    return;
                }
            }
            Session_.CacheTrnTrmMarkAsync.SetUpdater(CacheUpdaterTrm = null);
        }

        /// <summary>
        /// The marks updater used for matching terminology
        /// </summary>
        public CacheUpdaterTermMark CacheUpdaterTrm { get; private set; }
    }
}
