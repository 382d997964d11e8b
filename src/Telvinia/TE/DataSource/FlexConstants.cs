/*
 * Holds the markers and regular expressions for reading flex-scripts: language, type, export and
 * comment tags, each also with a leading double quote, plus German and English maximum-text-length
 * notes.
 */
using System.Text.RegularExpressions;

namespace Telvinia.TE.DataSource {
  public static class FlexConstants {
    // Constants for flex-scripts

    public const string QLANGUAGES = "\"" + LANGUAGES;
    public const string LANGUAGES = "$_Languages";
    public const string QTYPE = "\"" + TYPE;
    public const string TYPE = "$_Typ";
    public const string QEXPORT = "\"" + EXPORT;
    public const string EXPORT = "//$_Export";
    public const string QEXPORT2 = "\"" + EXPORT2;
    /// <summary>
    /// Both COMMENT and EXPORT2 are prefixes of EXPORT, so prefix checks should test the longer
    /// marker first.
    /// </summary>
    public const string EXPORT2 = "//$_";
    public const string QCOMMENT = "\"" + COMMENT;
    public const string COMMENT = "//";

    /// <summary>
    /// Group 1 captures the length digits, for example 40 from a 40-character line.
    /// </summary>
    public static readonly Regex textLengthDeRegex = new Regex(@"//Maximale Textlänge: (\d+) Zeichen");
    public static readonly Regex textLengthEnRegex = new Regex(@"//Maximum text length: (\d+) characters");

    public const string zzz = null;
  }
}
