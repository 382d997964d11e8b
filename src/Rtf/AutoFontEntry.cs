/*
 * Font table entry built from the system default UI font.
 */
using System.Drawing;

namespace Rtf
{
    internal class AutoFontEntry : FontTableEntry
    {
        internal AutoFontEntry() : base(SystemFonts.DefaultFont) { }
    }
}
