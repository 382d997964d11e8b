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
        private bool calc(string src, string tgt)
        {
            return tgt.Length > ((Percent * src.Length) / 100);
        }

        public override bool lineDelegate(DataRow row)
        {
            TxtPair txt = row.getTxtsTT(cp);
            if (CompareByLine)
            {
                var t1 = txt.Src.exSplit("\r\n");
                var t2 = txt.Tgt.exSplit("\r\n");

                for (int i = 0; i < Math.Min(t1.Count, t2.Count); i++)
                {
                    if (calc(t1[i], t2[i]))
                    { return true; }
                }

                for (int i = t1.Count; i < t2.Count; i++)
                {
                    if (t2[i].Length > 0)
                    { return true; }
                }
                return false;
            }
            else
            { return calc(txt.Src.Replace("\r\n", ""), txt.Tgt.Replace("\r\n", "")); }
        }
    }
}
