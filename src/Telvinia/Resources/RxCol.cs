/*
 * Shared regular expressions for drive prefixes, bracketed block tags such as "[FB12]", version
 * strings and digit runs.
 */
using System.Text.RegularExpressions;

namespace Telvinia.Resources {
  public static class RxCol {
    /// <summary>
    /// Not anchored, so it matches a letter and colon anywhere in the text, for example "b:" inside
    /// "ab:c".
    /// </summary>
    public static readonly Regex isDrive = new Regex(@"[a-zA-Z]{1}:", RegexOptions.Compiled);

    public static readonly Regex CodeTagFcPattern = new Regex(@"\[FC[0-9]+\]", RegexOptions.Compiled);
    public static readonly Regex CodeTagFbPattern = new Regex(@"\[FB[0-9]+\]", RegexOptions.Compiled);
    public static readonly Regex CodeTagDbPattern = new Regex(@"\[DB[0-9]+\]", RegexOptions.Compiled);
    public static readonly Regex CodeTagObPattern = new Regex(@"\[OB[0-9]+\]", RegexOptions.Compiled);

    /// <summary>
    /// The escaped dot makes this match only the literal text ".angebot".
    /// </summary>
    public static readonly Regex OfferPattern = new Regex(@"\.angebot");
    /// <summary>
    /// Needs a capital V, one space and three dot-separated numbers, for example "V 1.20.3".
    /// </summary>
    public static readonly Regex regVersion = new Regex(@"V [0-9]+\.[0-9]+\.[0-9]+", RegexOptions.Compiled);
    public static readonly Regex slashnumslash = new Regex(@"\[[0-9]+\]", RegexOptions.Compiled);
    /// <summary>
    /// Matches the trailing digits, for example "42" in "Item42".
    /// </summary>
    public static readonly Regex NumEnd = new Regex(@"[0-9]+$", RegexOptions.Compiled);
    public static readonly Regex NumStart = new Regex(@"^[0-9]+", RegexOptions.Compiled);
    public static readonly Regex NumOnly = new Regex(@"^[0-9]+$", RegexOptions.Compiled);
  }
}
