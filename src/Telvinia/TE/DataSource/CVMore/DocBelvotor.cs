/*
 * Holds Belvotor rows tagged as NV_Z9 from one source file name, plus the culture pair that names
 * the source and target languages.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore {
    public class DocBelvotor : DocAbs<RowBelvotor> {

        public CulPair Cultures { get; private set; }

        public DocBelvotor(CulPair cp, string fn, List<RowBelvotor> rows)
            : base(new SrcData(ExIenumerable.exToList(fn), FmtEnum.NV_Z9))  {
            this.Rows = rows;
            this.Cultures = cp; 
        }
    }
}
