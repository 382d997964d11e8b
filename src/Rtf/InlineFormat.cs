/*
 * Base for inline formats, which write only their tags, with no children and no terminator.
 * EntryID starts at -1 through its DefaultValue. Like the other bookkeeping members it is public
 * and so never written as a tag, and forceIdUse is always false.
 */
using System.ComponentModel;
using System.IO;

namespace Rtf
{
    internal abstract class InlineFormat : BaseElement, IManageableEntry
    {
        protected internal override void terminate(StreamWriter w)
        {
        }

        protected internal override bool mustHaveChildren
        {
            get { return false; ; }
        }
        public int Count
        {
            get;
            set;
        }
        [DefaultValue(-1)]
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
            get { return false; }
            set { }
        }
    }
}
