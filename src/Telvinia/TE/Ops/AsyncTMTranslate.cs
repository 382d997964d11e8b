using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.Ops
{
	/// <summary>
	/// pre-translates a data source from a TM: the translations of the TM go into the rows (all rows, or the rows the
	/// user's filter shows) for the given target cultures; ow overwrites translations the rows already have
	/// </summary>
	public class AsyncTMTranslate: BWEventHandlerEmpty
	{
		readonly SessionIF s;
		readonly TMRawCacheIF tm;
		readonly DSIF ds;
		readonly List<Cul> culs;
		readonly bool ow;
		readonly bool userFilter;
		readonly bool showFinished;

		public AsyncTMTranslate(SessionIF s,TMRawCacheIF tm,DSIF ds,List<Cul> culs,bool ow,bool userFilter,bool showFinished)
		{
			this.s=s;
			this.tm=tm;
			this.ds=ds;
			this.culs=culs;
			this.ow=ow;
			this.userFilter=userFilter;
			this.showFinished=showFinished;
		}

		public override void Run2(WorkArgs e)
		{
			var rows=userFilter && s.CacheTrn!=null ? s.CacheTrn.RowsFiltered : ds.GetTranslations(e.ps).Rows.Cast<DataRow>().ToList();
			e.Result=ds.ImportTranslations(s.TM,e.ps,rows,tm,ow,culs,false);
		}

		public override void Success(ComplArgs e)
		{ if (showFinished) MsgInfo("info.TMTranslateFinished",e.Result); }

		public override void Error(ComplArgs e)
		{
			LogError("Translating from translation memory failed",e.Error);
			MsgErrorGen(e.Error);
		}
	}
}
