/*
 * String wrapper that stores a pooled original and a pooled lower-case form, and exposes one of
 * them as str according to useLower. Ordering, equality and the == and != operators all go through
 * myStrBelnerenLo.I. That comparer checks the runtime type name before the text.
 */
using System;

namespace Telvinia.Component
{
	public class myStr : myStrIF, IEQbl<myStr>, IComparable, IComparable<myStr>, IEquatable<myStr>
	{
		public static readonly string ERRLIN = "<ERROR>";
		public static readonly string SUM = "Summe";

		private int hash;

		public virtual bool EnableRow => true;

		public bool useLower { get; private set; }

		protected myStr(string s, bool useLower)
		{
			// A null string is reported to ErrHnd.FAIL before anything is stored.
			if (s == null)
				ErrHnd.FAIL();
			// useLower must be set before set(), because set reads str to compute hash.
			this.useLower = useLower;
			set(s);
		}

		private void set(string s)
		{
			// Both forms go through StringPool, so equal texts share one string instance.
			raw = StringPool.I[s];
			low = StringPool.I[raw.ToLowerInvariant()];
			hash = str.GetHashCode();
		}

		public static string getERRPTH(int line)
		{
			return ExString.exFmt("<ERROR Path {0}>", line);
		}

		public static string getERRLIN(SheetRow line)
		{
			return ExString.exFmt("<ERROR Line {0}>", line.ToString());
		}

		private string raw { get; set; }

		private string low { get; set; }

		public string str => useLower ? low : raw;

		public int Length => str.Length;

		public string Substring(int s, int l) { return str.Substring(s, l); }

		public bool Contains(string s) { return str.Contains(s); }

		public string Trim(params char[] cs) { return str.Trim(cs); }

		public string ToLowerInvariant() { return str.ToLowerInvariant(); }

		public bool StartsWith(string s) { return str.StartsWith(s); }

		public override string ToString() { return str.ToString(); }

		public string[] Split(char s) { return str.Split(s); }

		/// <summary>
		/// Recomputed from str each time instead of using the cached hash field.
		/// </summary>
		public override int GetHashCode() { return str.GetHashCode(); }

		/// <summary>
		/// A non-myStr argument becomes null, and Compare(this, null) gives int.MaxValue, so such
		/// objects never compare equal.
		/// </summary>
		public int CompareTo(object obj) { return CompareTo(obj as myStr); }

		public int CompareTo(myStr other) { return myStrBelnerenLo.I.Compare(this, other); }

		public bool Equals(myStr other) { return myStrBelnerenLo.I.Equals(this, other); }

		/// <summary>
		/// Nulls are handled by Compare, so two null operands are equal.
		/// </summary>
		public static bool operator ==(myStr ms1, myStr ms2) { return myStrBelnerenLo.I.Equals(ms1, ms2); }

		public static bool operator !=(myStr ms1, myStr ms2) { return !myStrBelnerenLo.I.Equals(ms1, ms2); }

		/// <summary>
		/// Because the comparer checks type names first, instances of different subclasses are
		/// never equal, even when their text matches.
		/// </summary>
		public override bool Equals(object obj) { return CompareTo(obj) == 0; }
	}
}
