/*
 * Runs a translation memory check for one source culture on a worker; ok becomes true only when
 * every inner collection passes exAllEqual with BelnerenStr.A, and an empty result also gives
 * true.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System.Linq;

namespace Telvinia.TE.Ops
{
	public class AsyncTMCheckTextToGrpID: BWEventHandlerEmpty
	{
		SessionIF1 s;
		string db;
		Cul src;

		public AsyncTMCheckTextToGrpID(SessionIF1 s,Cul src,string db)
		{
			this.s=s;
			this.src=src;
			this.db=db;
		}

		public bool ok {get; private set;}

		public override void Run2(WorkArgs e)
		{
			var i=AdaDBTM.I.DEBUGSelCTToGidToSrcTxt(e.ps,s,src,db);
			ok=!i.Any(p1 => p1.Value.Any(p2 => !p2.Value.exAllEqual(BelnerenStr.A)));
		}
	}
}
