/*
 * Root of a parsed XML document: an unnamed XTag that also records its source file as SrcData.
 * XROOTAgg wraps either one root or a keyed set of roots with the xml format.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{

    public class XROOTAgg : DocAgg<XROOT>
    {
        public XROOTAgg(XROOT root) : base(FmtEnum.xml, root.Src.First, root) { }
        public XROOTAgg(IDictionary<string,XROOT> dic) : base(FmtEnum.xml, dic) { }
    }


    public class XROOT : XTag, DocIF
    {
        public XROOT(string fn) : base("", "")
        {
            this.Src = new SrcData(fn.exToList(), FmtEnum.xml);
        }
        public SrcData Src { get; set; }
    }
}
