using System;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Ops;
using Telvinia.UIForms;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// The start of the Translation Editor: the main window, or a command line without window:
    /// "convert …" (conversion of files) or a batch command "-exportTermTbx …" (export of a terminology or TM database),
    /// which ends with its return code.
    /// </summary>
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == CmdExecutorCv.CVT)
            {
                new PluginLoad().go();
                CLIDispatcher.I.Full(args.ToList());
                return 0;
            }
            if (args.Length > 0 && args[0].StartsWith("-"))
            {
                // the logins' salts (Misc.json beside the exe), as the main window loads them
                INIT.LOAD();
                return CACmd.Run(args, false);
            }

            // the write worker of the translation window checks that it is started from this thread
            System.Threading.Thread.CurrentThread.Name = "TEMain";
            // TranslationEditor.xml holds only the texts the program formats with values: the UI shows the text keys for the others
            LanguageTexts.DONTFETCHTEXTS = true;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(CreateMainForm());
            return 0;
        }

        /// <summary>
        /// The message boxes belong to the main window; they are set up first, since its constructor may already show one.
        /// </summary>
        internal static frmMain CreateMainForm()
        {
            frmMain main = null;
            ExTEMessageBoxIF.ActiveUIFB = new TEMessageBoxWF(() => main);
            main = new frmMain();
            return main;
        }
    }
}
