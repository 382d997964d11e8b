/*
 * Converts text to and from XML-escaped form. Vice walks the string and hands each '&' to the
 * tolerant CvAmpPeek.I reader, so malformed references come back as literal text. Vers escapes
 * each character found in the subclass's toEscape list. The five predefined characters use their
 * named entities; any other character uses a numeric reference built from the hex setting and the
 * leading-zero flag. EscaperXMLCont always escapes '&', '<' and '>'; EscaperXMLProp escapes only
 * its given characters plus one quote kind.
 */
using Telvinia;
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Str;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{
    /// <summary>   Can be substituted to encoder if we want to encode XML tag contents as such. </summary>
    public abstract class EscaperXML : CvStrAbs
    {
        public NumFmtEnum hex { get; private set; }
        public bool PrecZero { get; private set; }
        protected EscaperXML(NumFmtEnum hex, bool precedingZero = false)
        {
            this.hex = hex;
            PrecZero = precedingZero;
        }
        abstract public List<char> toEscape { get; }
        /// <summary>
        /// The doubled braces survive the first formatting pass as a placeholder for the character
        /// code. The {0} slot receives the leading-zero text first.
        /// </summary>
        private String getNumTemplateHex
        {
            get
            {
                switch (hex)
                {
                    case NumFmtEnum.hex_l: return "&#x{0}{{0:X}};";
                    case NumFmtEnum.hex_s: return "&#x{0}{{0:x}};";
                    default: return "&#{0}{{0}};";
                }
            }
        }
        private String getNumTemplate
        {
            get
            {
                return S.exFmt(getNumTemplateHex, PrecZero ? "0" : "");
            }
        }
        /// <summary>
        /// The predefined entity is preferred whenever the character is one of '&lt;', '&gt;',
        /// '&amp;', '\'' or '"'.
        /// </summary>
        private String format(char c)
        {
            return CvAmpBase.FixedEscapesUntrimmed.Values.Contains(c) ?
                CvAmpBase.FixedEscapesUntrimmed.Where(p => p.Value == c).First().Key :
                ExString.exFmt(getNumTemplate, (int)c);
        }
        public override string Vice(string str)
        {
            StringBuilder ss = new StringBuilder();
            CharSourceString cs = new CharSourceString(new Dictionary<string, string> { { "", str } });
            while (cs.PopBool(""))
            {
                if (cs.Curr[""] == '&')
                {
                    // The reader consumes the rest of the reference; any character it rejects
                    // stays unread and is handled by the next loop pass.
                    string ret = CvAmpPeek.I.readAmp(cs, "");
                    for (int i = 0; i < ret.Length; i++)
                    {
                        char x = ret[i];
                        ss.Append(x);
                    }
                }
                else
                {
                    ss.Append(cs.Curr[""]);
                }
            }
            return ss.ToString();
        }

        public override string Vers(string s)
        {
            StringBuilder ss = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (toEscape.Contains(s[i]))
                {
                    ss.Append(format(s[i]));
                }
                else
                {
                    ss.Append(s[i]);
                }
            }
            return ss.ToString();
        }
    }
    /// <summary>   Escapes XML element content. </summary>
    public class EscaperXMLCont : EscaperXML
    {
        /// <summary>
        /// Always present in every instance's list; extra characters are appended after them.
        /// </summary>
        internal static readonly List<Char> TOESC = new List<Char> { '&', '<', '>' };
        readonly List<char> allchars;
        public EscaperXMLCont(NumFmtEnum hex, IEnumerable<Char> chars = null) : base(hex)
        {
            this.allchars = new List<Char>(TOESC);

            if (chars != null)
            {
                this.allchars.AddRange(chars);
            }
        }
        public override List<Char> toEscape
        {
            get
            {
                return allchars;
            }
        }
    }
    public class EscaperXMLProp : EscaperXML
    {
        readonly List<Char> chars;
        /// <summary>
        /// Only the chosen quote is escaped in addition to the given characters; '&amp;' is escaped
        /// only if the caller passes it in, as TOESCWGLAT does.
        /// </summary>
        public EscaperXMLProp(String more, bool dblQuote, NumFmtEnum hex = NumFmtEnum.hex_l, bool precZero = false) : base(hex, precZero)
        {
            chars = new List<char>();
            chars.AddRange(more);
            chars.Add(dblQuote ? '"' : '\'');
        }
        public const string TOESCMin = "\r\n";
        public const string TOESCWGLAT = "\r\n<>&";

        public override List<Char> toEscape
        {
            get
            {
                return chars;
            }
        }
    }
}
