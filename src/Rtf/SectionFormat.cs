/*
 * Section format: \sectd, on by default, is written with the other tags, while sect is marked
 * TermTag and so skipped by emitTags.
 */
using System.ComponentModel;

namespace Rtf
{
    class SectionFormat : InlineFormat
    {
        enum sectionBreak { sbknone = 0, sbkcol =1, sbkpage=2, sbkeven=3, sbkodd=4 }

        [DefaultTag("sect")]
        [TermTag]
        [DefaultValue(true)]
        protected internal bool sect{ get; set; }

        [DefaultTag("sectd")]
        [DefaultValue(true)]
        protected internal bool sectd{ get; set;}
    }
}
