/*
 * Serialises a tree of J values to indented JSON text. A concrete subclass supplies the output
 * through Write and WriteLine, while JWriterbase walks the tree in insVal. Strings are escaped
 * through the inherited charToMasked2 table, and the nesting depth kept in i sets how many copies
 * of conf.ws indent each new line. Each object or array is opened through openItem, which pushes a
 * TokenJSON holding the step that closes it; insVal scopes that token with using around the
 * container's content.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{

    public class TokenJSON : TokenAbs
    {
        public TokenJSON(System.Action a) : base(a) { }
    }

    public abstract class JWriterbase : JRWBase
    {
        protected J j { get; private set; }
        readonly WriterConfJSON conf;
        readonly Stack<TokenJSON> Tokens = new Stack<TokenJSON>();
        public JWriterbase(J j, WriterConfJSON conf)
        {
            this.j = j;
            this.conf = conf;
        }
        /// <summary>
        /// Current nesting depth: raised by openItem, lowered by the closing action, and used by
        /// insWSNL to repeat conf.ws.
        /// </summary>
        int i;

        protected abstract void WriteLine();
        protected abstract void Write(string s);
        protected abstract void Write(char c);

        private void insProp(string name, J val, bool coma)
        {
            insPrpName(name);
            insVal(val, coma);
            insWSNL();
        }

        private void insPrpName(string name)
        {
            Write(ExString.exFmt("\"{0}\": ", name));
        }
        /// <summary>
        /// Each character listed in charToMasked2 becomes a backslash followed by its mapped text,
        /// and all other characters pass through unchanged. The result is wrapped in double quotes.
        /// </summary>
        private string getValStr(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in s)
            {
                if (charToMasked2.ContainsKey(c))
                {
                    sb.Append(@"\" + charToMasked2[c]);
                }
                else
                {
                    sb.Append(c);
                }
            }
            return ExString.exFmt(@"""{0}""", sb.ToString());
        }

        private void insValStr(string s)
        {
            Write(getValStr(s));

        }

        private void insValBool(JBool s)
        {
            Write(s.b ? "true" : "false");

        }
        private void insValNum(JNum s)
        {
            // Floating values use the invariant culture, so 1.5 is written as "1.5" even under a
            // culture with a decimal comma. Other numbers are written from GetLNG.
            Write(s.isGleit ? s.getDBL.ToString(System.Globalization.CultureInfo.InvariantCulture) : s.GetLNG + "");

        }
        private void insNull()
        {
            Write("null");
        }
        protected void insVal(J j, bool coma)
        {

            // A null J matches none of the is checks, so it reaches the null branch and writes
            // null; any other J subtype reaches throw null.
            if (j is JObj)
            {
                using (this.openItem("{", "}"))
                {
                    foreach (var prp in (j as JObj).props)
                    {
                        // A comma follows every property except the one whose key equals the last
                        // key.
                        insProp(prp.Key, prp.Value, prp.Key != (j as JObj).props.Last().Key);
                    }
                }
            }
            else if (j is JArr)
            {
                using (openItem("[", "]"))
                {
                    foreach (var v in (j as JArr).list)
                    {
                        // The comma is left out when the element compares equal to the list's last
                        // element. Each element is then followed by a new indented line.
                        insVal(v, v != (j as JArr).list.Last());
                        insWSNL();
                    }
                }
            }
            else if (j is JStr)
            {
                insValStr((j as JStr).s);
            }
            else if (j is JNum)
            {
                insValNum(j as JNum);
            }
            else if (j is JBool)
            {
                insValBool(j as JBool);
            }
            else if (j == null)
            {
                insNull();
            }
            else throw null;
            // The comma goes after the value, so for a container it comes after the closing
            // bracket.
            if (coma)
                Write(',');
        }

        /// <summary>
        /// Writes the opening bracket, raises the depth and starts an indented line at the new
        /// depth. The returned token lowers the depth and writes the closing bracket.
        /// </summary>
        private TokenJSON openItem(string o, string c)
        {
            Tokens.Push(new TokenJSON(() =>
            {
                i--;
                Write(c);
            }));
            i++;
            insWSNL(o);

            return Tokens.Peek();
        }

        /// <summary>
        /// Optionally writes s, then a line break and i copies of conf.ws; e.g. with i = 2 and ws
        /// of two spaces, the next line starts with four spaces.
        /// </summary>
        private void insWSNL(string s = null)
        {
            if (s != null) Write(s);
            WriteLine();
            for (int _ = 0; _ < i; _++) Write(conf.ws);
        }
    }
}
