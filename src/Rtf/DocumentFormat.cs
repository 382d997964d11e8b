/*
 * Empty document format class; it holds no state and writes nothing.
 */
namespace Rtf
{
    class DocumentFormat
    {
        public DocumentFormat()
        {
        }

    }
}
