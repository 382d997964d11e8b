/*
 * Stores one named character set as an ordered character list, plus a dictionary for fast
 * membership tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Resources {
	public class CodePage {
		public String Key { get; }
		public String Long { get; }
		public List<Char> chars { get; }
		public Dictionary<Char, Boolean> searchme;

		public CodePage(String key, String lng, String data) {
			chars = data.ToList();
			Key = key;
			Long = lng;
			searchme = new Dictionary<Char, Boolean>(data.Length);
			// Repeated characters stay in chars but enter searchme only once, since Dictionary.Add
			// throws on a duplicate key.
			foreach (Char c in data) if (!searchme.ContainsKey(c)) searchme.Add(c, true);
		}
		private Boolean Contains(Char c) { return searchme.ContainsKey(c); }
		private Boolean ContainsAny(String s) { foreach (Char c in s) if (searchme.ContainsKey(c)) return true; return false; }
		private Boolean ContainsAll(String s) { foreach (Char c in s) if (!searchme.ContainsKey(c)) return false; return true; }
	}
}
