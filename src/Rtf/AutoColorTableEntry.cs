/*
 * Writes only the ; separator, an empty automatic color slot; the black color passed to the base
 * is never written.
 */
using System.IO;

namespace Rtf
{
    internal class AutoColorTableEntry : ColorTableEntry
    {
        internal AutoColorTableEntry() : base(System.Drawing.Color.Black) { }
        protected internal override void emit(StreamWriter w)
        {
            base.terminate(w);
        }
    }
}
