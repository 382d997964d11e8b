/*
 * Mirrors the native TEXTMETRICW layout so a Win32 text-metrics call can fill it; sequential
 * marshalling means the field order and types must match the native struct exactly.
 */
using System.Runtime.InteropServices;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// Win32 TEXTMETRICW: the metrics of the font selected into a DC (GetTextMetricsW).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct TextMetric
    {
        public int tmHeight;
        public int tmAscent;
        public int tmDescent;
        public int tmInternalLeading;
        public int tmExternalLeading;
        public int tmAveCharWidth;
        public int tmMaxCharWidth;
        public int tmWeight;
        public int tmOverhang;
        public int tmDigitizedAspectX;
        public int tmDigitizedAspectY;
        /// <summary>
        /// CharSet.Unicode makes these char fields marshal as 16-bit WCHARs; an ANSI charset would
        /// shrink them to one byte and shift every later field.
        /// </summary>
        public char tmFirstChar;
        public char tmLastChar;
        public char tmDefaultChar;
        public char tmBreakChar;
        public byte tmItalic;
        public byte tmUnderlined;
        public byte tmStruckOut;
        public byte tmPitchAndFamily;
        public byte tmCharSet;
    }
}
