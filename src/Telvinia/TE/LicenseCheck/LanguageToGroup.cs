/*
 * Maps language codes to licence language groups through a fixed table of two-letter codes.
 * GetLanguageGroup first looks for an exact match on the whole code. If the code has a hyphen
 * after its first character, it repeats the search with the part before the first hyphen, so
 * regional tags resolve through their base language.
 */
using System.Collections.Generic;

namespace Telvinia.TE.LicenseCheck
{
  public class LanguageToGroup
  {
    public LanguageToGroup(string lng, EnumLicLng grp)
    {
      Language = lng;
      Group = grp;
    }

    public string Language { get; }
    public EnumLicLng Group { get; }

    /// <summary>
    /// Returns an empty list when nothing matches. Language must not be null, because IndexOf is
    /// called on it after the first scan.
    /// </summary>
    public static List<EnumLicLng> GetLanguageGroup(string Language)
    {
      var result = new List<EnumLicLng>();
      for (var i = 0; i < LG.Length; i++)
      {
        // The comparison is ordinal and case-sensitive, so "de" matches but "DE" does not; every
        // table code is two lowercase letters without a hyphen.
        if (LG[i].Language == Language) result.Add(LG[i].Group);
      }

      // Only the first hyphen counts: "zh-Hant-TW" is cut to "zh" and gives Asia, while an
      // underscore, as in "de_DE", is not split and finds nothing.
      var diffIdx = Language.IndexOf("-");
      // Index 0 is excluded, so a leading hyphen never yields an empty prefix to search for.
      if (diffIdx > 0)
      {
        var mainLng = Language.Substring(0, diffIdx);
        for (var i = 0; i < LG.Length; i++)
        {
          if (LG[i].Language == mainLng) result.Add(LG[i].Group);
        }
      }
      // No table code contains a hyphen and each code appears once, so the list holds at most one
      // group: "de" and "de-AT" both give [WesternEurope].
      return result;
    }

    /// <summary>
    /// Only the WesternEurope, EasternEurope, Asia and MiddleEast groups are listed, so the other
    /// EnumLicLng values never come out of GetLanguageGroup.
    /// </summary>
    private static LanguageToGroup[] LG = new LanguageToGroup[]
    {
      new LanguageToGroup("ca", EnumLicLng.WesternEurope),
      new LanguageToGroup("da", EnumLicLng.WesternEurope),
      new LanguageToGroup("de", EnumLicLng.WesternEurope),
      new LanguageToGroup("el", EnumLicLng.WesternEurope),
      new LanguageToGroup("en", EnumLicLng.WesternEurope),
      new LanguageToGroup("es", EnumLicLng.WesternEurope),
      new LanguageToGroup("fi", EnumLicLng.WesternEurope),
      new LanguageToGroup("fr", EnumLicLng.WesternEurope),
      new LanguageToGroup("is", EnumLicLng.WesternEurope),
      new LanguageToGroup("it", EnumLicLng.WesternEurope),
      new LanguageToGroup("nl", EnumLicLng.WesternEurope),
      new LanguageToGroup("no", EnumLicLng.WesternEurope),
      new LanguageToGroup("pt", EnumLicLng.WesternEurope),
      new LanguageToGroup("sv", EnumLicLng.WesternEurope),
      new LanguageToGroup("eu", EnumLicLng.WesternEurope),
      new LanguageToGroup("fo", EnumLicLng.WesternEurope),
      new LanguageToGroup("kn", EnumLicLng.WesternEurope),

      new LanguageToGroup("bg", EnumLicLng.EasternEurope),
      new LanguageToGroup("cs", EnumLicLng.EasternEurope),
      new LanguageToGroup("hu", EnumLicLng.EasternEurope),
      new LanguageToGroup("pl", EnumLicLng.EasternEurope),
      new LanguageToGroup("ro", EnumLicLng.EasternEurope),
      new LanguageToGroup("ru", EnumLicLng.EasternEurope),
      new LanguageToGroup("hr", EnumLicLng.EasternEurope),
      new LanguageToGroup("sk", EnumLicLng.EasternEurope),
      new LanguageToGroup("sq", EnumLicLng.EasternEurope),
      new LanguageToGroup("tr", EnumLicLng.EasternEurope),
      new LanguageToGroup("uk", EnumLicLng.EasternEurope),
      new LanguageToGroup("be", EnumLicLng.EasternEurope),
      new LanguageToGroup("sl", EnumLicLng.EasternEurope),
      new LanguageToGroup("et", EnumLicLng.EasternEurope),
      new LanguageToGroup("lv", EnumLicLng.EasternEurope),
      new LanguageToGroup("lt", EnumLicLng.EasternEurope),
      new LanguageToGroup("hy", EnumLicLng.EasternEurope),
      new LanguageToGroup("mk", EnumLicLng.EasternEurope),
      new LanguageToGroup("ka", EnumLicLng.EasternEurope),
      new LanguageToGroup("kk", EnumLicLng.EasternEurope),
      new LanguageToGroup("ky", EnumLicLng.EasternEurope),
      new LanguageToGroup("uz", EnumLicLng.EasternEurope),
      new LanguageToGroup("tt", EnumLicLng.EasternEurope),
      new LanguageToGroup("sr", EnumLicLng.EasternEurope),

      new LanguageToGroup("zh", EnumLicLng.Asia),
      new LanguageToGroup("ja", EnumLicLng.Asia),
      new LanguageToGroup("ko", EnumLicLng.Asia),
      new LanguageToGroup("th", EnumLicLng.Asia),
      new LanguageToGroup("id", EnumLicLng.Asia),
      new LanguageToGroup("vi", EnumLicLng.Asia),
      new LanguageToGroup("ms", EnumLicLng.Asia),

      new LanguageToGroup("ar", EnumLicLng.MiddleEast),
      new LanguageToGroup("he", EnumLicLng.MiddleEast),
      new LanguageToGroup("fa", EnumLicLng.MiddleEast),
      new LanguageToGroup("az", EnumLicLng.MiddleEast),
    };
  }
}
