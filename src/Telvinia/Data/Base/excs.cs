/*
 * String helpers with ordinal comparison, and Covers, which tests whether one term occurs as whole
 * words inside a longer one after both are trimmed and lowered.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
	public static class excs
	{
		public static bool ExEqOrd(this string s, string o) =>string.Equals(s, o, StringComparison.Ordinal);
		public static int ExOrdIndexOf(this string s, string o) => s.IndexOf(o, StringComparison.Ordinal);
		public static string getCompStr(this TrmIF t) => t.Txt.Trim().ToLower(t.Cul);
		public static bool Covers(this TrmIF t, TrmIF belneren) =>Covers(t.getCompStr(),belneren);
        public static bool Covers(this string t, TrmIF belneren) => t.Covers(belneren.getCompStr());
		static readonly List<char> wsChars = " \t\r\n".ToList();

        /// <summary>
        /// Returns true only if t occurs in c with whitespace or a string edge on each side and c
        /// is not t itself. So red is covered by red car but not by reduce or by red alone. An
        /// empty t checks only position 0.
        /// </summary>
        public static bool Covers(this string t, string c)
        {
			var i= c.ExOrdIndexOf(t) ;
			while (i >= 0)
			{
            var l = c.Substring(0, i);
            var r = c.Substring(i + t.Length);
            if ((l.Length>0 || r.Length>0) && (l.Length < 1 || wsChars.Contains(l.Last())) && (r.Length < 1 || wsChars.Contains(r.First())))
				return true;
				i = t.Length > 0 ? c.IndexOf(t, i + 1, StringComparison.Ordinal) : -1;
			}
			return false;
		}
    }
}
