using System.Data;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.Ops
{
	/// <summary>exports the texts of the data source (all rows, or the rows the filter shows) to an XLSX to translate (CvXlxToTM)</summary>
	public class AsyncExpXls: BWEventHandlerEmpty
	{
		readonly SessionIF s;
		readonly string fn;
		readonly bool onlyfiltered;

		public AsyncExpXls(SessionIF s,string fn,bool onlyfiltered)
		{ this.s=s; this.fn=fn; this.onlyfiltered=onlyfiltered; }

		public override void Run2(WorkArgs e)
		{
			var all=s.DS.GetTranslations(e.ps);
			var rows=onlyfiltered ? s.CacheTrn.RowsFiltered : all.Rows.Cast<DataRow>().ToList();
			var tm=ExTMRawCache2.exDSRowsToExQTMwLen(s.DS.Filename,rows,s.DS.EffCuls,e.ps,ExDataRow.hasLenRef(all),s.DS.IniObject.Display.Highlighting);
			SpreadSheetBase doc=new CvXlxToTM(s).vers(tm,e.ps,fn);
			try
			{ doc.Save(); }
			finally
			{ doc.Close(); }
		}

		public override void Error(ComplArgs e)
		{
			LogError("Export XLS failed.",e.Error);
			MsgError("error.XLSExportError",fn);
		}
	}
}
