/*
 * A named tag that can act as a document root because it carries its own source data.
 */
namespace Telvinia.Data.Base
{

    public class XTagAsRoot : XTag, DocIF
    {
        public XTagAsRoot(string name, SrcData src) : base(name)
        {
            Src = src;
        }
        public SrcData Src { get; set; }
    }
}
