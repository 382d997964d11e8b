/*
 * Document types over string rows: LinesDoc keeps plain text lines and can rejoin them, CSVDoc
 * holds rows of cells, and the two aggregate classes group such documents by name.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    public class LinesDoc : DocAbs<string>
    {
        public override string ToString()
        {
            return Ori;
        }
        /// <summary>
        /// Rebuilt from Rows on every read, so later changes to Rows show up in Ori and ToString.
        /// </summary>
        public string Ori => ExString.exLinJoin(this.Rows);

        /// <summary>
        /// The single source name is wrapped in a list for the base constructor, and the rows list
        /// is kept as given.
        /// </summary>
        public LinesDoc(string src, List<string> rows) : base(src.exToList(),FmtEnum.lines)
        {
            this.Rows = rows;
        }
    }

    public class LinesDocAgg : DocAgg<LinesDoc>
    {
        public LinesDocAgg(string s, LinesDoc d): base(FmtEnum.lines,s,d)
        { }
        public LinesDocAgg(IDictionary<string, LinesDoc> d) : base(FmtEnum.lines,d)
        { }
    }

    public class CSVDocAgg : DocAgg<CSVDoc>
    {
        public CSVDocAgg(CSVDoc root) : base(FmtEnum.csv, root.Src.First, root)
        { }
        public CSVDocAgg(IDictionary<string, CSVDoc> dic) : base(FmtEnum.csv, dic)
        { }
    }

    public class CSVDoc : StrDoc
    {
        public CSVDoc(string src, List<StrRow> rows) : base(src, FmtEnum.csv, rows)
        { }
    }
}
