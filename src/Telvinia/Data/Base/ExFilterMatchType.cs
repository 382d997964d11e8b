/*
 * Turns a FilterMatchType and a pattern into a text match. Matches builds a new regular expression
 * on every call. CreateRegex builds a compiled, reusable one through CreateRegexExpression.
 * toFilterMatchType and ToFriendly convert between the enum and its display text from ExLngTxts.
 */
using System;
using System.Text.RegularExpressions;
using Telvinia.Resources;

namespace Telvinia.Data.Base;

public static class ExFilterMatchType
{
    public static bool Matches(this FilterMatchType type, object value, string pattern, bool caseSensitiv)
    {
        // The pattern is escaped, so characters such as . or * in it match literally; for pattern
        // a.b and FromStart the expression becomes ^a\.b.
        string expr = Regex.Escape(pattern);
        switch (type)
        {
            case FilterMatchType.Indifferent:
                expr = ".*" + expr + ".*";
                break;
            case FilterMatchType.FromEnd:
                expr += "$";
                break;
            case FilterMatchType.FromStart:
                expr = "^" + expr;
                break;
            // Every other value, Complete included, compares the whole string ordinally without a
            // regex; a null value counts as the empty string.
            default:
                return (value ?? "").ToString().Equals(pattern, caseSensitiv ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
        }
        Regex regex = new Regex(expr, RegexOptions.None | ((!caseSensitiv) ? RegexOptions.IgnoreCase : RegexOptions.None));
        return regex.IsMatch((value ?? "").ToString());
    }

    public static Regex CreateRegex(this FilterMatchType type, string pattern, bool caseSensitiv)
    {
        return new Regex(type.CreateRegexExpression(Regex.Escape(pattern)), RegexOptions.None | (RegexOptions.Compiled | (caseSensitiv ? RegexOptions.None : RegexOptions.IgnoreCase)));
    }

    /// <summary>
    /// Expects an already escaped pattern; unlike Matches, a value outside the four cases throws
    /// instead of falling back to a plain comparison.
    /// </summary>
    public static string CreateRegexExpression(this FilterMatchType type, string pesc)
    {
        switch (type)
        {
            case FilterMatchType.Indifferent:
                return ".*" + pesc + ".*";
            case FilterMatchType.FromEnd:
                return pesc + "$";
            case FilterMatchType.FromStart:
                return "^" + pesc;
            case FilterMatchType.Complete:
                return "^" + pesc + "$";
            default:
                throw new ArgumentException();
        }
    }

    /// <summary>
    /// The name must equal one of the four display texts exactly; any other text throws
    /// ArgumentException.
    /// </summary>
    public static FilterMatchType toFilterMatchType(this string name)
    {
        if (name == ExLngTxts.ExlngDefTxt("frmFilter.FromStart"))
        {
            return FilterMatchType.FromStart;
        }
        if (name == ExLngTxts.ExlngDefTxt("frmFilter.FromEnd"))
        {
            return FilterMatchType.FromEnd;
        }
        if (name == ExLngTxts.ExlngDefTxt("frmFilter.Indifferent"))
        {
            return FilterMatchType.Indifferent;
        }
        if (name == ExLngTxts.ExlngDefTxt("frmFilter.Complete"))
        {
            return FilterMatchType.Complete;
        }
        throw new ArgumentException();
    }

    public static string ToFriendly(this FilterMatchType t)
    {
        return t switch
        {
            FilterMatchType.FromStart => ExLngTxts.ExlngDefTxt("frmFilter.FromStart"),
            FilterMatchType.Indifferent => ExLngTxts.ExlngDefTxt("frmFilter.Indifferent"),
            FilterMatchType.Complete => ExLngTxts.ExlngDefTxt("frmFilter.Complete"),
            FilterMatchType.FromEnd => ExLngTxts.ExlngDefTxt("frmFilter.FromEnd"),
            _ => throw new ArgumentException(),
        };
    }
}
