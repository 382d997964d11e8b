/*
 * Extension methods that pass string lookups and control localization to the shared
 * LanguageTexts.DefaultTexts instance. While no instance is set, lookups return the key itself (or
 * the substitute) and localization does nothing.
 */
using System.Globalization;
using System.Windows.Forms;

namespace Telvinia.Resources
{
	public static class ExLngTxts
	{
		private static LanguageTexts DEF => LanguageTexts.DefaultTexts;

		private static bool hasDEF => DEF != null;

		private static readonly CultureInfo EN = new CultureInfo("en-GB");

		private static readonly CultureInfo DE = new CultureInfo("de-DE");

		public static string ExlngDefTxtEN(this string s)
		{
			return s.ExlngDefTxt(EN);
		}

		public static string ExlngDefTxtDE(this string s)
		{
			return s.ExlngDefTxt(DE);
		}

		public static string ExlngDefTxt(this string s, CultureInfo c)
		{
			if (!hasDEF)
			{
				return s;
			}
			return DEF.GetTextX(s, c);
		}

		public static string ExlngDefTxt(this string s)
		{
			if (!hasDEF)
			{
				return s;
			}
			return DEF.GetTextX(s);
		}

		public static string ExlngDefTxtOrSubs(this string s, string subs)
		{
			if (!hasDEF || !DEF.ConKey(s))
			{
				return subs;
			}
			return DEF.GetTextX(s);
		}

		public static void LocalizeControl(this Control control, string s)
		{
			DEF?.LocalizeControl2(control, s);
		}

		public static void LocalizeControl(this Control control)
		{
			// The control's name is also the prefix, so a form named MainForm reads its own text
			// from key MainForm.MainForm and a child btnOk from MainForm.btnOk.
			control.LocalizeControl(control.Name);
		}
	}
}
