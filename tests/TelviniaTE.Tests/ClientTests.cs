using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.LicenseCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // The start (026): the main window as Program.Main creates it, with the windows' menus merged, and without a
    // licence in the basic style Te, where the database menu is not offered.
    [Collection("LicData")]
    public class ClientTests
    {
        public ClientTests()
        {
            // the user's settings in a folder of their own (Mono's ApplicationData); the UI texts beside the tests
            string dir = Path.Combine(Path.GetTempPath(), "te-client-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
            if (LanguageTexts.DefaultTexts == null)
                LanguageTexts.DefaultTexts = new LanguageTexts(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TranslationEditor.xml"));
        }

        // the translation window's write worker must be started from the main thread, named as Main names it
        static void onMainThread(Action a)
        {
            Exception error = null;
            var t = new Thread(() => { try { a(); } catch (Exception ex) { error = ex; } }) { Name = "TEMain" };
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        static void withMain(Action<frmMain> a) => onMainThread(() =>
        {
            LicData.I.clrData();
            frmMain main = Program.CreateMainForm();
            try
            {
                frmSplash.CloseForm();
                a(main);
            }
            finally
            {
                main.Dispose();
            }
        });

        [Fact]
        public void MainWindowOpensInBasicStyleWithoutDatabaseMenu() => withMain(main =>
        {
            Assert.Equal(EnumPrgStyle.Te, LicData.I.ProgramStyle);
            Assert.False(main.MainMenuStrip.Items["mnuDatabase"].Available);
            Assert.True(main.MainMenuStrip.Items["mnuFile"].Available);
            // the translation window's format operations joined the main form's Format menu
            Assert.NotEmpty(((ToolStripMenuItem)main.MainMenuStrip.Items["mnuFormat"]).DropDownItems);
        });
    }
}
