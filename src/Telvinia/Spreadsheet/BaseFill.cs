/*
 * Plain holder for fill colours, both as Color values and as numeric colour indices; SheetXLS
 * reads either pair.
 */
using System.Drawing;

namespace Telvinia.Spreadsheet
{
    public class BaseFill
    {
        public virtual Color ForegroundColor { get; set; }
        public virtual Color BackgroundColor { get; set; }

        public virtual uint ForegroundColorIndex { get; set; }
        public virtual uint BackgroundColorIndex { get; set; }
    }
}
