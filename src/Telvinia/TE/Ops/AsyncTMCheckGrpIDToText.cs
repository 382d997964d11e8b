/*
 * Runs a translation memory check for one source culture on a worker; ok becomes true only when
 * every inner collection passes exAllEqual with BelnerenUid.I, and an empty result also gives
 * true.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using System.Linq;

namespace Telvinia.TE.Ops
{
	public class AsyncTMCheckGrpIDToText: BWEventHandlerEmpty
	{
		SessionIF1 s;
		string db;
		Cul src;

		public AsyncTMCheckGrpIDToText(SessionIF1 s,Cul src,string db)
		{
			this.s=s;
			this.src=src;
			this.db=db;
		}

		public bool ok {get; private set;}

		public override void Run2(WorkArgs e)
		{
			var i=AdaDBTM.I.DEBUGSelCTToSrcTxtToGid(e.ps,s,src,db);
			ok=!i.Any(p1 => p1.Value.Any(p2 => !p2.Value.exAllEqual(BelnerenUid.I)));
		}
	}
}
