using System;

namespace Telvinia.Data.Base
{
    /// <summary>a row of tbl_tm_texts: one text (TUV) of a translation unit</summary>
    public class RawTMTxt
    {
        public RawTMTxt(Guid id, string txt, Cul cul)
        {
            ID = id;
            Txt = txt;
            this.cul = cul;
        }

        public Guid ID { get; private set; }
        public string Txt { get; private set; }
        public Cul cul { get; private set; }
    }
}
