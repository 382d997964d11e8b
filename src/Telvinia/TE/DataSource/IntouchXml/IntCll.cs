/*
 * One side of a phrase: its text, an optional font and a numeric language ID.
 */
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class IntCll
    {
        public IntCll(string s, FontSimpleEx f, int langid)
        {
            // Null text is stored as an empty string.
            this.text = s ?? "";
            this.font = f;
            this.langid = langid;
        }

        public string text { get; private set; }

        public FontSimpleEx font { get; private set; }

        public int langid { get; private set; }

        /// <summary>
        /// Prints the language ID first, so ID 1033 with text "Start" gives "1033 - Start (font)".
        /// </summary>
        public override string ToString() => string.Format("{1} - {0} ({2})", (object)this.text, (object)this.langid, (object)this.font);
    }
}
