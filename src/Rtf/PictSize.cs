/*
 * Holds a picture's size as four tagged values: the pixel width and height as given, and a goal
 * width and height converted from pixels to inches to twips through PaperConsts; it has no
 * children and writes nothing to close.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;

using Telvinia.TE.Forms;


namespace Rtf
{
    class PictSize : BaseElement
    {
        protected internal override void terminate(StreamWriter w)
        {
        }

        protected internal override bool mustHaveChildren => false;

        [DefaultValue(null)]
        [DefaultTag("picw")]
        protected internal int? width { get; set; }

        [DefaultValue(null)]
        [DefaultTag("pich")]
        protected internal int? height { get; set; }

        [DefaultValue(null)]
        [DefaultTag("picwgoal")]
        protected internal int? goalWidth { get; set; }

        [DefaultValue(null)]
        [DefaultTag("pichgoal")]
        protected internal int? goalHeight { get; set; }

        internal PictSize(Size s)
        {
            width = s.Width;
            height = s.Height;
            goalHeight = PaperConsts.INCH_TO_TWIPS(PaperConsts.MONITOR_Pixel_TO_INCH(s.Height));
            goalWidth = PaperConsts.INCH_TO_TWIPS(PaperConsts.MONITOR_Pixel_TO_INCH(s.Width));
        }

        internal int getWidth()
        {
            // Gives 0 when width has been set to null.
            return width ?? 0;
        }

    }
}
