/*
 * A table of LokRow rows for a set of cultures; its source is the single file name fn, recorded
 * with the json format, and its row list starts empty.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public class LokDoc : DocAbs<LokRow> {
        public LokDoc(string fn, System.Collections.Generic.List<Cul> culs) : base(new SrcData(fn.exToList <string>(), FmtEnum.json)) {
            this.culs = culs;
            Rows = new System.Collections.Generic.List< LokRow >();
        }
        public System.Collections.Generic.List<Cul> culs {
            get; private set;
            }
    }
}
