/*
 * Counts how often each of four markers from a StringOpsFmtTagsBUIF occurs in a string, and orders
 * such counts.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base {
	/// <summary>
	/// zkoumá, kolikrát se v daném vstupním textu objevuje fragment s formátovacím značkami (struktura D-in => FMT-in => FMT-out => D-out)
	/// </summary>
	public class StringOpsFmtCount {
		/// <summary>
		/// Only the b2, u2, i2 and f2 markers of fmt are counted.
		/// </summary>
		public StringOpsFmtCount(string s, StringOpsFmtTagsBUIF fmt) {
			B = Telvinia.Component.StringOps2.GetStringCount(s, fmt.b2);
			U = Telvinia.Component.StringOps2.GetStringCount(s, fmt.u2);
			I = Telvinia.Component.StringOps2.GetStringCount(s, fmt.i2);
			F = Telvinia.Component.StringOps2.GetStringCount(s, fmt.f2);
		}
		public int B { get; private set; }
		public int U { get; private set; }
		public int I { get; private set; }
		public int F { get; private set; }

		/// <summary>
		/// The labels follow the order B, I, U, F, not the order in which the properties are
		/// declared.
		/// </summary>
		public override string ToString() => "Bold: {0}, Italic: {1}, Underline: {2}, Flash: {3}".exFmt(B, I, U, F);
	}

	public class BelnerenFormatCounts : BelnerenAbsInvertibleCls<StringOpsFmtCount> {
		public static readonly BelnerenFormatCounts I = new BelnerenFormatCounts();
		private BelnerenFormatCounts() : base(true) { }
		int belnerenB(StringOpsFmtCount x, StringOpsFmtCount y) { return x.B - y.B; }
		int belnerenU(StringOpsFmtCount x, StringOpsFmtCount y) { return x.U - y.U; }
		int belnerenI(StringOpsFmtCount x, StringOpsFmtCount y) { return x.I - y.I; }
		int belnerenF(StringOpsFmtCount x, StringOpsFmtCount y) { return x.F - y.F; }
		public override int belneren(StringOpsFmtCount x, StringOpsFmtCount y) {
			// The comparisons are passed in the order B, U, I, F; each returns the plain
			// difference of the counts, e.g. 3 bold against 1 bold gives 2.
			return belnerenPrp(x, y, belnerenB, belnerenU, belnerenI, belnerenF);
		}
	}
}
