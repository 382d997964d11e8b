/*
 * Header table entries carry the manager's bookkeeping (use count and index) and end with ;. The
 * bookkeeping properties are public, so emitTags never writes them; forceIdUse is always true and
 * its setter is ignored.
 */
using System.IO;

namespace Rtf
{
    abstract class HeaderTableEntry : HeaderElement, IManageableEntry
    {
        public int Count
        {
            get;
            set;
        }

        public int EntryID
        {
            get;
            set;
        }

        public bool useEntry
        {
            get;
            set;
        }

        public bool forceIdUse
        {
            get { return true; }
            set {  }
        }

        protected internal override void terminate(StreamWriter w)
        {
            w.Write(';');
        }
    }
}
