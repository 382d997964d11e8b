using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	/// <summary>counts how many terms of the selected terminology (source language) occur in the texts of the data source</summary>
	public class AsyncTrmCnt : BWEventHandlerEmpty
	{
		readonly SessionIF s;

		public AsyncTrmCnt(SessionIF s)
		{ this.s = s; }

		public override void Run2(WorkArgs e)
		{
			e.Result = new TermCounter(true).Count(e.ps, s.DS, s.Terminologies.Selected.TC, new List<Cul> { s.DS.EffCuls.Src });
		}

		public override void Success(ComplArgs e)
		{
			var r = (TermCountResult)e.Result;
			MsgInfo("info.TermCount", r.FoundTerms, r.TotalCounts);
		}

		public override void Error(ComplArgs e)
		{ MsgErrorGen(e.Error); }
	}
}
