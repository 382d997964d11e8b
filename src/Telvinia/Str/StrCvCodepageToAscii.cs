/*
 * Converts between Unicode text and byte strings, where each char holds one byte (0 to 255) of a
 * code-page encoding. Vice decodes byte strings into Unicode and Vers encodes Unicode into byte
 * strings, both through Encoding.GetEncoding(cp). The two KOI constants are sent to the KOI8
 * converter, and UNICODE (65001) passes text through unchanged.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Text;

namespace Telvinia.Str
{
    public class StrCvCodepageToAscii : CvStrIF
    {
        public const int UNICODE = 65001;
        public const int CodepageKOI7 = 500;
        public const int CodepageKOI8 = 501;
        public int cp { get; }

        /// <summary>
        /// The code page is set once here and used by every later call.
        /// </summary>
        public StrCvCodepageToAscii(int cp) { this.cp = cp; }
        private static string FromUnicode(string s, int codepage)
        {
            switch (codepage)
            {
                case CodepageKOI7:
                case CodepageKOI8:
                    return StrCvAll.FromUnicodeToKOI8(s);
                case UNICODE:
                    return s;
                default:
                    StringBuilder ret = new StringBuilder();
                    // Widens each encoded byte to a char from 0 to 255, so the result's length
                    // equals the byte count.
                    foreach (byte b in System.Text.Encoding.GetEncoding(codepage).GetBytes(s)) ret = ret.Append(System.Convert.ToChar(b));
                    return ret.ToString();
            }
        }
        private static string ToUnicode(string text,int codepage)
        {
            switch (codepage)
            {
                case CodepageKOI7:
                case CodepageKOI8:
                    return StrCvAll.FromKOI8ToUnicode(text);
                case UNICODE:
                    return text;
                default:
                    // Returns early, so empty input never reaches the decoder.
                    if (text.Length == 0) return "";
                    List<byte> abText = new List<byte>();
                    foreach (char c in text)
                    {
                        int i = System.Convert.ToInt32(c);
                        // A char above 255 cannot be a byte and becomes 63 ('?'). For example, 233
                        // stays 233 but 257 becomes 63.
                        if (i < 256)
                            abText.Add((byte)i);
                        else
                            abText.Add((byte)63);
                    }
                    string unicode = System.Text.Encoding.GetEncoding(codepage).GetString(abText.ToArray());
                    // Removes only one trailing NUL from the decoded text.
                    if (unicode.Length > 0 && unicode[unicode.Length - 1] == 0) unicode = unicode.Substring(0, unicode.Length - 1);
                    return unicode;
            }
        }
        public string Vice(string s)
        {
            return ToUnicode(s, cp);
        }

        public string Vers(string s)
        {
            return FromUnicode(s,cp);
        }
    }
}
