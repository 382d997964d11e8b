/*
 * Run2 reads a translation memory from the spreadsheet and imports it into all translation rows
 * for its target cultures, using the overwrite flag. The import result is stored in e.Result, the
 * success callback runs afterwards, and the spreadsheet is closed in every case.
 */
using System;
using System.Data;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.Ops
{
	/// <summary>imports the translations of an XLSX (the layout AsyncExpXls writes, read by CvXlxToTM) into the data source</summary>
	public class AsyncImpTrn: BWEventHandlerEmpty
	{
		readonly SessionIF s;
		readonly string fn;
		readonly bool ow;
		readonly Action success;

		public AsyncImpTrn(SessionIF s,string fn,bool ow,Action success)
		{ this.s=s; this.fn=fn; this.ow=ow; this.success=success; }

		public override void Run2(WorkArgs e)
		{
			SpreadSheetBase doc=SpreadSheetFac.OpenOrCreate(fn,false,true);
			try
			{
				var tm=new CvXlxToTM(s).getTM(doc,e.ps);
				// A spreadsheet that yields no TM ends the work without importing or setting a
				// result.
				if (tm==null)
					return;
				var rows=s.DS.GetTranslations(e.ps).Rows.Cast<DataRow>().ToList();
				e.Result=s.DS.ImportTranslations(s.TM,e.ps,rows,tm,ow,tm.Culs.tgt.exToList(),true);
			}
			finally
			{ doc.Close(); }
		}

		public override void Success(ComplArgs e)
		{ success?.Invoke(); }

		public override void Error(ComplArgs e)
		{
			LogError("Import XLS failed.",e.Error);
			MsgError("error.LoadImportFileError",fn,e.Error.Message);
		}
	}
}
