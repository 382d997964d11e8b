/*
 * An Intouch document: the array attributes, an optional header row and the phrase rows.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class IntDoc : DocAbs<IntRow>
    {
        public Dictionary<string, string> aopPrps { get; protected set; }

        public IntRowHead Head { get; private set; }

        public bool hasHeader { get; private set; }

        public IntDoc(
          string src,
          Dictionary<string, string> aopPrps,
          IntRowHead head,
          List<IntRow> rows)
          : base(src.exToList<string>(), FmtEnum.intouchxmlwin)
        {
            this.aopPrps = aopPrps;
            this.Head = head;
            // hasHeader is derived once from head and never changes separately.
            this.hasHeader = head != null;
            this.Rows = rows;
        }
    }
}
