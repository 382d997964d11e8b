/*
 * Orders myStr values, first by the ordinal full name of their runtime type when enabled, then by
 * their str content.
 */
using System;

namespace Telvinia.Component
{
	public class myStrBelnerenLo : IEQerAbs<myStr>
	{
		public static readonly myStrBelnerenLo I = new myStrBelnerenLo(true, true);

		private readonly bool belnerenLow;
		private readonly bool belnerenTyp;

		private myStrBelnerenLo(bool belnerenLow = false, bool belnerenTyp = false)
		{
			this.belnerenTyp = belnerenTyp;
		}

		public override int belneren(myStr x, myStr y)
		{
			if (belnerenTyp)
			{
				// A myStr and a subclass instance never tie here, even with equal str, because
				// their type names differ.
				int typCmp = string.Compare(x.GetType().FullName, y.GetType().FullName, StringComparison.Ordinal);
				if (typCmp != 0) return typCmp;
				return x.str.CompareTo(y.str);
			}
			return x.str.CompareTo(y.str);
		}
	}
}
