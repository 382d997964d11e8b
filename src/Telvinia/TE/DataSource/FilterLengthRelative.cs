/*
 * Builds a filter that matches rows whose Tgt text is longer than a given percentage of the Src
 * text. The comparison is either line by line or over the whole text with CRLF pairs removed.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class FilterLengthRelative : IFilter
    {
        private CulPair cp;
        public int Percent
        {
            get;private set;
        }

        /// <summary>
        /// compare by Line or whole text after removing CrLf
        /// </summary>
        public bool CompareByLine
        { get; private set; }

        public FilterLengthRelative(CulPair cp, int percent, bool comparebyline)
        {
            this.cp = cp;
            Percent = percent;
            CompareByLine = comparebyline;
        }
        /// <summary>
        /// Integer division truncates the limit. With Percent 150 and a 5-character source, the
        /// limit is 750/100 = 7, so a target of 8 or more characters matches. An empty source lets
        /// any non-empty target match.
        /// </summary>
        private bool calc(string src, string tgt)
        {
            return tgt.Length > ((Percent * src.Length) / 100);
        }

        public override bool lineDelegate(DataRow row)
        {
            TxtPair txt = row.getTxtsTT(cp);
            if (CompareByLine)
            {
                var srcLines = txt.Src.exSplit("\r\n");
                var tgtLines = txt.Tgt.exSplit("\r\n");

                // Lines are paired up to the shorter list. Extra target lines match if any of them
                // is non-empty; extra source lines are ignored.
                for (int i = 0; i < Math.Min(srcLines.Count, tgtLines.Count); i++)
                {
                    if (calc(srcLines[i], tgtLines[i]))
                    { return true; }
                }

                for (int i = srcLines.Count; i < tgtLines.Count; i++)
                {
                    if (tgtLines[i].Length > 0)
                    { return true; }
                }
                return false;
            }
            else
            { return calc(txt.Src.Replace("\r\n", ""), txt.Tgt.Replace("\r\n", "")); }
        }
    }
}
