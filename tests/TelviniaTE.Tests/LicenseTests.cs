/*
 * Two xUnit tests reset the shared LicData singleton and then check it. One runs
 * ValidateLicense.Init on a path where no file exists. The other adds licence entries by hand and
 * checks IsValid and the licensed extensions. Sharing the LicData collection keeps them from
 * running in parallel with other tests of that singleton.
 */
using System.IO;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.LicenseCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // The licence check (Telvinia.TE.LicenseCheck): without a licence file the dongle stand-ins find nothing and the editor is the basic
    // style; only licence entries whose key matched count.
    [Collection("LicData")]
    public class LicenseTests
    {
        [Fact]
        public void WithoutLicenceFileAndDongleNothingIsLicensed()
        {
            // Clearing first keeps entries left by another test from counting.
            LicData.I.clrData();
            string msg = ValidateLicense.Init(Path.Combine(Path.GetTempPath(), "no such licence.lic"), 13912, "te3", "1.1");

            // A missing licence file yields an empty message, not an error text.
            Assert.Equal("", msg);
            Assert.Equal(EnumLicModel.none, LicData.I.licModel);
            Assert.Equal(EnumPrgStyle.Te, LicData.I.ProgramStyle);
            Assert.Empty(ValidateLicense.GetLicensedFileExtensions());
            Assert.False(LicData.I.IsValid(ApplicationType.NULL, CulFac.FromIETF("de-DE")));
        }

        [Fact]
        public void OnlyEntriesWithMatchingKeyLicenseFormatsAndLanguages()
        {
            Cul de = CulFac.FromIETF("de-DE");
            try
            {
                LicData.I.clrData();
                LicData.I.LicEntries.Add(new LicEntry(EnumLicSection.Format, "ALL", false));
                LicData.I.LicEntries.Add(new LicEntry(EnumLicSection.Lang, "ALL_LANG", false));
                // Entries made with false grant nothing, not even ALL or ALL_LANG.
                Assert.False(LicData.I.IsValid(ApplicationType.WinCC7, de));
                Assert.False(LicData.I.IsValid(ApplicationType.NULL, de));
                Assert.Empty(ValidateLicense.GetLicensedFileExtensions());

                LicData.I.LicEntries.Add(new LicEntry(EnumLicSection.Format, "WinCC", true));
                LicData.I.LicEntries.Add(new LicEntry(EnumLicSection.Lang, "WesternEurope", true));
                // With matching WinCC and WesternEurope entries, de-DE passes for WinCC7 and NULL
                // but not for TIA.
                Assert.True(LicData.I.IsValid(ApplicationType.WinCC7, de));
                Assert.True(LicData.I.IsValid(ApplicationType.NULL, de));
                Assert.False(LicData.I.IsValid(ApplicationType.TIA, de));
                Assert.Equal(new[] { FileExtEnum.csv, FileExtEnum.txt }, ValidateLicense.GetLicensedFileExtensions().ToArray());
            }
            finally
            {
                // Clearing again keeps the added entries out of later tests.
                LicData.I.clrData();
            }
        }
    }
}
