using System.Drawing;
using System.Linq;
using Telvinia.Resources;
using Xunit;

namespace TelviniaTE.Tests
{
    // Telvinia.Resources: which characters a code page holds (the code-page search and filter), and the flag images.
    public class ResourcesTests
    {
        [Fact]
        public void CodePageHoldsTheCharactersOfItsEncoding()
        {
            var pages = CodePageCollection.Instance.GetAllKnownPages();
            var latin1 = pages.Single(p => p.Key == "iso-8859-1");
            var cyrillic = pages.Single(p => p.Key == "windows-1251");
            Assert.True(latin1.searchme.ContainsKey('é'));
            Assert.False(latin1.searchme.ContainsKey('Ж'));
            Assert.True(cyrillic.searchme.ContainsKey('Ж'));
            Assert.False(cyrillic.searchme.ContainsKey('é'));
            // Control characters count as held by every page.
            Assert.True(cyrillic.searchme.ContainsKey('\t'));
        }

        [Fact]
        public void NationalFlagsComeFromTheFlagResources()
        {
            Assert.Equal(new Size(16, 11), "de".GetNationalFlag().Size);
            Assert.Contains("gb", FlagDic.Instance.FlagImages.Keys);
        }
    }
}
