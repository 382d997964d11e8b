/*
 * Character formatting written inline before text. Every tagged property defaults to off or null
 * in the base constructor, so only what a caller sets is written: a true bool writes its bare
 * control word, a set int writes the word plus the number, and the enums go through EnumTag. For
 * example, isBold = true and fontSize = 24 write \b and \fs24, which in RTF half-points is 12 pt.
 * Nothing follows the formatting, because terminate writes nothing.
 */
using System.ComponentModel;
using System.IO;

namespace Rtf
{
    class InlCharFormat : InlineFormat
    {
        protected internal override void terminate(StreamWriter w)
        {
            // no need for inlcharformat because it comes with text
        }

        public enum Underlines
        {
            [TextTag("ul")] ul = 0,
            [TextTag("ul0")] ul0 = 1
        }
        public enum RunDir
        {
            /// <summary>
            /// No TextTag, so the member names are written as \rtlrun and \ltrrun.
            /// </summary>
            rtlrun = 0,
            ltrrun =1,
        }

        internal InlCharFormat()
        {
        }

        [DefaultValue(false)]
        [DefaultTag("plain")]
        internal bool usePlain { get; set; }
        [DefaultValue(false)]
        [DefaultTag("b")]
        internal bool isBold { get; set; }
        [DefaultValue(false)]
        [DefaultTag("i")]
        internal bool isItalic { get; set; }
        [DefaultValue(false)]
        [DefaultTag("caps")]
        internal bool isCaps { get; set; }
        [DefaultValue(false)]
        [DefaultTag("strike")]
        internal bool strike { get; set; }
        [DefaultValue(null)]
        [EnumTag]
        internal Underlines? isUnderlined { get; set; }
        [DefaultValue(null)]
        [DefaultTag("highlight")]
        internal int? HightLightColH { get; set; }
        /// <summary>
        /// \cf and \f take table indices, so the value must match the entry's position in the
        /// matching manager's list.
        /// </summary>
        [DefaultValue(null)]
        [DefaultTag("cf")]
        internal int? foreColH { get; set; }
        [DefaultValue(null)]
        [DefaultTag("f")]
        internal int? fontH { get; set; }
        [DefaultValue(null)]
        [DefaultTag("fs")]
        internal int? fontSize { get; set; }
       /// <summary>
        /// langfe von inlcharformat ist ueberfluessiges Schmarotzer zeugs. Im inherited find soll:Header::fileLangfe herau kommen --- INWIFERN AUCH IMMER
       /// </summary>
        [DefaultValue(null)]
        [DefaultTag("langfe")]
        internal int? langfe { get; set; }
        [DefaultValue(null)]
        [DefaultTag("lang")]
        internal int? lang { get; set; }
        [DefaultValue(null)]
        [DefaultTag("langnp")]
        internal int? langnp { get; set; }
        [DefaultValue(null)]
        [DefaultTag("langfenp")]
        internal int? langfenp { get; set; }

        [DefaultValue(null)]
        [EnumTag]
        internal RunDir? rundir { get; set; }   // rtlrun|ltrrun
        /// <summary>
        /// charStyle, cGrid and cchs have no tag attribute and are never written.
        /// </summary>
        internal int? charStyle { get; set; }
        internal int? cGrid { get; set; }  // unskwn purpose mb for asian chars
        internal int? cchs { get; set; } // alternative charset
        
    }
}
