/*
 * Builds and recognises data-table column names by their prefixes. The getColName methods join a
 * fixed prefix and a bar to a culture name, taking EffName from a CultureEntry and Name from a
 * Cul. The matching isDta tests check the prefix with culture-sensitive StartsWith. Some prefixes
 * overlap, so callers that test several in turn depend on the order.
 */
using System;

namespace Telvinia.Data.Base {
  public static class StringOpsDta {
    public static bool isDtaChu(this string s) {
      return s.StartsWith("changeusr|");
    }
    /// <summary>
    /// If EffName is en, returns changeusr|en.
    /// </summary>
    public static string getColNameChu(this CultureEntry c) {
      return "changeusr|" + c.EffName;
    }
    public static string getColNameChu(this Cul c) {
      return "changeusr|" + c.Name;
    }
    public static bool isDtaChd(this string s) {
      return s.StartsWith("changedate|");
    }
    public static string getColNameChd(this CultureEntry c) {
      return "changedate|" + c.EffName;
    }
    public static string getColNameChd(this Cul c) {
      return "changedate|" + c.Name;
    }
    public static bool isDtaES(this string s) {
      return s.StartsWith("editstate|");
    }
    public static string getColNameES(this CultureEntry c) {
      return "editstate|" + c.EffName;
    }
    public static string getColNameES(this Cul c) {
      return "editstate|" + c.Name;
    }
    public static string getColNameFlags(this Cul c) {
      return "customflags|" + c.Name;
    }

    public static bool isDtaNew(this string s) {
      return s.StartsWith("rownew");
    }
    public static bool isDtaChg(this string s) {
      return s.StartsWith("rowchg");
    }
    public static bool isDtaNewChg(this string s) {
      return s.isDtaNew() || s.isDtaChg();
    }
    /// <summary>
    /// Adds the compressid and compressed prefixes to the new and changed row markers.
    /// </summary>
    public static bool isDtaNewChgCmpr(this string s) {
      return s.isDtaNew() || s.isDtaChg() || s.isDtaCmprID() || s.isDtaCmprCnt();
    }

    public static bool isDtaFlags(this string s) {
      return s.StartsWith("customflags|");
    }
    /// <summary>
    /// Matches any name that starts with id, such as idx as well as id itself.
    /// </summary>
    public static bool isDtaID(this string s) {
      return s.StartsWith("id");
    }
    public static bool isDtaTrn(this string s) {
      return s.StartsWith("txt|");
    }
    /// <summary>
    /// Lowercases first, so TextID and textid both match. A name like texttypeid also passes, since
    /// it starts with text and ends with id.
    /// </summary>
    public static bool isDtaTxtID(this string s) {
      return s.ToLower().isDtaTxtIDLo();
    }
    public static bool isDtaTxtIDLo(this string s) {
      return s.StartsWith("text") && s.EndsWith("id");
    }
    /// <summary>
    /// Case-sensitive. The Lo variants below expect names already in lower case and compare against
    /// the lowercased prefix.
    /// </summary>
    public static bool isDtaTxtTyp(this string s) {
      return s.StartsWith("texttype");
    }
    public static bool isDtaTxtTypLo(this string s) {
      return s.StartsWith("texttype".ToLower());
    }

    public static bool isDtaWinNam(this string s) {
      return s.StartsWith("WindowName");
    }
    public static bool isDtaWinNamLo(this string s) {
      return s.StartsWith("WindowName".ToLower());
    }
    public static bool isDtaEditState(this string s) {
      return s.StartsWith("editstate|");
    }
    public static bool isDtaMisc(this string s) {
      return s.StartsWith("misc");
    }
    /// <summary>
    /// Accepts exactly the same names as isDtaMisc.
    /// </summary>
    public static bool isDtaLineNo(this string s) {
      return s.StartsWith("misc");
    }
    public static bool isDtaLLNew(this string s) {
      return s.StartsWith("linelabelnew");
    }
    public static bool isDtaLLOld(this string s) {
      return s.StartsWith("linelabelold");
    }

    public static bool isDtaCmprID(this string s) {
      return s.StartsWith("compressid");
    }
    public static bool isDtaCmprCnt(this string s) {
      return s.StartsWith("compressed");
    }
    public static bool isDtaCmprAmb(this string s) {
      return s.StartsWith("isambiguous");
    }
    public static bool isDtaCmprUCpr(this string s) {
      return s.StartsWith("uncompressed");
    }

    public static bool isDtaDyn(this string s) {
      return s.StartsWith("marks");
    }
  }
}
