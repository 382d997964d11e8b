using System;

namespace Telvinia.Resources {
	public class AsianProfile {
		public Int32 big5tests { get; private set; } = 0;
		public Int32 stringcount { get; private set; } = 0;
		public Boolean IsBIG5 { get => stringcount >= 5 && (double)big5tests / stringcount >= 0.1; }
		public Boolean IsGBK { get => !IsBIG5; }

		private readonly Int32[] profilearray = new Int32[256];
		public AsianProfile() { for (Int32 i = 0; i < profilearray.Length; i++) profilearray[i] = 0; }

		private void CheckAsianSubtype(String s) {
			if (s == null || s.Length < 2) return;
			String nonAscii = RemoveASCII(s);
			if (nonAscii.Length < 2) return; //defaults to GBK if the whole string is ASCII
			Int32 last = nonAscii.Length - 2;
			for (Int32 i = 0; i <= last; i++) {
				// GBK: you'll find many characters with their second byte in the range 0x30 to 0x39.
				// Big 5: Second byte ranges from 0x40 to 0xFE
				Int32 c = Convert.ToInt32(nonAscii[i + 1]);
				if (c >= '@' && c <= '~') {
					big5tests++;
					return;
				}
			}
		}

		private String RemoveASCII(String s) {
			Int32 i = 0;
			while (i < s.Length) {
				if (Convert.ToInt32(s[i]) <= 128) s = s.Remove(i, 1);
				else i += 2;
			}
			return s;
		}

		public void Add(String s) {
			foreach (Char c in s) {
				Int32 i = Convert.ToInt32(c);
				if (i <= 255) profilearray[i]++;
			}
			CheckAsianSubtype(s);
			if (s != null && s.Length > 0) stringcount++;
		}
	}
}
