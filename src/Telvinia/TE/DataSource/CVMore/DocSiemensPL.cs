/*
 * A spreadsheet document of RowSiemensPL rows. It carries ignored column indices, cultures and
 * sheet names, and its source is recorded as a single siemenspl file.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class DocSiemensPL : DocAbs<RowSiemensPL>
    {
        public List<string> Sheetnames { get; protected set; }
        public List<Cul> Culs { get; protected set; }
        public DocSiemensPL(List<int> ignCols, List<Cul> culs, string name, List<RowSiemensPL> rows)
            :this(ignCols, culs, new List<string>(), name, rows)
        { }
        public List<int> IgnoredCols { get; } = new List<int>();

        public DocSiemensPL(List<int> ignCols, List<Cul> culs, List<string> sns, string name, List<RowSiemensPL> rows)
            : base(SrcData.FromSingleFile(name, FmtEnum.siemenspl))
        {
            // The ignored columns are copied into the list owned by this object. The cultures,
            // sheet names and rows are kept as the caller's references.
            IgnoredCols.AddRange(ignCols);
            this.Culs = culs;
            Sheetnames = sns;
            Rows = rows;
        }

    }
}
