/*
 * Builds a filter that compares the length of the tgtCul text with a fixed number using an order
 * relation, either per line or over the whole text.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Data;
using System.Linq;

namespace Telvinia.TE.DataSource
{
    public class FilterLengthAbsolute : IFilter
    {
        public int Length { get; set; }
        public bool CompareByLine { get; set; }//compare by Line or whole text after removing CrLf
        public OrdRel Rel { get; set; }

        Cul tgtCul;
        public FilterLengthAbsolute(Cul tgt, int length, OrdRel type, bool comparebyline)
        {
            tgtCul = tgt;
            Length = length;
            CompareByLine = comparebyline;
            Rel = type;
        }
        /// <summary>
        /// belneren gets the measured length as its first value and Length as its second.
        /// </summary>
        protected bool compareLen(int len)
        {
            return ExtRel.belneren(Rel, len, Length);
        }
        public override bool lineDelegate(DataRow row)
        {
            string l = row.getTxtTT(tgtCul);

            // Per line, the row matches if any single line satisfies the relation. For the whole
            // text, CRLF pairs are removed first, so "ab\r\ncd" counts as 4; a lone \n is still
            // counted.
            if (CompareByLine)
            { return l.exSplit("\r\n").Any(p => compareLen(p.Length)); }
            else
            { return compareLen(l.Replace("\r\n", "").Length); }

        }
    }
}
