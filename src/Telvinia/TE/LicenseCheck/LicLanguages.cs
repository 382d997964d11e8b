using System;
using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
  /// <summary>
  /// License Options Define of languages
  /// </summary>
  public enum EnumLicLng : ulong // Bit - Bedeutung
  {
    UNKNOWN = 0x000000000, // 0 (Bit0=0, Bit1=0, Bit2=0, Bit3=0...): Kein LizenzFile bzw. unbekannte Sprachversion

    PRChina = 0x000000001, // 1 (Bit0=1, Bit1=0, Bit2=0, Bit3=0...)
    //- Simplified Chinese GB2312


    Taiwan = 0x000000002, // 2 (Bit0=0, Bit1=1, Bit2=0, Bit3=0...) -Traditional Chinese Big5
    Japan = 0x000000004, // 4 (Bit0=0, Bit1=0, Bit2=1, Bit3=0...)
    //- Katakana, Hiragana, Kanji Shift_JIS

    Korea = 0x000000008, // 8 (Bit0=0, Bit1=0, Bit2=0, Bit3=1...) -Hangul 

    WesternEurope = 0x000000010, // 16
    //- Catalan Danish German Greek English Spanish French Icelandic Italian Dutch Norwegian Portuguese Swedish basque Faeroese Kannada Latin
    EasternEurope = 0x000000020, // 32
    //- Bulgarian Czech Hungarian Polish Romanian Russian Croatian Slovak Albanian Turkish Ukrainian Belarusian Slovenian Estonian Latvian Lithuanian Armenian Macedonian Georgian Kazakh Kyrgyz Uzbek Tatar Serbian
    SouthEastEurope = 0x000000040, // 64
    //- Bosnian

    Thai = 0x000000080, // 128
    Asia = 0x000000100, // 256
    MiddleEast = 0x000000200, // 512

    Bit10 = 0x000000400, Bit11 = 0x000000800,
    Bit12 = 0x000001000, Bit13 = 0x000002000, Bit14 = 0x000004000,
    Bit15 = 0x000008000, Bit16 = 0x000010000, Bit17 = 0x000020000,
    Bit18 = 0x000040000, Bit19 = 0x000080000, Bit20 = 0x000100000,
    Bit21 = 0x000200000, Bit22 = 0x000400000, Bit23 = 0x000800000,
    Bit24 = 0x001000000, Bit25 = 0x002000000, Bit26 = 0x004000000,
    Bit27 = 0x008000000, Bit28 = 0x010000000, Bit29 = 0x020000000,
    Bit30 = 0x040000000,
    ALL_LANG = 0x080000000,
  }

  public static class ExEnumLicLng
  {
    public static string LicNameLanguage(this long language)
    {
      try
      {
        return Enum.GetName(typeof(EnumLicLng), language);
      }
      catch (Exception ex)
      {
        ErrorManager.Write(ex);
        return null;
      }
    }
  }
}
