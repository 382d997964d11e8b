/*
 * Builds a filter that matches Tgt texts exceeding the limits stored in the data source's length
 * infos, keyed by each row's length reference. ApplyFilter returns an empty list when there are no
 * length infos, no rows, or the table has no length references; otherwise it defers to the base
 * implementation.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class FilterLengthInfo : IFilter
    {
        private readonly Cul tgt;
        private readonly LengthInfoColl dsLenInf;

        public FilterLengthInfo(Cul tgt, LengthInfoColl lengthinfo)
        {
            this.tgt = tgt;
            dsLenInf = lengthinfo;
        }

        public override List<DataRow> ApplyFilter(PrgSinkIF ps, List<DataRow> rows)
        {
            if ((dsLenInf != null) && rows.Count > 0 && rows[0].Table.hasLenRef())
            { return base.ApplyFilter(ps, rows); }
            else
            { return new List<DataRow>(); }//empty liste
        }

        public override bool lineDelegate(DataRow row)
        {
            var l = row.getTxtRaw(tgt);
            var id = row.getLenRef();

            // A row without a reference, or with one missing from the collection, never matches.
            if (id.exIsNullOrEmpty() || !dsLenInf.ContainsKey(id))
            { return false; }

            var lenInf = dsLenInf[id];
            // The pixel check runs only when MaxWidth is positive and a font is set. Exceeding any
            // one of the three limits matches the row.
            if (lenInf.MaxWidth > 0 && lenInf.Font != null)
            {   //pixel count check:
                if (lenInf.Font.CalcSize(l).Width > lenInf.MaxWidth)
                { return true; }
            }

            if (lenInf.hasChars && l.Length > lenInf.MaxChars)
            { return true; }

            // Lines are counted by splitting on \n, so "a\nb" is 2 lines. MaxChars is compared
            // with the raw string's length, including newline characters.
            if (lenInf.hasLines && l.Split('\n').Length > lenInf.MaxLines)
            { return true; }

            return false;
        }
    }
}
