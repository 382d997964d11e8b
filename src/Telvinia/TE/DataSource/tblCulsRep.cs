using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>the rows of tbl_cultures of one imported file</summary>
    public class tblCulsRep : List<tblCulRow>
    {
        public tblCulsRep(IEnumerable<tblCulRow> rows) : base(rows) { }
    }

    /// <summary>
    /// one row of tbl_cultures: the culture as written in the file and the culture it was imported
    /// as (replaceculture); Rep is the latter, or the former where none is set
    /// </summary>
    public class tblCulRow
    {
        public tblCulRow(string replaceculture, string culture)
        {
            ReplaceCulture = replaceculture;
            Culture = culture;
        }

        public string ReplaceCulture { get; }
        public string Culture { get; }
        public Cul Rep => CulFac.FromIETF(string.IsNullOrEmpty(ReplaceCulture) ? Culture : ReplaceCulture);
    }
}
