/*
 * Packs key/value maps and lists into one string and unpacks them again. Entries are joined with
 * ',' and each key is tied to its value with '='. Keys and values pass through the base escape
 * mask built from '`' and ESCS2, applied with Vice when encoding and undone with Vers when
 * decoding, so those characters inside the text do not break the split. Enum keys are written by
 * name and parsed back by name. CvTEToCom reaches it through the shared instance I.
 */
#pragma warning disable CS1587
#pragma warning disable CS1572
namespace Telvinia.Data.Base {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Telvinia.Component;
    using Telvinia.Str;

    public class PFEscProps : CvStrMask {
        private static readonly Dictionary<char, char> ESCS1 = new Dictionary<char, char>() {
                    { '`', 'x'}, { '=', 'e'}, { ',', 'q'}
        };

        private static readonly Dictionary<char, char> ESCS2 = new Dictionary<char, char>() {
                    { '`', 'x'}, { '=', 'e'}, { ',', 's'}, { '\r', 'r'}, { '\n', 'n'}, { '\t', 't'}
        };
        private readonly char equ;
        private readonly char sep;

        /// <summary>
        /// equ and sep are taken by position from ESCS2's entries, giving '=' and ','.
        /// </summary>
        private PFEscProps() : base('`', PFEscProps.ESCS2) {
            var lst = PFEscProps.ESCS2.ToList();
            this.equ = lst[1].Key;
            this.sep = lst[2].Key;
        }

        /// <summary>
        /// Null or whitespace input gives an empty map. Example: "A=1,B=2" yields {A: "1", B: "2"}
        /// when A and B are names in T. An entry without '=' makes p[1] throw
        /// IndexOutOfRangeException, and a repeated key makes Add throw ArgumentException.
        /// </summary>
        public Dictionary<T, string> DecodeDic<T>(string s) where T: struct {
            var ret = new Dictionary<T, string>();
            if (s.exIsNullOrWS()) {
                return ret;
            }
            s.Split(this.sep)
             .Select(p => p.Split(this.equ))
             .ToList()
             .ForEach(p => ret.Add(this.parse<T>(this.Vers(p[0])), this.Vers(p[1])));
            return ret;
        }

        public Dictionary<string, string> DecodeDicStr(string s) {
            var ret = new Dictionary<string, string>();
            if (s.exIsNullOrWS()) {
                return ret;
            }
            s.Split(this.sep)
             .Select(p => p.Split(this.equ))
             .ToList()
             .ForEach(p => ret.Add(this.Vers(p[0]), this.Vers(p[1])));
            return ret;
        }

        /// <summary>
        /// Enum.Parse matches names case-sensitively and throws ArgumentException for a name that T
        /// does not define.
        /// </summary>
        private T parse<T>(string s) where T: struct => (T)Enum.Parse(typeof(T), s);

        /// <summary>
        /// Null or empty input gives an empty list whatever createEMPTY is. Items are parsed as
        /// ints without unescaping.
        /// </summary>
        public List<int> DecodeListInt(string atts, bool createEMPTY = true) {
            if (atts.exIsNullOrEmpty()) {
                return new List<int>();
            }
            return atts.Split(this.sep)
                       .Select(p => int.Parse(p))
                       .ToList();
        }

        /// <summary>
        /// Only with createEMPTY false does empty input give an empty list. With the default true,
        /// "" splits into a list holding one empty string.
        /// </summary>
        public List<string> DecodeListStr(string atts, bool createEMPTY = true) {
            if (!createEMPTY && atts.exIsNullOrEmpty()) {
                return new List<string>();
            }
            return atts.Split(this.sep)
                       .Select(p => this.Vers(p))
                       .ToList();
        }

        public string EncodeList(params string[] atts) {
            return this.EncodeList(atts.ToList());
        }

        public string EncodeList(IEnumerable<int> atts) {
            return this.sep.ToString().exJoin(atts.Select(p => p).Cast<object>().ToArray());
        }

        public string EncodeList(IEnumerable<string> atts) {
            return this.sep.ToString().exJoin(atts.Select(p => this.Vice(p)).Cast<object>().ToArray());
        }

        /// <summary>
        /// Every entry is written with a leading separator, and the very first character is removed
        /// afterwards. Example: {A: "1", B: "2"} builds ",A=1,B=2" and returns "A=1,B=2". Null
        /// input gives an empty string.
        /// </summary>
        public string EncodeDic<T>(IDictionary<T, string> atts) where T: struct {
            var msg = new StringBuilder();
            if (atts == null) {
                return string.Empty;            }
            foreach (var p in atts.Keys) {
                var tmp = "{0}{1}{2}{3}".exFmt(this.sep, this.Vice(p.ToString()), this.equ, this.Vice(atts[p]));
                msg.Append(tmp);
            }
            if (msg.Length > 0) {
                msg.Remove(0, 1);
            }
            return msg.ToString();
        }

        public string EncodeDicStr(IDictionary<string, string> atts) {
            var msg = new StringBuilder();
            if (atts == null) {
                return string.Empty;            }
            foreach (var p in atts.Keys) {
                var tmp = string.Format("{0}{1}{2}{3}", this.sep, this.Vice(p), this.equ, this.Vice(atts[p]));
                msg.Append(tmp);
            }
            if (msg.Length > 0) {
                msg.Remove(0, 1);
            }
            return msg.ToString();
        }

        public static PFEscProps I = new PFEscProps();
    }
}
