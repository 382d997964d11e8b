/*
 * A token from the XML sequencer: cont holds its text and stat its kind. Only this assembly or
 * subclasses can set them. xSeqCollAgg groups token collections by key.
 */
using System.Collections.Generic;
using Telvinia.Component;

namespace Telvinia.Data.Base
{

    public class xSeqCollAgg : DocAgg<xSeqColl>
    {
        public xSeqCollAgg(IDictionary<string, xSeqColl> dic) : base(FmtEnum.xml, dic) { }
    }

    public class XSeq
    {
        public string cont { get; protected internal set; }
        public XSeqTypEnum stat { get; protected internal set; }
        public override string ToString()
        {
            // E.g. a Tag_Name token for item prints as "Tag_Name: item".
            return string.Format("{0}: {1}", stat, cont);
        }
    }
}
