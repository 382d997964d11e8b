using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>   Reads an XML character or entity reference that follows an ampersand. </summary>
    public abstract class CvAmpBase
    {
        public abstract string parseNum(CharSourceIF cs, string sub);
        public abstract string parseFix(CharSourceIF cs, string sub);
        /// <summary>
        /// Expects the ampersand to be already consumed: the next peeked character decides the
        /// branch.
        /// </summary>
        public string readAmp(CharSourceIF s, string sub)
        {
            string ret = null;
            if (s.Peek[sub] == '#')
            {
                ret = parseNum(s, sub);
            }
            else
            {
                ret = parseFix(s, sub);
            }
            return ret;
        }
        protected CvAmpBase()
        {
        }
        public static readonly SortedDictionary<string, char> FixedEscapesTrimmed = new SortedDictionary<string, char>
        {
            { "lt", '<' }, { "gt", '>' }, { "amp", '&' }, { "apos", '\'' }, { "quot", '"' }
        };
        /// <summary>
        /// Longest predefined name, 4 here ("apos", "quot"); it caps how many characters parseFix
        /// reads before requiring ';'.
        /// </summary>
        public static readonly int maxLen = FixedEscapesTrimmed.Keys.Select(p => p.Length).Max();
        public static readonly SortedDictionary<string, char> FixedEscapesUntrimmed = new SortedDictionary<string, char>
        {
            { "&lt;", '<' }, { "&gt;", '>' }, { "&amp;", '&' }, { "&apos;", '\'' }, { "&quot;", '"' }
        };
        /// <summary>
        /// Letters accepted after a leading 'x'; decimal digits pass through char.IsDigit instead.
        /// </summary>
        protected static char[] HEX = new char[] { 'A', 'B', 'C', 'D', 'E', 'F', 'a', 'b', 'c', 'd', 'e', 'f' };
    }
    /// <summary>   Reads references by peeking ahead, optionally keeping malformed ones as plain text. </summary>
    public class CvAmpPeek : CvAmpBase
    {
        readonly bool tolerateAmpersands;
        private CvAmpPeek(bool tolerateAmpersands)
        {
            this.tolerateAmpersands = tolerateAmpersands;
        }
        /// <summary>
        /// Single exit for every malformed case, so that strict and tolerant behaviour differ only
        /// here.
        /// </summary>
        private string returnOrThrow(string s)
        {
            if (tolerateAmpersands)
            {
                return s;
            }
            throw new Exception();
        }
        /// <summary>
        /// Builds num from the characters after '#': a leading 'x' followed by digits and hex
        /// letters, or digits alone. Example: "#x41;" gives num "x41", ';' is popped, and the hex
        /// value 0x41 becomes 'A'. A peeked zero character, or ';' with no digits (as in "#;" or
        /// "#x;"), counts as malformed.
        /// </summary>
        public override string parseNum(CharSourceIF s, string sub)
        {
            if (s.Peek[sub] != '#')
            {
                throw new Exception();
            }
            string num = "";
            s.PopBool(sub);
            while (true)
            {
                if (s.Peek[sub] == 0)
                {
                    return returnOrThrow("&#" + num);
                }
                if (s.Peek[sub] == ';')
                {
                    if (num.TrimStart('x').Length == 0)
                    {
                        return returnOrThrow("&#" + num);
                    }
                    s.PopChar(sub);
                    return parseNum(num);
                }
                // A non-digit is accepted only as the first character when it is 'x', or as a hex
                // letter once num starts with 'x'. So "#1a" and "#xx" both stop here.
                if (!char.IsDigit(s.Peek[sub]))
                {
                    if (num.Length > 0)
                    {
                        if (num[0] != 'x' || !HEX.Contains(s.Peek[sub]))
                        {
                            return returnOrThrow("&#" + num);
                        }
                    }
                    else if (s.Peek[sub] != 'x')
                    {
                        return returnOrThrow("&#" + num);
                    }
                }
                num += s.PopChar(sub).ToString();
            }
        }
        protected string parseNum(string raw)
        {
            // The parsed code is cast straight to a char, so only values up to 0xFFFF map to a
            // single character.
            return ((char)(raw[0] == 'x' ? int.Parse(raw.TrimStart('x'), NumberStyles.HexNumber) : int.Parse(raw))).ToString();
        }
        /// <summary>
        /// Looks up a name that has already been read; unknown names go through returnOrThrow.
        /// </summary>
        protected string parseFix(string raw)
        {
            foreach (string name in FixedEscapesTrimmed.Keys)
            {
                if (name.Equals(raw))
                {
                    return FixedEscapesTrimmed[name].ToString();
                }
            }
            return returnOrThrow("&" + raw);
        }
        /// <summary>
        /// Extends the name one character at a time for as long as it stays a prefix of some
        /// predefined name, stopping at ';' or at maxLen characters. Example: "amp;" reads a, am,
        /// amp, then sees ';' and returns '&amp;'. "ampx" stops with "amp" and yields "&amp;amp" in
        /// tolerant mode.
        /// </summary>
        public override string parseFix(CharSourceIF s, string sub)
        {
            string name = "";
            while (name.Length < maxLen)
            {
                if (s.Peek[sub] == 0)
                {
                    return returnOrThrow("&" + name);
                }
                if (s.Peek[sub] == ';')
                {
                    break;
                }
                string preview = name + s.Peek[sub].ToString();
                if (!FixedEscapesTrimmed.Keys.Any(p => p.StartsWith(preview)))
                {
                    return returnOrThrow("&" + name);
                }
                name = preview;
                s.PopBool(sub);
            }
            // Reaching maxLen without ';', or a prefix such as "am" followed by ';', is malformed.
            if (s.Peek[sub] != ';' || !FixedEscapesTrimmed.ContainsKey(name))
            {
                return returnOrThrow("&" + name);
            }
            s.PopBool(sub);
            return FixedEscapesTrimmed[name].ToString();
        }
        public static CvAmpBase STRICT = new CvAmpPeek(false);
        public static CvAmpBase I = new CvAmpPeek(true);
    }
}
