/*
 * Classifies characters and strings as digits, letters, whitespace or other, and compares
 * TxtSecType values through their integer forms.
 */
using System.Drawing.Design;
using System.Linq;
using System.Linq;
using System.Linq;
using System.Linq;
using System.Linq;

namespace Telvinia.Component
{
	using static ExString;
	using static ExChar;

	public static class ExTxtSecType
	{
		public static bool ExCovering(this TxtSecType cover, TxtSecType subj) => 
			((int)cover).ExCovering((int)subj);
		public static bool ExCovered(this TxtSecType subj, TxtSecType cover) => 
			((int)subj).ExCovered((int)cover);
		/* arrangements */

		public static TxtSecType exToTxtSecType(this char c)=>
			c.exIsDigit() ? TxtSecType.num : c.exIsLetter() ? TxtSecType.txt : c.isWS() ? TxtSecType.ws : TxtSecType.spc;

		/// <summary>
		/// A string gets a single category only when all its characters share it, and an empty
		/// string counts as txt. A mix with any digit, letter or whitespace is NONE; spc needs none
		/// of those.
		/// </summary>
		public static TxtSecType exToTxtSecType(this string s) =>
			s.All(p => p.isLet()) ? TxtSecType.txt :
			s.All(p => p.isDig()) ? TxtSecType.num :
			s.All(p => p.isWS()) ? TxtSecType.ws :
			s.Any(p => p.isDig()) || s.Any(p => p.isWS()) || s.Any(p => p.isLet()) ? TxtSecType.NONE : TxtSecType.spc;
	}
}
