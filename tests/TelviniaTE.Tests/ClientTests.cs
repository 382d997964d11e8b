using System.Windows.Forms;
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
        [Fact]
        public void MainWindowOpensInBasicStyleWithoutDatabaseMenu()
        {
            LicData.I.clrData();
            frmMain main = Program.CreateMainForm();
            try
            {
                frmSplash.CloseForm();
                Assert.Equal(EnumPrgStyle.Te, LicData.I.ProgramStyle);
                Assert.False(main.MainMenuStrip.Items["mnuDatabase"].Available);
                Assert.True(main.MainMenuStrip.Items["mnuFile"].Available);
                // the translation window's format operations joined the main form's Format menu
                Assert.NotEmpty(((ToolStripMenuItem)main.MainMenuStrip.Items["mnuFormat"]).DropDownItems);
            }
            finally
            {
                main.Dispose();
            }
        }
    }
}
