/*
 * A TE document: two header rows kept apart as First and Second, with the data rows and the source
 * held by the base document.
 */
namespace Telvinia.Data.Base {

    using System.Collections.Generic;

    public class TEDoc : DocAbs<StrRow> {
        public StrRow First { get; protected set; }

        public StrRow Second { get; protected set; }

        public TEDoc(SrcData src, StrRow First, StrRow Second, List<StrRow> rows)
                 : base(src) {
            this.First = First;
            this.Second = Second;
            this.Rows = rows;
        }
    }
}
