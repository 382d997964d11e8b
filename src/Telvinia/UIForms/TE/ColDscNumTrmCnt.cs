/*
 * Numeric grid column that shows how often each term was counted, read from a Guid-to-count map
 * supplied as a delegate and shared with both BelnerenTrmCount instances.
 */
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;

namespace Telvinia.UIForms.TE
{
	public class ColDscNumTrmCnt : ColDscNum<TrmIF>
	{
		readonly Func<SortedDictionary<Guid, int>> gFreqs;
		public ColDscNumTrmCnt(Func<SortedDictionary<Guid, int>> gFreqs)
			: base(new List<Telvinia.Component.BelnerenAbsInvertible<TrmIF>>() { new BelnerenTrmCount(gFreqs, true), new BelnerenTrmCount(gFreqs, false) }, "#")
		{ this.gFreqs = gFreqs; }

		public override object getDspVal(TrmIF t)
		{
			var f = gFreqs();
			// The map is fetched on every call, so a fresh count is seen without rebuilding the
			// column; a term whose UID is not in the map shows -1.
			return f.ContainsKey(t.UID) ? f[t.UID] : -1;
		}
	}
}
