/*
 * Writes a text run into RTF. With doParsing set, the text is escaped for RTF syntax and for
 * characters outside ASCII; otherwise it is written exactly as stored.
 */
using System;
using System.IO;

namespace Rtf
{
    internal class PlainText : BodyElement
    {
        internal PlainText(string s)
        {
            text = s;
        }

        internal string text { get; set; }

        [System.ComponentModel.DefaultValue(true)]
        internal bool doParsing { get; set; }

        private static readonly char[] escape1 = { (char)1, (char)2, (char)3, (char)4, (char)5 };

        protected void parseText(StreamWriter w)
        {
            string t = text;
            // The backslash is escaped first so the backslashes added by later replacements are
            // not escaped again, and CRLF is handled before a lone LF so that it becomes a single
            // \line.
            t = t.Replace("\\", @"\'5C").Replace("{", @"\'7B").Replace("}", @"\'7D").Replace("\r\n", @"\line ").Replace("\n", @"\line ");
            for (int i = 0; i < 20; i++)
            {
                t = t.Replace(new string((char)i, 1), @"\'" + System.Convert.ToString(i, 16).PadLeft(2, '0').ToUpper());
            }
            for (int i = 128; i < 256; i++)
            {
                // Characters 128 to 255 become hex escapes, for example é (233) becomes \'E9;
                // these always have two hex digits, so no padding is needed.
                t = t.Replace(new string((char)i, 1), @"\'" + System.Convert.ToString(i, 16).ToUpper());
            }

            foreach (char c in t)
            {
                if (c>255)
                {
                    w.Write(@"\u"+Convert.ToString(unchecked((short)c),10)+"?");
                }
                else
                w.Write(c);
            }
        }

        protected internal override void createHeaderData(ManageSet mgs)
        {         
            
        }

        protected internal override void linkHeaderData(ManageSet mgs)
        {
            
        }

        protected internal override void emit(System.IO.StreamWriter w)
        {
            if(doParsing)
             parseText(w);
            else
            w.Write(text);
        }
    }
}
