/*
 * Tests the user settings in a temporary configuration folder of their own. The constructor points
 * XDG_CONFIG_HOME at a new folder and creates the program's subfolder there. Each test therefore
 * starts with no settings file. The tests cover the defaults, the fallback to the defaults when
 * the file is cut short, and a save and read-back. In that read-back, values saved under one name
 * ("TeExt") stay apart from another name ("Te").
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using Telvinia.Data.Base;
using Telvinia.TE.ApplicationSettings;
using Xunit;

namespace TelviniaTE.Tests
{
    // User settings (TEUserSettings over TEUserSettingsProvider), in a user folder of their own.
    public class SettingsTests
    {
        public SettingsTests()
        {
            // A new GUID per test instance, so no test reads a settings file written by another.
            string dir = Path.Combine(Path.GetTempPath(), "te-settings-" + Guid.NewGuid());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir); // Mono's ApplicationData
            Directory.CreateDirectory(Path.Combine(dir, "TELVINIA global GmbH", "TELVINIA Translation Editor 5")); // as frmMain does
        }

        [Fact]
        public void DefaultsLetTheProgramStart()
        {
            var s = new TEUserSettings("Te");
            Assert.NotNull(s.UILanguage);
            Assert.Equal(-1, s.AutosaveInterval);
            // Parse throws, and so fails the test, if the default string is not a boolean.
            bool.Parse(s.AutoCompletionEnabled);
            // Likewise fails the test if this default string is not an integer.
            int.Parse(s.TermMatchOption);
            Assert.Empty(s.Servers);
        }

        // a settings file cut short (e.g. by a crash while it was written) gives the defaults
        [Fact]
        public void TruncatedSettingsFileGivesTheDefaults()
        {
            // The provider's settingsFilename is the file the settings are read from; here it gets
            // XML that breaks off mid-element.
            File.WriteAllText(new TEUserSettingsProvider().settingsFilename, "<?xml version=\"1.0\" encoding=\"utf-8\"?><settings><Telvinia");
            // A value of -1 shows that the defaults were used and that reading did not throw.
            Assert.Equal(-1, new TEUserSettings("Te").AutosaveInterval);
        }

        [Fact]
        public void SavedSettingsAreReadBackPerProgramStyle()
        {
            var s = new TEUserSettings("TeExt");
            s.UILanguage = new CultureInfo("de-DE");
            s.AutosaveInterval = 5;
            s.HighlightColor = Color.Red;
            s.WindowSize = new Size(800, 600);
            s.BackupFilesFormat = BackupFileFormat.CsvBak;
            s.EditDynFilter = true;
            s.Servers = new Dictionary<string, string> { { "localhost:5432", "TEMaster" } };
            s.SearchHistory = new List<string> { "b", "a" };
            s.DockingLayout = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<DockPanel />"));
            // Save writes every value set above; a new TEUserSettings then reads them back from
            // the file.
            s.Save();

            var t = new TEUserSettings("TeExt");
            Assert.Equal("de-DE", t.UILanguage.Name);
            // The colour is compared by its ARGB value only.
            Assert.Equal((5, Color.Red.ToArgb(), new Size(800, 600), BackupFileFormat.CsvBak, true),
                (t.AutosaveInterval, t.HighlightColor.ToArgb(), t.WindowSize, t.BackupFilesFormat, t.EditDynFilter));
            Assert.Equal("TEMaster", t.Servers["localhost:5432"]);
            // The order of the list is kept as it was saved.
            Assert.Equal(new[] { "b", "a" }, t.SearchHistory);
            Assert.Equal("<DockPanel />", new StreamReader(t.DockingLayout).ReadToEnd());
            // The "Te" settings still have the default, so values saved for "TeExt" are not shared
            // with "Te".
            Assert.Equal(-1, new TEUserSettings("Te").AutosaveInterval);
        }
    }
}
