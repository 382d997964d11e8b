/*
 * Managed replacement of the Uniscribe (usp10) calls the text drawing was built on. A context holds
 * the string format all document text is measured and drawn with; a line analysis (Uniscribe's
 * script string analysis, SSA) is one laid-out document line kept behind an IntPtr, as the text
 * area's line cache holds it. Every handle made here is released with FreeContext or Free.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using Telvinia.Data.RalroRix;

namespace Telvinia.Drawing.Text
{
    public static class Uniscribe
    {
        public static IntPtr CreateContext()
        {
            // Typographic measuring gives the exact advance of every prefix, trailing blanks
            // included, so that caret positions and drawn glyphs line up.
            StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone();
            format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
            return GCHandle.ToIntPtr(GCHandle.Alloc(format));
        }

        public static void FreeContext(IntPtr context)
        {
            GCHandle h = GCHandle.FromIntPtr(context);
            ((StringFormat)h.Target).Dispose();
            h.Free();
        }

        internal static StringFormat Format(IntPtr context)
        {
            return (StringFormat)GCHandle.FromIntPtr(context).Target;
        }

        /// <summary>
        /// Lays out one document line with the column positions measured.
        /// </summary>
        internal static IntPtr Analyse(IntPtr context, Graphics g, Font font, DocumentIF doc, int line)
        {
            return GCHandle.ToIntPtr(GCHandle.Alloc(DocumentDraw.Layout(context, g, font, doc, line, true)));
        }

        internal static void Free(IntPtr lineSSA)
        {
            if (lineSSA != IntPtr.Zero)
                GCHandle.FromIntPtr(lineSSA).Free();
        }
    }
}
