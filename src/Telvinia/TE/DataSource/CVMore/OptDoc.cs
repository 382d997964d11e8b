/*
 * Holds a document in optima format from a single named source, with its rows of split cells and
 * the list of sheet names it covers.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptDoc : DocAbs<OptSplitRow> {
        public List<string> Sheetnames { get; protected set; }
        public OptDoc(List<string> sns, string name, List<OptSplitRow> rows) : base(SrcData.FromSingleFile(name, FmtEnum.optima)) {           
            this.Sheetnames = sns;            
            this.Rows = rows;
        }
    }
}
