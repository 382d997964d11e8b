/*
 * Header tables are always wrapped in braces and are skipped entirely when they have no entries.
 */
namespace Rtf
{
    abstract class HeaderTable : HeaderElement
    {
        protected internal override bool mustHaveChildren
        {
            get { return true; ; }
        }

        protected internal override bool isEnbraced
        {
            get
            {
                return true;
            }
        }
    }
}
