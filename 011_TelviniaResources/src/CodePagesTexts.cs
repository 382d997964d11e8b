using System.Collections.Generic;

namespace Telvinia.Resources
{
	internal partial class CodePagesTexts
	{
		private static string chars31;
		private static readonly Dictionary<string, string> WinCPNames;
		private static readonly Dictionary<string, string> shortToLong;
		internal static Dictionary<(string cpage, string lang), string> pages2;
		internal static Dictionary<string, string> pages;

		private static string setChars31() {
			string s = "";
			for(int i = 1; i < 32; i++) s += ((char) i).ToString();
			return chars31 = s;
		}
	}
}
