/*
 * Paragraph format: \pard, on by default, resets paragraph properties at the paragraph start;
 * \intbl, off by default, is set by Cell for paragraphs inside a table cell.
 */
using System.ComponentModel;

namespace Rtf
{
    class InlTextParaFormat : InlineFormat
    {
        internal enum ParaHAlign
        {
            ql=0, // align left
            qr =1, // reight
            qc = 2, // center
            qd = 3  // distribute
        }
        internal InlTextParaFormat() {
        }

        [DefaultValue(true)]
        [DefaultTag("pard")]
        protected internal bool pard { get; set; }

        [DefaultValue(false)]
        [DefaultTag("intbl")]
        protected internal bool intbl { get; set; }
    }
}
