/*
 * Defines import formats as single-bit values up to ALL at bit 31. Turns a numeric format into its
 * member name, logging failures through ErrorManager.
 */
using System;
using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
  /// <summary>
  /// Each member holds one distinct bit, ProTool at bit 0 through ALL at bit 31, so values can be
  /// combined with bitwise OR.
  /// </summary>
  public enum EnumLicFormat : ulong
  {
    ProTool = 0x000000001, WinCC = 0x000000002, InTouch = 0x000000004,
    TELVINIA_TE = 0x000000008, Obvabex = 0x000000010,
    TranslationUnit = 0x000000020, WinCCFlexible_2005 = 0x000000040,
    TELVINIA_XML = 0x000000080, DORRAVEL_XML = 0x000000100, SimpleXLS = 0x000000200,
    IxdalinXML = 0x000000400, TIAV11 = 0x000000800,
    Bit12 = 0x000001000, Bit13 = 0x000002000, Bit14 = 0x000004000,
    Bit15 = 0x000008000, Bit16 = 0x000010000, Bit17 = 0x000020000,
    Bit18 = 0x000040000, Bit19 = 0x000080000, Bit20 = 0x000100000,
    Bit21 = 0x000200000, Bit22 = 0x000400000, Bit23 = 0x000800000,
    Bit24 = 0x001000000, Bit25 = 0x002000000, Bit26 = 0x004000000,
    Bit27 = 0x008000000, Bit28 = 0x010000000, Bit29 = 0x020000000,
    Bit30 = 0x040000000, ALL = 0x080000000,
  }

  public static class ExEnumLicFormat
  {
    public static string LicNameImport(this long Format)
    {
      try
      {
        return Enum.GetName(typeof(EnumLicFormat), Format);
      }
      catch (Exception ex)
      {
        // Any exception from the lookup is logged and reported to the caller as null instead of
        // being rethrown.
        ErrorManager.Write(ex);
        return null;
      }
    }
  }
}
