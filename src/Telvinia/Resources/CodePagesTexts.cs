using System.Collections.Generic;
using System.Text;

namespace Telvinia.Resources
{
	internal partial class CodePagesTexts
	{
		// Runs after the field initialisers of both files, so the tables are there to build pages2 from.
		static CodePagesTexts() {
			setChars31();
			createPages2();
		}

		private static string setChars31() {
			string s = "";
			for(int i = 1; i < 32; i++) s += ((char) i).ToString();
			return chars31 = s;
		}

		// The characters from space on that the code page holds: those that come back unchanged from encoding and decoding.
		private static string encChars(string name) {
			var enc = Encoding.GetEncoding(name, EncoderFallback.ReplacementFallback, DecoderFallback.ReplacementFallback);
			var sb = new StringBuilder();
			var one = new char[1];
			for(int c = 32; c < 0x10000; c++) {
				if(c >= 0xD800 && c <= 0xDFFF) continue;
				one[0] = (char) c;
				if(enc.GetString(enc.GetBytes(one)) == one[0].ToString()) sb.Append(one[0]);
			}
			return sb.ToString();
		}
	}
}
