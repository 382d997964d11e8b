using System;
using System.Text;

namespace Telvinia.AutoTranslation {
	/// <summary>
	/// masks of JSON string content: turns the escapes (\" \\ \/ \b \f \n \r \t \uXXXX) back into their characters
	/// </summary>
	public class MaskerJSON {
		public string unmask(string s) {
			if (s.IndexOf('\\') < 0) return s;
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) {
					sb.Append(c);
					continue;
				}
				c = s[++i];
				switch (c) {
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u' when i + 4 < s.Length:
						sb.Append((char)Convert.ToInt32(s.Substring(i + 1, 4), 16));
						i += 4;
						break;
					default: sb.Append(c); break;
				}
			}
			return sb.ToString();
		}
	}
}
