/*
 * Word breaks and caret positions on a line analysis (see Uniscribe). Breaks work on the line's
 * text without its images: a word starts where a letter or digit run, a run of one punctuation
 * mark, or any other character follows a different class; blanks belong to the word before them.
 * A line cache entry of IntPtr.Zero has no analysis and gives -1.
 */
using System;
using System.Runtime.InteropServices;

namespace Telvinia.Drawing.Text
{
    public static class USPWrappers
    {
        /// <summary>
        /// The start of the next word after col (its blanks skipped), or the line length.
        /// </summary>
        public static int UniscribeGetNextBreak(this IntPtr lineSSA, int col)
        {
            LineLayout l = lineSSA.Layout();
            if (l == null)
                return -1;
            string s = l.Text;
            int i = Math.Max(col, 0);
            if (i >= s.Length)
                return s.Length;
            int cls = charClass(s[i]);
            while (i < s.Length && cls != 0 && charClass(s[i]) == cls)
                i++;
            while (i < s.Length && charClass(s[i]) == 0)
                i++;
            return i;
        }

        /// <summary>
        /// The start of the word before col (blanks before col skipped), or 0.
        /// </summary>
        public static int UniscribeGetPrevBreak(this IntPtr lineSSA, int col)
        {
            LineLayout l = lineSSA.Layout();
            if (l == null)
                return -1;
            string s = l.Text;
            int i = Math.Min(Math.Max(col, 0), s.Length);
            while (i > 0 && charClass(s[i - 1]) == 0)
                i--;
            if (i == 0)
                return 0;
            int cls = charClass(s[i - 1]);
            while (i > 0 && charClass(s[i - 1]) == cls)
                i--;
            return i;
        }

        internal static LineLayout Layout(this IntPtr lineSSA)
        {
            return lineSSA == IntPtr.Zero ? null : (LineLayout)GCHandle.FromIntPtr(lineSSA).Target;
        }

        /// <summary>
        /// 0 blank, 1 letter or digit (with marks), otherwise the character itself, so that every
        /// punctuation mark stands on its own.
        /// </summary>
        private static int charClass(char c)
        {
            if (char.IsWhiteSpace(c))
                return 0;
            if (char.IsLetterOrDigit(c) || c == '_' || char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.NonSpacingMark || char.IsSurrogate(c))
                return 1;
            return 2 + c;
        }
    }
}
