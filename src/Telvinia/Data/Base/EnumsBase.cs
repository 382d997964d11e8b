/*
 * Gathers shared enums and one delegate type for the data layer. They cover database kinds, edit
 * states, source existence results, document events, filter results, encodings, line and alignment
 * styles, number formats, column flags, parts of speech, similarity kinds and field types.
 */
using System;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    [Flags]
    public enum EnumTelviniaDBType { All, Translation, Terminology, TranslationMemory, };

    public enum EditState
    {
        NotEdited = 0, Edited = 1, Translated = 2, Question = 3, NeedsCorrection = 4, Approved = 5
    }

    public enum SourceExistState
    {
        Unknown,
        No,
        Identical,
        CRCMismatch,
    }

    public enum EnumDocEvent
    {
        Unknown, Insert, Remove, Replace,
    }

    /// <summary>
    /// Handlers built on this delegate can only receive types that implement DocIF.
    /// </summary>
    public delegate void HookEv<T>(T doc) where T : DocIF;

    public enum EnumFilterResultSL
    {
        NONE, Drop, Keep, Throw
    }

    /// <summary>
    /// UTF8 starts at 1, so default(EncodingType), which is 0, matches no named member.
    /// </summary>
    public enum EncodingType
    {
        UTF8=1,UTF16=2,
    }

    public enum EnumLineType { VOID, None, solid, dotted }

    /// <summary>
    /// VOID is int.MinValue, so the values after it continue from there. Top is int.MinValue + 1,
    /// not 0.
    /// </summary>
    public enum EnumTxtAlign { VOID=int.MinValue ,Top, Center, Bottom, Distributed, Justify }

    public enum NumFmtEnum { Dec, hex_s, hex_l }

    /// <summary>
    /// The underlying type is ulong, and each member is one bit, so several can be combined; for
    /// example, Win | TxtID is 0x05. The flag lineNo sits at 0x4000_0000, far above tiasub at
    /// 0x1000.
    /// </summary>
    [Flags]
    public enum EnumMiscCols : ulong { NONE=0U, Win= 0x01, Pth=0x02, TxtID=0x04,TxtTyp=0x08,FntNam=0x10,FntSiz=0x20, MaxPixWdt=0x40, MaxPixHgt=0x80, MaxCharWidth=0x100, MaxCharHeight=0x200, MaxCharTotal=0x400, tiacat = 0x800, tiasub = 0x1000, lineNo = 0x4000_0000, }

    [Flags]
    public enum PartOfSpeech
    {
        NONE        = 0,
        Unspecified = 0x01,
        Noun        = 0x02,
        Verb        = 0x04,
        Adjective   = 0x08,
        Adverb      = 0x10,

        Preposition = 0x20,
        ProperNoun  = 0x40,
        /// <summary>
        /// All is 0x7F, which is the sum of the seven single-bit members from Unspecified through
        /// ProperNoun.
        /// </summary>
        All         = 0x7F
    }

    public enum SimilarityType
    {
        Digits = 0,
        Characters = 1,
        Strings = 2
    }

    public enum FieldType { tag, Variable, textlist, Textlist, Textliste, KeyWord, Schluesselwort, placeholder, unknown, Unknown, INVALIDREF }

}
