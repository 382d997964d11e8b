/*
 * Text metrics and plain text output in the manner of the GDI calls they are named after, done with
 * TextRenderer and the Graphics' resolution: font heights in logical units, the average character
 * width of a font, single- and multi-line text extents and clipped text with an opaque background.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Telvinia.Drawing.Text
{
    public static class GDI
    {
        private const TextFormatFlags PLAIN = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;

        /// <summary>
        /// The LOGFONT height of a font of pt points: negative, in pixels of g.
        /// </summary>
        public static int GetLogFontHeight(Graphics g, int pt)
        {
            return -(int)Math.Round(pt * g.DpiY / 72f);
        }

        /// <summary>
        /// The average width of a character, reckoned from the Latin letters as Windows does.
        /// </summary>
        public static int GetAverageCharWidth(Graphics g, Font font)
        {
            Size s = TextRenderer.MeasureText(g, "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ", font, Size.Empty, PLAIN);
            return (s.Width / 26 + 1) / 2;
        }

        public static Size GetTextSize(Graphics g, Font font, string text)
        {
            return TextRenderer.MeasureText(g, text, font, Size.Empty, PLAIN | TextFormatFlags.SingleLine);
        }

        /// <summary>
        /// Draws text at x, y on the back colour, clipped to clip.
        /// </summary>
        public static void DrawString(string text, Graphics g, Font font, Color fore, Color back, int x, int y, Rectangle clip)
        {
            Region old = g.Clip;
            g.SetClip(clip, CombineMode.Intersect);
            TextRenderer.DrawText(g, text, font, new Point(x, y), fore, back, PLAIN | TextFormatFlags.SingleLine);
            g.Clip = old;
        }

        public static Size GetMultilineTextSize(Graphics g, Font font, string text, int flags)
        {
            return GetMultilineTextSize(g, font, text, (TextFormatFlags)flags);
        }

        /// <summary>
        /// The extent of text over all its lines, laid out with flags.
        /// </summary>
        public static Size GetMultilineTextSize(Graphics g, Font font, string text, TextFormatFlags flags)
        {
            return TextRenderer.MeasureText(g, text, font, new Size(int.MaxValue, int.MaxValue), flags | TextFormatFlags.NoPrefix);
        }
    }
}
