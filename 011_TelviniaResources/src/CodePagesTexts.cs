using System.Collections.Generic;

namespace Telvinia.Resources
{
	internal partial class CodePagesTexts
	{
		private static string setChars31() {
			string s = "";
			for(int i = 1; i < 32; i++) s += ((char) i).ToString();
			return chars31 = s;
		}
	}
}
