using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Runs the parts of one job on several threads: the items are split into at most cc chunks, and at most
	/// tc chunks run at once. The progress sink counts the items of the finished chunks and tells of a cancel.
	/// </summary>
	public class BGWMulti
	{
		private readonly int tc;
		private readonly int cc;
		private readonly object lck = new object();
		private PrgSinkIF ps;

		public BGWMulti(int tc, int cc)
		{
			this.tc = Math.Max(1, tc);
			this.cc = Math.Max(1, cc);
		}

		public bool CancellationPending => ps != null && ps.CancellationPending;

		/// <summary>the items in order, in at most cc chunks of about the same size</summary>
		public List<List<T>> ItemSplit<T>(List<T> items)
		{
			var res = new List<List<T>>();
			int size = (items.Count + cc - 1) / cc;
			for (int i = 0; i < items.Count; i += size)
				res.Add(items.GetRange(i, Math.Min(size, items.Count - i)));
			return res;
		}

		/// <param name="n">number of all items of the actions</param>
		public void Run(PrgSinkIF ps, int n, List<Action> acts)
		{
			this.ps = ps;
			ps?.Reset(n);
			int step = acts.Count == 0 ? 0 : (n + acts.Count - 1) / acts.Count;
			Parallel.ForEach(acts, new ParallelOptions { MaxDegreeOfParallelism = tc }, a =>
			{
				a();
				if (ps != null)
					lock (lck)
						ps.Index = Math.Min(n, ps.Index + step);
			});
		}
	}
}
