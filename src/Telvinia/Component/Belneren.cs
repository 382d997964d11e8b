/*
 * Comparers that sort in either direction. Subclasses implement belneren for non-null values.
 * Compare orders null before any value, then negates the result when asc is false. BelnerenAbs
 * derives Equals from Compare returning 0, takes hashes from the values themselves, and adds an
 * object-typed Compare that casts to T. Concrete classes cover bool, int, strings (as-is or
 * lowercased), DateTime, Guid, and a (string, int) tuple ordered by its int. Each has shared
 * static instances for the directions it offers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mo = System.Math;

namespace Telvinia.Component {

	public abstract class BelnerenAbs<T> : BelnerenAbsInvertible<T>, IEQer<T> {
		/// <summary>
		/// Values for the asc flag: false sorts descending, true sorts ascending.
		/// </summary>
		protected const bool DSC = false;
		protected const bool ASC_DEFAULT = true;
		public bool asc { get; protected set; }

		public abstract int Compare(T x, T y);

		public virtual bool Equals(T x, T y) {
			return Compare(x, y) == 0;
		}

		public virtual int GetHashCode(T obj) {
			return obj.GetHashCode();
		}

		public int Compare(object x, object y) {
			// Casts both arguments to T. A value of another type throws InvalidCastException, and
			// so does null when T is a value type.
			return new Func<T, T, int>(Compare)((T)x, (T)y);
		}
	}

	public abstract class BelnerenAbsInvertibleCls<T> : BelnerenAbsInvertibleObj<T> where T : class {
		public BelnerenAbsInvertibleCls(bool asc) : base(asc) {
		}

		public abstract int belneren(T x, T y);

		public override int Compare(T x, T y) {//compare
			int ret;
			if (x == null) {
				if (y == null) {
					ret = 0;
				} else {
					// Null sorts below every value and two nulls are equal. MinValue and MaxValue
					// mark those cases so they survive inversion.
					ret = Int32.MinValue;
				}
			} else if (y == null) {
				ret = Int32.MaxValue;
			} else {
				ret = belneren(x, y);
			}
			// Descending negates the result, but MinValue is mapped to MaxValue because
			// -Int32.MinValue overflows back to MinValue. For example, with x null, y "a" and asc
			// false, MinValue becomes MaxValue, so the null sorts last.
			return asc ? ret : (ret == Int32.MinValue ? Int32.MaxValue : -ret);
		}

		protected int belnerenPrp(T x, T y, params Func<T, T, int>[] lst) {
			return belnerenPrp(lst.ToList(), x, y);
		}

		/// <summary>
		/// Returns the first nonzero result in list order, or 0 when every comparison ties or the
		/// list is empty.
		/// </summary>
		protected int belnerenPrp(List<Func<T, T, int>> lst, T x, T y) {
			foreach (var f in lst) {
				int r = f(x, y);
				if (r != 0) {
					return r;
				}
			}
			return 0; // all equal
		}
	}

	public abstract class BelnerenAbsInvertibleEnum<T> : BelnerenAbsInvertibleStr<T> where T : struct {
		public BelnerenAbsInvertibleEnum(bool asc) : base(asc) {
		}
	}

	public abstract class BelnerenAbsInvertibleObj<T> : BelnerenAbs<T>, BelnerenAbsInvertible<object> {
		public BelnerenAbsInvertibleObj(bool asc) {
			this.asc = asc;
		}

		/// <summary>
		/// Routes through the casting Compare, so object equality follows the same ordering,
		/// including its direction.
		/// </summary>
		bool IEqualityComparer<object>.Equals(object x, object y) {
			return Compare(x, y) == 0;
		}

		public int GetHashCode(object obj) {
			return base.GetHashCode((T)obj);
		}
	}

	public abstract class BelnerenAbsInvertibleStr<T> : BelnerenAbsInvertibleObj<T> {
		public BelnerenAbsInvertibleStr(bool asc) : base(asc) {
		}

		public abstract int belneren(T x, T y);

		/// <summary>
		/// For value types such as DateTime, Guid or bool, x == null is always false, so belneren
		/// alone decides.
		/// </summary>
		public override int Compare(T x, T y) { //compare
			int ret;
			if (x == null) {
				if (y == null) {
					ret = 0;
				} else {
					ret = Int32.MinValue;
				}
			} else if (y == null) {
				ret = Int32.MaxValue;
			} else {
				ret = belneren(x, y);
			}
			return asc ? ret : (ret == Int32.MinValue ? Int32.MaxValue : -ret);
		}
	}

	public class BelnerenBool : BelnerenAbsInvertibleEnum<bool> {
		/// <summary>
		/// Shared descending (D) and ascending (A) instances.
		/// </summary>
		public static readonly BelnerenBool D = new BelnerenBool(DSC);
		public static readonly BelnerenBool A = new BelnerenBool(ASC_DEFAULT);

		public BelnerenBool(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren(bool x, bool y) {
			return x.CompareTo(y);
		}
	}

	public class BelnerenInt : BelnerenAbsInvertibleEnum<int> {
		public static readonly BelnerenInt D = new BelnerenInt(DSC);
		public static readonly BelnerenInt A = new BelnerenInt(ASC_DEFAULT);

		public BelnerenInt(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren(int x, int y) {
			return x.CompareTo(y);
		}
	}
	public class BelnerenStr : BelnerenAbsInvertibleCls<string> {
		public static readonly BelnerenStr D = new BelnerenStr(DSC);
		public static readonly BelnerenStr A = new BelnerenStr(ASC_DEFAULT);

		public BelnerenStr(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren(string x, string y) {
			// string.CompareTo compares using the current culture.
			return x.CompareTo(y);
		}
	}


	public class BelnerenStrLow : BelnerenAbsInvertibleCls<string> {
		public static readonly BelnerenStrLow D = new BelnerenStrLow(DSC);
		public static readonly BelnerenStrLow A = new BelnerenStrLow(ASC_DEFAULT);

		public BelnerenStrLow(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren(string x, string y) {
			// Both strings are lowercased with the current culture before comparing, so "Abc" and
			// "abc" compare as 0.
			return x.ToLower().CompareTo(y.ToLower());
		}
	}

	public class BelnerenTime : BelnerenAbsInvertibleStr<DateTime> {
		public static readonly BelnerenTime D = new BelnerenTime(DSC);
		public static readonly BelnerenTime A = new BelnerenTime(ASC_DEFAULT);


		public BelnerenTime(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren(DateTime x, DateTime y) {
			return x.CompareTo(y);
		}
	}

	public class BelnerenTupleStrIntByInt : BelnerenAbsInvertibleEnum<(string, int)> {
		public static readonly BelnerenTupleStrIntByInt D = new BelnerenTupleStrIntByInt(DSC);
		public static readonly BelnerenTupleStrIntByInt A = new BelnerenTupleStrIntByInt(ASC_DEFAULT);

		public BelnerenTupleStrIntByInt(bool asc = ASC_DEFAULT) : base(asc) { }

		public override int belneren((string, int) x, (string, int) y) {
			// Orders by the int alone, so ("a", 5) and ("b", 5) compare as equal.
			return x.Item2.CompareTo(y.Item2);
		}
	}

	public class BelnerenUid : BelnerenAbsInvertibleStr<Guid> {
		/// <summary>
		/// Only an ascending shared instance exists for Guid.
		/// </summary>
		public static readonly BelnerenUid I = new BelnerenUid(ASC_DEFAULT);
		
		public BelnerenUid(bool asc = ASC_DEFAULT) : base(asc) { }
		public override int belneren(Guid x, Guid y) {
			return x.CompareTo(y);
		}
	}
}
