/*
 * Abstract base for parsed XML nodes. Typ decides which of isTag, isCom and isTxt is true, and ws
 * holds the whitespace around the node.
 */
using Telvinia.Data.Base;

namespace Telvinia.Data.Base
{
    public abstract class XElm
    {

        public bool isTag { get { return Typ == XMLTypEnum.Tag; } }
        public bool isCom { get { return Typ == XMLTypEnum.Com; } }
        public bool isTxt { get { return Typ == XMLTypEnum.Txt; } }

        public TagWSXml ws { get; set; }
        public abstract XMLTypEnum Typ { get; }
        public abstract string OpenStart { get; }

        public abstract string getOpenEnd(bool doOpen);
        public abstract bool ForceClosed { get; }
        public abstract bool isEmpty { get; }

        /// <summary>
        /// Output is requested by default; a subclass may override this to return false.
        /// </summary>
        public virtual bool reqOutput { get { return true; } }
    }
}
