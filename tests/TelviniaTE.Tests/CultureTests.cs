using System.Globalization;
using Telvinia.Data.Base;
using Xunit;

namespace TelviniaTE.Tests
{
    // Cultures as the project reads them: IETF tags (a trailing '*' marks the reference culture), column names,
    // language files named after the bare language, LCIDs split into language and region.
    public class CultureTests
    {
        [Fact]
        public void ReferenceCultureIsKeptApartByItsStar()
        {
            Cul r = CulFac.FromIETFRef("de-AT*"), p = CulFac.FromIETF("de-AT");
            Assert.Equal(("de-AT*", "txt|de-AT*", "deAT*"), (r.Name, r.ColNameText, r.DBName));
            Assert.NotEqual(p, r);
            Assert.True(p.CompareTo(r) < 0);
            Assert.Equal(p, r.unRefered);
            Assert.True(Cul.IsSameLng(r, CulFac.FromIETF("de-CH")));
        }

        [Fact]
        public void CulturesFromColumnsLcidsAndLanguageFiles()
        {
            Assert.Equal("en-US", CulFac.FromColName("txt|en-US").Name);
            Assert.Null(CulFac.FromColName("editstate|en-US"));
            Cul ch = CulFac.FromIETF("de-CH");
            Assert.Equal((7, 2), (ch.LngID, ch.RegID));
            Assert.Equal("de-DE", CulFac.FromLng_Reg(7, 1).Name);
            // "fr.json", "Dictionary.fr.xaml": the bare language stands for its main region
            Assert.Equal("fr-FR", CulFac.FromIETFNeutral("fr").Name);
            Assert.Equal("en-US", CulFac.FromIETF("en-GB").ToDefaultCulture.Name);
            Assert.Equal(("zh-CN", "gb"), (CulFac.FromIETF("zh").ToNeutralCulture.Name, CulFac.FromIETF("en").FlagStr));
            Assert.True(CulFac.FromIETF("zh-TW").IsCJK);
            Assert.Throws<CultureNotFoundException>(() => CulFac.FromIETF("xx-QQ"));
        }
    }
}
