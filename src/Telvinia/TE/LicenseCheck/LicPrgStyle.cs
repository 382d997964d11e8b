/*
 * Names the program styles and parses them from text. Gives display suffixes for the five Te
 * styles and tests a style against fixed sets of members.
 */
using System;
using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
  public enum EnumPrgStyle : long
  {
    Te = 0, TeExt = 1, TeNet = 2, TeNetExt = 3, TeEnterprise = 4,
    // styles the parts ask for by name (splash, quick filters, search, properties, TIA import, tests, settings key)
    ext = 5, PROGEdit = 6, PJL = 7, ASSO = 8, TIA_ProTELVINIA = 9, TestingProjectStructure = 10, WebServer = 11
  }

  public static class ExPrgStyle
  {
    public static EnumPrgStyle toPrgStyle(this string s) => Component.ExEnum.toEnum<EnumPrgStyle>(s);

    public static string getFrdly(this EnumPrgStyle ps)
    {
      switch (ps)
      {
        case EnumPrgStyle.Te: return String.Empty;
        case EnumPrgStyle.TeExt: return "Extended";
        case EnumPrgStyle.TeNet: return "Net";
        case EnumPrgStyle.TeNetExt: return "Net Extended";
        case EnumPrgStyle.TeEnterprise: return "Enterprise";
      }
      // Te, styles 5 to 11 and any undefined value all fall through to an empty suffix.
      return String.Empty;
    }

    /// <summary>
    /// TeExt, TeNetExt and TeEnterprise pass; Te and TeNet fail, since neither test includes them.
    /// </summary>
    public static bool isExtNetExtOrEnt(this EnumPrgStyle ps) => ps == EnumPrgStyle.TeExt || ps.isNetExtOrEnt();
    public static bool isNetExtOrEnt(this EnumPrgStyle ps) => ps == EnumPrgStyle.TeNetExt || ps == EnumPrgStyle.TeEnterprise;
  }
}
