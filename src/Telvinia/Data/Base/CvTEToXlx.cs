/*
 * Maps a spreadsheet aggregate to a TE document and back. The first two sheet rows become the TE
 * header rows First and Second, and the remaining rows become data rows.
 */
namespace Telvinia.Data.Base {

    using System.Collections.Generic;
    using System.Linq;
    using Telvinia.Component;

    public class CvTEToXlx : CvDocAbs<XlxDocAgg, TEDoc> {
        public static readonly CvTEToXlx I = new CvTEToXlx();

        private CvTEToXlx() : base(new CvConf(FileExtEnum.xlsx, FmtEnum.te)){}

        public string viceCll(string row) => row;

        private StrRow viceRow(StrRow row) =>
                   new StrRow(row.Clls.Select(p => this.viceCll(p)).ToList());

        public string versCll(string row) => row;

        private StrRow versRow(StrRow row) =>
                   new StrRow(row.Clls.Select(p => this.versCll(p)).ToList());

        public override TEDoc Vice(XlxDocAgg ds, PrgSinkIF ps, DocHook<XlxDocAgg, TEDoc> hook = null) {
            var doc = ds.First;
            // Each row becomes a StrRow built from its getStrDic() result. At least two rows are
            // required, else rs[0] throws ArgumentOutOfRangeException.
            var rs = new List<StrRow>(doc.Rows.Select(p => new StrRow(p.getStrDic(), true)));
            var first = rs[0];
            rs.RemoveAt(0);
            var second = rs[0];
            rs.RemoveAt(0);
            return new TEDoc(doc.Src, first, second, rs);
        }

        public override XlxDocAgg Vers(TEDoc d, PrgSinkIF ps) {
            // Row keys are numbered from 1: First gets 1, Second gets 2, and data rows get 3
            // upward, so three data rows get 3, 4 and 5. The counter starts at 3 because the two
            // header rows are inserted afterwards with fixed keys.
            var i = 3;
            var rows = new List<XlxRow>(d.Rows.Select(p => new XlxRow(new XlxKey(0, i++), p.Clls)));
            rows.Insert(0, new XlxRow(new XlxKey(0, 2), d.Second.Clls));
            rows.Insert(0, new XlxRow(new XlxKey(0, 1), d.First.Clls));
            return new XlxDocAgg(new XlxDoc((0).ToString().exToList(), null, d.Src.First, rows));
        }
    }
}
