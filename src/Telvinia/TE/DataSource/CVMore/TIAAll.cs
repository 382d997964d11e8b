/*
 * Bundles the screen list and text-list document read from one source under a jcatiaall source
 * record.
 */
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class TIAAll : DocIF
    {
        public TIAImgs imgs { get; }
        public TIATL_s tls { get; }
        public TIAAll(string src, TIAImgs imgs, TIATL_s tls)
        {
            this.imgs = imgs;
            this.tls = tls;
            // The source name is wrapped in a one-element list.
            Src = new SrcData(src.exToList(), FmtEnum.jcatiaall);
        }

        public SrcData Src { get; set; }
    }
}
