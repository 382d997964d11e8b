/*
 * Exports the open database's statistics to a spreadsheet on a background worker. ExportStats
 * overwrites the target with a template from the resources, opens it and fills fixed cells with
 * project properties, totals, component texts with word sums, and one row per file. Its boolean
 * result decides whether Success shows a confirmation.
 */
using System.IO;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Spreadsheet;

namespace Telvinia.TE.Ops
{
	public class AsyncExpStats: BWEventHandlerEmpty
	{
		readonly string fn;
		readonly SessionIF s;

		public AsyncExpStats(SessionIF s,string fn)
		{ this.s=s; this.fn=fn; }

		public override bool ShowPrg => false;


		public override void Run2(WorkArgs e)
		{ e.Result=ExportStats(fn,e.ps); }

		public override void Error(ComplArgs e)
		{
			LogError("Exporting stats failed",e.Error);
			MsgError("error.StatsExportError",fn);
		}
		public override void Success(ComplArgs e)
		{ if ((bool)e.Result) MsgInfo("info.StatsExportSuccess",Path.GetFileName(fn)); }


		bool ExportStats(string filename,PrgSinkIF ps)
		{
			// A data source that is not a database writes nothing and returns false, so no message
			// appears.
			if (!(s.DS is DSDBIF dsdb)) return false;
			var stats=dsdb.getDBStats(true);
			new FileInfo(filename);

			using (var fs=new FileStream(filename,FileMode.Create))
			{
				var buffer=Resources.Resources.ExportVorlage;
				fs.Write(buffer,0,buffer.Length);
			}

			var r0=4;
			var c0=2;
			var c1=3;
			var c2=c1+1;
			var c3=c2+1;
			var c4=c3+1;
			// The doubled +1 skips index 7: c1..c4 are 3..6, c5 and c6 are 8 and 9, f0..f2 are
			// 11..13, rk 14, rc 16, ch 17.
			var c5=c4+1+1;
			var c6=c5+1;
			var f0=11;
			var f1=f0+1;
			var f2=f0+2;
			var rk=f2+1;
			var rc=rk+2;
			var ch=rc+1;

			var spt=SpreadSheetFac.OpenOrCreate(filename,false,false);
			var sht=spt.FirstSheet;
			var kspr=stats.KompStatss.getResultsText();
			var prp=dsdb.DBProperties;
			for (var i = 0; i < kspr.Length; i++)
			{
				sht.SetValue(rc,r0+i,kspr[i].Text);
				sht.SetValue(ch,r0+i,kspr[i].wordSum);
			}
			sht.SetValue(c1,c0,prp.ProjektNummer);
			sht.SetValue(c2,c0,prp.OrgName);
			sht.SetValue(c3,c0,prp.Projektierung);
			sht.SetValue(c4,c0,prp.Sprachen);

			sht.SetValue(f2,r0,stats.pWordTranslPrc);
			sht.SetValue(rk,r0,stats.pWordKompr);
			sht.SetValue(c5,r0,stats.WordNetto);
			sht.SetValue(c6,r0,stats.WordBrutto);
			// File rows start at second index 4, the same start as the component rows.
			var i2=0;
			foreach (StatisticsFile sf in stats.FileStats.Values)
			{
				var n=Path.GetFileNameWithoutExtension(sf.Name);
				sht.SetValue(10,r0+i2,n);
				sht.SetValue(f1,r0+i2,sf.TextBrutto);
				sht.SetValue(f0,r0+i2,sf.WordBrutto);
				i2++;
			}
			spt.Save();
			return true;
		}
	}
}
