/*
 * Regex helpers for myStr tokens and match groups.
 */
using System.Text.RegularExpressions;
using Telvinia.Resources;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Component
{
	public static class ExtRX
	{
		public static bool IsMatch<T>(this Regex rx, T token) where T : myStr
				{return rx.IsMatch(token.str);}

        /// <summary>
        /// Group 0, the whole match, comes first; a group that did not take part gives "".
        /// </summary>
        public static List<string> getGroupVals(this Match m)
        {
            return m.Groups.Cast<Group>().Select(p => p.Value).ToList();
        }
    }
}
