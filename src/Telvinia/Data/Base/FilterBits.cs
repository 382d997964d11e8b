/*
 * Defines a flags enum of filter checks. Each member is a single bit from 0x1 to 0x20000, so
 * checks combine by OR. For example, Digits | TextLength gives 0x11, and HasFlag(TextLength) on
 * that value is true. None is 0.
 */
using System;
namespace Telvinia.Data.Base
{
    [Flags]
    public enum FilterBits
    {
        None                = 0x00000,
        Digits              = 0x00001,
        Punctuation         = 0x00002,
        SimTranslation      = 0x00004,
        EqualTranslation    = 0x00008,
        TextLength          = 0x00010,
        PixelLength         = 0x00020,
        NoTerminology       = 0x00040,
        UsedTerminology     = 0x00080,
        UnusedTerminology   = 0x00100,
        NoTMMatch           = 0x00200,
        TMMatch             = 0x00400,
        Uppercase           = 0x00800,
        Spelling            = 0x01000,
        AmbiguousCompression= 0x02000,
        ChangesToRevision   = 0x04000,
        FormatMatch         = 0x08000,
        TagMatch            = 0x10000,
        EmptyterminologyHits= 0x20000,
    }
}
