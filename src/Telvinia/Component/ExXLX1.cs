/*
 * Converts between spreadsheet column letters and 1-based column numbers, handling at most two
 * letters.
 */
using System;

namespace Telvinia.Component
{
    public static class ExXLX1
    {

        private const int cOffsetInt2ColStr = 65; /// letterA scheint 65 zu sein.


        /// <summary>
        /// Reads only the first two characters, case-insensitive. "A" gives 1, and "AB" gives
        /// (0+1)*26+1+1 = 28. An empty string throws IndexOutOfRangeException.
        /// </summary>
        public static int toColNo(this string s)
        {
            string s2 = s.ToUpperInvariant();
            int a = ((int)s2[0] - cOffsetInt2ColStr);
            if (s2.Length < 2) return a + 1;
            else return (a + 1) * 26 + 1 + (int)s2[1] - cOffsetInt2ColStr;
        }

        /// <summary>
        /// Valid for 1 to 702 (A to ZZ). For 28, hi is (27/26)+64 = 'A' and lo is 27%26+65 = 'B',
        /// giving "AB".
        /// </summary>
        public static string toColStr(this int s)
        {
            if (s > 26) {
                string hi = new string((char)((s - 1) / 26 + cOffsetInt2ColStr - 1),1);
                string lo = new string((char)((s - 1) % 26 + cOffsetInt2ColStr), 1);
                return hi + lo;
            }
            else {
                return new string((char)(s + cOffsetInt2ColStr - 1), 1);
            }
        }

        /// <summary>
        /// Row 3, column 28 gives "AB3".
        /// </summary>
        public static string toXlxAddrStr(int row, int col) {
            return toColStr(col) + row.ToString();
        }

    }
}
