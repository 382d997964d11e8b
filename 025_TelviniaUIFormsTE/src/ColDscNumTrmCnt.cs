using Telvinia.Data.Base;
using System;
using System.Collections.Generic;

namespace Telvinia.UIForms.TE
{
	public class ColDscNumTrmCnt : ColDscNum<TrmIF>
	{
		readonly SortedDictionary<Guid, int> freqs = new SortedDictionary<Guid, int>();
		public ColDscNumTrmCnt(Func<SortedDictionary<Guid, int>> gFreqs)
			: base(new List<Telvinia.Component.BelnerenAbsInvertible<TrmIF>>() { new BelnerenTrmCount(gFreqs, true), new BelnerenTrmCount(gFreqs, false) }, "#")
		{ }

		public override object getDspVal(TrmIF t)
		{
			return freqs.ContainsKey(t.UID) ? freqs[t.UID] : -1;
		}
	}
}
