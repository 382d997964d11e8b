/*
 * Maps a CSV aggregate to a TE document and back. The first two CSV rows become the TE header rows
 * First and Second, the rest become data rows, and Vers puts the header rows back on top in the
 * same order.
 */
namespace Telvinia.Data.Base {

    using System.Collections.Generic;
    using System.Linq;
    using Telvinia.Component;

    public class CvTEToCsv : CvDocAbs<CSVDocAgg, TEDoc> {
        public static readonly CvTEToCsv I = new CvTEToCsv();

        private CvTEToCsv() : base(new CvConf(FileExtEnum.tsv, FmtEnum.te)){}

        /// <summary>
        /// The per-cell converters return their input unchanged, so rows pass through cell for
        /// cell.
        /// </summary>
        public string viceCll(string row) => row;

        public StrRow viceRow(StrRow row) =>
                   new StrRow(row.Clls.Select(p => this.viceCll(p)).ToList());

        public string versCll(string row) => row;

        public StrRow versRow(StrRow row) =>
                   new StrRow(row.Clls.Select(p => this.versCll(p)).ToList());

        /// <summary>
        /// Only the aggregate's first CSV document is read, and it needs at least two rows, else
        /// rows[0] throws ArgumentOutOfRangeException.
        /// </summary>
        public override TEDoc Vice(CSVDocAgg ds, PrgSinkIF ps, DocHook<CSVDocAgg, TEDoc> hook = null) {
            var doc = ds.First;
            var rows = new List<StrRow>(doc.Rows.Select(p => new StrRow(p.Clls)));
            var first = rows[0];
            rows.RemoveAt(0);
            var second = rows[0];
            rows.RemoveAt(0);
            return new TEDoc(doc.Src, first, second, rows);
        }

        public override CSVDocAgg Vers(TEDoc d, PrgSinkIF ps) {
            var rows = new List<StrRow>(d.Rows.Select(p => new StrRow(p.Clls)));
            // Second is inserted first, so that inserting First at index 0 afterwards leaves First
            // on top.
            rows.Insert(0, d.Second);
            rows.Insert(0, d.First);
            return new CSVDocAgg(new CSVDoc(d.Src.Lead, rows));
        }
    }
}
