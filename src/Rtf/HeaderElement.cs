/*
 * Base for header parts: they write no terminator and by default need no children.
 */
using System.IO;

namespace Rtf
{
    abstract class HeaderElement : BaseElement
    {
        protected internal override void terminate(StreamWriter w)
        {

        }
        protected internal override bool mustHaveChildren
        {
            get { return false; ; }
        }
    }
}
