/*
 * Builds a filter that checks every character of the Tgt text against the set of characters
 * allowed by the code-page dialog. PrepareFilter reads the dialog's character map and invert flag,
 * so PrepareDialog must run first.
 */
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.UIForms.TE;
using System;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class BulkFilterCodePage : AbsBulkFilterDelegate<frmFilterCodepage>
    {
        private frmFilterCodepage dia;
        public BulkFilterCodePage() :base("mnuViewFilterCodePage") { }

        public override void PrepareDialog()
        { dia = new frmFilterCodepage(para.Culs.Tgt); }
        protected override void PrepareFilter()
        {
            Delegate = new FilterCodepage(dia.ValidChars, para.Culs.Tgt.ColNameText, dia.invertSelected);
        }

        public override frmFilterCodepage Dialog { get { return dia; } }
    }

    public class FilterCodepage : IFilter
    {
        readonly bool invert;
        readonly string targetColName;
        readonly Dictionary<char, bool> chars;

        public FilterCodepage(Dictionary<char, bool> chars, string targetColName, bool invert)
        {
            this.chars = chars;
            this.targetColName = targetColName;
            this.invert = invert;
        }

        public override bool lineDelegate(DataRow row)
        {
            // The cell is parsed with the default content type's parser, and the characters of
            // GetText are checked rather than the raw cell.
            string t = row[targetColName] as string;
            string s = default(TEContentType).GetParser().RawToDoc(t).GetText();

            // Only key presence counts; the bool values are never read. The first missing
            // character returns !invert. If every character is present, including for empty text,
            // the result is invert. Example: with allowed a and b, "abc" gives true when not
            // inverted.
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (!chars.ContainsKey(ch))
                {return !invert; }
            }
            return invert;
        }
    }
}
