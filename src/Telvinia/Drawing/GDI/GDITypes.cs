using System;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// Defines the types of possible modified options passed to ExtTextOut
    /// </summary>
    [Flags]
    public enum ETOTypes : int
    {
        ETO_OPAQUE = 0x0002,
        ETO_CLIPPED = 0x0004,
        ETO_GLYPH_INDEX = 0x0010,
        ETO_RTLREADING = 0x0080,
        ETO_NUMERICSLOCAL = 0x0400,
        ETO_NUMERICSLATIN = 0x0800,
        ETO_IGNORELANGUAGE = 0x1000,
        ETO_PDY = 0x2000
    };

    /// <summary>
    /// Describes the mapping mode for the drawing object
    /// </summary>
    public enum MapMode
    {
        INVALID = 0,
        MM_TEXT = 1,            // 1 unit = 1 device pixel. +x -> right, +y -> down
        MM_MIN = MM_TEXT,
        MM_LOMETRIC = 2,        // 1 unit = 0.1 mm.       +x -> right,   +y -> up
        MM_HIMETRIC = 3,        // 1 unit = 0.01 mm.      +x -> right,   +y -> up
        MM_LOENGLISH = 4,       // 1 unit = 0.01 inch.    +x -> right,   +y -> up
        MM_HIENGLISH = 5,       // 1 unit = 0.001 inch.   +x -> right,   +y -> up
        MM_TWIPS = 6,           // 1 unit = 1/1440 inch.  +x -> right,   +y -> up
        MM_MAX_FIXEDSCALE = MM_TWIPS,
        MM_ISOTROPIC = 7,       // 1 unit = arbitrary     +x -> ?,       +y -> ?
        MM_ANISOTROPIC = 8,     // 1 unit = arbitrary     +x -> ?,       +y -> ?
        MM_MAX = MM_ANISOTROPIC
   };

    /// <summary>
    /// Defines the text alignment.
    /// </summary>
    [Flags]
    public enum TextAlign : uint
    {
        TA_NOUPDATECP = 0,
        TA_UPDATECP = 1,
        TA_LEFT = 0,
        TA_RIGHT = 2,
        TA_CENTER = 6,
        TA_TOP = 0,
        TA_BOTTOM = 8,
        TA_BASELINE = 24,
        TA_RTLREADING = 256
    }

    /// <summary>
    /// Sets the background mode.
    /// </summary>
    public enum BkModes : int
    {
        TRANSPARENT = 1,
        OPAQUE = 2,
        BKMODE_LAST = 2
    }

    /// <summary>
    /// ABC represents the widths, in logical units, of a font's A, B, and C spacings.
    /// </summary>
    public struct ABC
    {
        // Open type fonts that have AVAR table can have negative A and C widths
        public Int32 abcA;      // Of type INT

        public UInt32 abcB;     // Of type UINT

        // Open type fonts that have AVAR table can have negative A and C widths
        public Int32 abcC;      // Of type INT
    }
}
