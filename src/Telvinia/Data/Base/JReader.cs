/*
 * Recursive-descent JSON parser over one named stream of a CharSourceIF. The constructor does all
 * the work: it advances to the first character, reads one value into o, and then requires that
 * only whitespace follows unless ignoreRest is set. cur peeks at the current character through
 * cs.Curr[sub], and pop advances it and pos, the position reported in errors; '\0' means end of
 * input. Each value reader starts on the value's first character and leaves cur just past its last
 * one.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// liest einen JSON-Wert aus der Zeichenquelle cs (Teil sub); Ergebnis in o
    /// </summary>
    public class JReader : JRWBase
    {
        public J o { get; private set; }

        private readonly CharSourceIF cs;
        private readonly string sub;
        private int pos;

        /// <param name="ignoreRest">true: was nach dem Wert folgt, wird nicht gelesen; sonst ist dort nur Leerraum erlaubt</param>
        public JReader(CharSourceIF cs, string sub, bool ignoreRest)
        {
            this.cs = cs;
            this.sub = sub;
            pop();
            o = readVal();
            skipWS();
            if (!ignoreRest && cur != '\0') throw err("end of text");
        }

        private char cur => cs.Curr[sub];
        private void pop() { cs.PopChar(sub); pos++; }
        private void skipWS() { while (cur != '\0' && char.IsWhiteSpace(cur)) pop(); }
        private ExcJSONParse err(string exp) => new ExcJSONParse($"JSON {sub}: {exp} expected at {pos}");

        private void expect(char c)
        {
            if (cur != c) throw err(c.ToString());
            pop();
        }

        private J readVal()
        {
            skipWS();
            // The first non-blank character selects the value kind; anything else, such as '\0' or
            // a stray '}', goes to readNum, which fails with "value expected".
            switch (cur)
            {
                case '{': return readObj();
                case '[': return readArr();
                case '"': return new JStr(readStr());
                case 't': return readLit("true", new JBool(true));
                case 'f': return readLit("false", new JBool(false));
                // JSON null comes back as C# null, so JObj.getOrNull treats it like a missing
                // property.
                case 'n': return readLit("null", null);
                default: return readNum();
            }
        }

        private J readLit(string s, J j)
        {
            foreach (char c in s) expect(c);
            return j;
        }

        /// <summary>
        /// Shared loop for objects and arrays: it skips the opening bracket, accepts an empty list,
        /// then alternates item and ',' until the closing bracket. A trailing comma, as in [1,],
        /// makes readVal meet ']' and fail.
        /// </summary>
        private void readList(char close, Action item)
        {
            pop();
            skipWS();
            if (cur == close) { pop(); return; }
            while (true)
            {
                item();
                skipWS();
                if (cur == close) { pop(); return; }
                expect(',');
            }
        }

        private JObj readObj()
        {
            var r = new JObj();
            readList('}', () =>
            {
                skipWS();
                string n = readStr();
                skipWS();
                expect(':');
                // Assigning through the indexer means a repeated name keeps its last value instead
                // of throwing as JObj.Add would.
                r.props[n] = readVal();
            });
            return r;
        }

        private JArr readArr()
        {
            var l = new List<J>();
            readList(']', () => l.Add(readVal()));
            return new JArr(l);
        }

        private string readStr()
        {
            expect('"');
            var sb = new StringBuilder();
            while (cur != '"')
            {
                // '\0' inside a string means the text ended before the closing quote.
                if (cur == '\0') throw err("\"");
                if (cur == '\\')
                {
                    pop();
                    if (cur == 'u')
                    {
                        string h = "";
                        for (int i = 0; i < 4; i++) { pop(); h += cur; }
                        int u;
                        if (!int.TryParse(h, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out u)) throw err("hex digits");
                        sb.Append((char)u);
                    }
                    else if (cur == '/') sb.Append('/');
                    else if (charToMasked2.ContainsValue(cur)) sb.Append(charToMasked2.First(p => p.Value == cur).Key);
                    else throw err("escape");
                }
                else sb.Append(cur);
                // Consumes the current character, or the last character of an escape sequence.
                pop();
            }
            // Skips the closing quote.
            pop();
            return sb.ToString();
        }

        private JNum readNum()
        {
            var sb = new StringBuilder();
            // Collects a run of sign, digit, dot and exponent characters without checking their
            // order; the TryParse calls below decide validity, so "1-2" fails both.
            while ("+-0123456789.eE".IndexOf(cur) >= 0) { sb.Append(cur); pop(); }
            string s = sb.ToString();
            long l;
            double d;
            // Integers that fit a long become integral JNum; 1.5, 1e3 and integers beyond long
            // range fall back to the double form.
            if (long.TryParse(s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l)) return new JNum(l);
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return new JNum(d);
            throw err("value");
        }
    }
}
