/*
 * Flattens a parsed RDL report tree into a list of rows, each pairing a path of segments with one
 * piece of text, and lets another document's texts be swapped in by matching paths. Vice walks
 * down from ReportSections through Body and Page to ReportItems, and getRecItems2 sends each
 * Textbox, Rectangle, Tablix or Chart to its own handler. Each step calls getQPS, which builds a
 * new XPSegss from the parent path and appends segments, so every row records where its text sits.
 * DocHookRDLReplaceTargetRDL indexes a template's rows by escaped path and overwrites texts in a
 * later document whose paths match. Vers is not supported, so conversion runs one way only.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore
{
	public class CVXmlToRDL2 : CvIFDoc<XROOTAgg, DocRDL>
	{
		public Cul Cul { get; }
		public CVXmlToRDL2( Cul c ) : base()
		{ Cul = c; }
		public XROOTAgg Vers( DocRDL d, PrgSinkIF ps )
		{
			throw new NotSupportedException();
		}
		/// <summary>
		/// Expects the first root tag to have exactly two child tags, and takes the first
		/// ReportSections of the second; any other count reaches throw null, which raises a
		/// NullReferenceException.
		/// </summary>
		public DocRDL Vice( XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg,DocRDL> hook=null )
		{
			var x = d.First;
			if( x.ChildTags.Count != 2 ) throw null;
			var rts = x.ChildTags[1]["ReportSections"][0];
			// The path starts as a single Report segment, and hSecs appends ReportSections itself,
			// so that segment is not added here.
			var qps = getQPS(new XPSegss(), "Report");
			var rows = hSecs(qps, rts);
			return new DocRDL( Cul, x.Src.First, rows );
		}
		List<RowRDL> hSecs( XPSegss qps, XTag t )
		{
			var ret = new List<RowRDL>();
			var qps2 = getQPS(qps, "ReportSections");
			foreach( var y in t.ChildTags )
			{
				if( y.Name == "ReportSection" )
					ret.AddRange( hSec( qps2, y ) );
			}
			return ret;
		}
		List<RowRDL> hSec( XPSegss qps, XTag t )
		{
			var ret = new List<RowRDL>();
			var qps2 = getQPS(qps, "ReportSection");
			// Body rows come before Page rows, and hPage puts footer rows before header rows, so
			// the row order follows this walk.
			ret.AddRange( hBody( qps2, t["Body"][0] ) );
			ret.AddRange( hPage( qps2, t["Page"][0] ) );
			return ret;
		}
		List<RowRDL> hBody( XPSegss qps, XTag t )
		{
			var qps2 = getQPS(qps, "Body");
			return hReportItems( qps2, t["ReportItems"][0] );
		}
		List<RowRDL> hPage( XPSegss qps, XTag t )
		{
			var ret = new List<RowRDL>();
			var qps2 = getQPS(qps, "Page");
			if( t["PageFooter"].Count > 0 ) ret.AddRange( hFoot( qps2, t["PageFooter"][0] ) );
			if( t["PageHeader"].Count > 0 ) ret.AddRange( hHead( qps2, t["PageHeader"][0] ) );
			return ret;
		}
		List<RowRDL> hFoot( XPSegss qps, XTag t )
		{
			var qps2 = getQPS(qps, "PageFooter");
			return hReportItems( qps2, t["ReportItems"][0] );
		}
		List<RowRDL> hHead( XPSegss qps, XTag t )
		{
			var qps2 = getQPS(qps, "PageHeader");
			return hReportItems( qps2, t["ReportItems"][0] );
		}
		List<RowRDL> hReportItems( XPSegss qps, XTag t )
		{
			var qps2 = getQPS(qps, "ReportItems");
			return getRecItems2( qps2, t );
		}
		XPSegss getQPS( XPSegss pth, string tag )
		{ return getQPS( pth, tag, "", 0 ); }
		XPSegss getQPS( XPSegss pth, params string[] tags )
		{ return getQPS( pth, tags.Select( p => ( p, "", 0 ) ).ToArray() ); }
		XPSegss getQPS( XPSegss pth, string tag, string name, int no )
		{ return getQPS( pth, ( tag, name, no ) ); }
		/// <summary>
		/// All overloads end here: the string forms give each segment name "" and number 0, so
		/// getQPS(p, "TablixHeader", "CellContents") appends two segments, each numbered 0.
		/// </summary>
		XPSegss getQPS( XPSegss pth, params (string tag, string name, int no)[] tpls )
		{
			var ret = new XPSegss(pth);
			ret.AddRange(tpls.Select(p => new XPSeg(p.tag, p.name, p.no)));
			return ret;
		}
		/// <summary>
		/// Returns an empty list for a null tag. The counter i goes up for every child tag, handled
		/// or not, so a segment number is the item's position among all siblings: for children
		/// Line, Textbox the Textbox gets number 1. The item's getAttNameVal becomes the segment
		/// name.
		/// </summary>
		public List<RowRDL> getRecItems2( XPSegss qps, XTag t )
		{
			if( t == null ) return new List<RowRDL>();
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in t.ChildTags )
			{
				switch( y.Name )
				{
					case "Textbox":   ret.AddRange( hTB( getQPS( qps, "Textbox", y.getAttNameVal, i ), y ) ); break;
					case "Rectangle": ret.AddRange( hRct( getQPS( qps, "Rectangle", y.getAttNameVal, i ), y ) ); break;
					case "Tablix":    ret.AddRange( hTablix( getQPS( qps, "Tablix", y.getAttNameVal, i ), y ) ); break;
					case "Chart":     ret.AddRange( hChart( getQPS( qps, "Chart", y.getAttNameVal, i ), y ) ); break;
				}
				i++;
			}
			return ret;
		}
		/// <summary>
		/// Nested items go back through getRecItems2, so a rectangle inside a rectangle extends the
		/// path one ReportItems level each time; a rectangle without ReportItems yields nothing.
		/// </summary>
		List<RowRDL> hRct( XPSegss qps, XTag x )
		{
			var qps2 = getQPS(qps, "ReportItems");
			if( !x.ContainsTag("ReportItems") ) return new List<RowRDL>();
			return getRecItems2( qps2, x["ReportItems"][0] );
		}
		List<RowRDL> hChart( XPSegss qps, XTag x )
		{
			var qps2 = getQPS(qps, "ChartAreas");
			return hChartAreas( qps2, x["ChartAreas"][0] );
		}
		List<RowRDL> hChartAreas( XPSegss qps, XTag x )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in x["ChartArea"] )
			{
				var a = getQPS(qps, "ChartArea", y.getAttNameVal, i++);
				ret.AddRange(hChartArea(a, y));
			}
			return ret;
		}
		List<RowRDL> hChartArea( XPSegss qps, XTag x )
		{
			var qps2 = getQPS(qps, "ChartValueAxes");
			return hChartValueAxes( qps2, x["ChartValueAxes"][0] );
		}
		void hFirst( XPSegss qps, XTag x, string s )
		{
		}
		/// <summary>
		/// Only the first ChartAxisTitle Caption of each axis becomes a row; the axis index is
		/// numbered both in the path and in the argument.
		/// </summary>
		List<RowRDL> hChartValueAxes( XPSegss qps, XTag cas )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in cas["ChartAxis"] )
			{
				var a = getQPS(qps, "ChartAxis", y.getAttNameVal, i);
				ret.AddRange(hChartAxis(a, y, i++));
			}
			return ret;
		}
		List<RowRDL> hChartAxis( XPSegss qps, XTag x, int cai )
		{
			var qps2 = getQPS(qps, "ChartAxisTitle");
			return hChartAxisTitle( qps2, x["ChartAxisTitle"][0] );
		}
		List<RowRDL> hChartAxisTitle( XPSegss qps, XTag x )
		{
			var qps2 =getQPS(qps, "Caption");
			return hCaption( qps2, x["Caption"][0] ).exToList();
		}
		RowRDL hCaption( XPSegss qps, XTag x )
		{
			return new RowRDL( qps, getTxt( x ) );
		}
		/// <summary>
		/// Body cells come first, then column hierarchy headers, then row hierarchy headers. A
		/// cell's path reads parent, TablixBody, TablixRows, TablixRow(row index), TablixCells,
		/// TablixCell(cell index), CellContents(0), then the item.
		/// </summary>
		List<RowRDL> hTablix( XPSegss qps2, XTag x )
		{
			var ret = new List<RowRDL>();
			var qps = getQPS(qps2, new string[] { "TablixBody", "TablixRows" });
			int i = 0;
			foreach( var y in x["TablixBody"][0]["TablixRows"][0]["TablixRow"] )
			{
				ret.AddRange(hRow(qps, y, i++));
			}
			var qps4 = getQPS(qps2, new string[] { "TablixColumnHierarchy", "TablixMembers" });
			ret.AddRange(hMembers(qps4, x["TablixColumnHierarchy"][0]["TablixMembers"][0]));
			var qps5 = getQPS(qps2, new string[] { "TablixRowHierarchy", "TablixMembers" });
			ret.AddRange(hMembers(qps5, x["TablixRowHierarchy"][0]["TablixMembers"][0]));
			return ret;
		}
		List<RowRDL> hRow( XPSegss qps, XTag row, int rowi )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			var qps0 = getQPS(qps, "TablixRow", "", rowi);
			var qps1 = getQPS(qps0, "TablixCells");
			foreach( var y in row["TablixCells"][0]["TablixCell"] )
			{
				ret.AddRange( hCll( qps1, y, i++ ) );
			}
			return ret;
		}
		/// <summary>
		/// Cells without CellContents give no rows and add no segments.
		/// </summary>
		List<RowRDL> hCll( XPSegss qps, XTag cll, int clli )
		{
			if( cll.ContainsTag( "CellContents" ) )
			{
				var qps2 = getQPS(qps, ("TablixCell", "", clli), ("CellContents", "", 0));
				return getRecItems2(qps2, cll["CellContents"][0] );
			}
			return new List<RowRDL>();
		}
		/// <summary>
		/// hMembers and hMember call each other, so nested member groups add TablixMembers and
		/// TablixMember(index) pairs for each level; the index counts only TablixMember siblings.
		/// </summary>
		List<RowRDL> hMembers( XPSegss qps, XTag members )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in members["TablixMember"] )
			{
				var a = getQPS(qps, ("TablixMember", "", i));
				++i;
				ret.AddRange(hMember(a, y));
			}
			return ret;
		}
		List<RowRDL> hMember( XPSegss qps, XTag member )
		{
			var ret = new List<RowRDL>();
			// A member with no child tags yields nothing, so leaf members without headers are
			// skipped.
			if( !member.hasChildTags )
				return ret;
			if( member.ContainsTag( "TablixHeader" ) )
			{
				var qps2 = getQPS(qps, "TablixHeader", "CellContents");
				ret.AddRange( getRecItems2( qps2, member["TablixHeader"][0]["CellContents"][0] ) );

			}
			if( member.ContainsTag( "TablixMembers" ) )
			{
				var qps2 = getQPS(qps, "TablixMembers");
				ret.AddRange( hMembers( qps2, member["TablixMembers"][0] ) );
			}
			return ret;
		}
		/// <summary>
		/// The ToolTip row goes after all paragraph rows, and its path hangs straight off the
		/// textbox, beside Paragraphs.
		/// </summary>
		List<RowRDL> hTB( XPSegss qps, XTag x )
		{
			var qps2 = getQPS(qps, "Paragraphs");
			var ret = hParas( qps2, x["Paragraphs"][0] );
			if( x.ContainsTag( "ToolTip" ) )
				ret.Add( new RowRDL( getQPS(qps, "ToolTip"), x["ToolTip"][0].InnerText ) );
			return ret;
		}
		List<RowRDL> hParas( XPSegss qps, XTag x )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in x["Paragraph"] )
			{
				var qps2 = getQPS(qps, ("Paragraph", "", i++));
				ret.AddRange( hPara( qps2, y ) );
			}
			return ret;
		}
		List<RowRDL> hPara( XPSegss qps, XTag p )
		{
			var qps2 = getQPS(qps, "TextRuns");
			return hRuns(qps2, p["TextRuns"][0]);
		}
		/// <summary>
		/// Each TextRun yields exactly one row, built from its first Value tag, and its index
		/// becomes the TextRun segment number.
		/// </summary>
		List<RowRDL> hRuns( XPSegss qps, XTag x )
		{
			var ret = new List<RowRDL>();
			int i = 0;
			foreach( var y in x["TextRun"] )
			{
				ret.Add( hRun( qps, y, i++ ) );
			}
			return ret;
		}
		RowRDL hRun( XPSegss qps, XTag x, int i )
		{
			var qps2 = getQPS(qps, "TextRun", "", i);
			return hValue(qps2, x["Value"][0]);
		}
		RowRDL hValue( XPSegss qps, XTag x )
		{
			var qps2 = getQPS(qps, "Value");
			return new RowRDL( qps2, getTxt( x ) );
		}
		/// <summary>
		/// TrimStart with an empty char array removes leading white-space only; trailing spaces
		/// stay.
		/// </summary>
		string getTxt( XTag x )
		{ return x.InnerText.TrimStart( new char[]{ } ); }
	}
	/// <summary>
	/// Each template row is keyed by its escaped path; SortedDictionary.Add throws on a duplicate
	/// key, so two template rows whose paths escape alike stop the constructor.
	/// </summary>
	public class DocHookRDLReplaceTargetRDL : DocHook<DocRDL, CommonDoc>
	{
		internal DocRDL Template { get; }
		public SortedDictionary<string, string> PathToTarget { get; } = new SortedDictionary<string, string>();
		public DocHookRDLReplaceTargetRDL( DocRDL trn )
		{
			Template = trn;
			foreach( var y in trn.Rows )
			{
				PathToTarget.Add( PFEscXPSegs.I.Vice( y.Path ) , y.Txt );
			}
		}
		/// <summary>
		/// Rows whose escaped path matches a template key take the template text; all other rows
		/// keep their own text.
		/// </summary>
		public override void workS( DocRDL doc, PrgSinkIF ps )
		{
			foreach( var y in doc.Rows )
			{
				if( PathToTarget.TryGetValue( PFEscXPSegs.I.Vice( y.Path ), out var t ) )
					y.Txt = t;
			}
		}
	}
	public class RowRDL
	{
		public override string ToString() { return "{0}: {1}".exFmt( Path, Txt ); }
		/// <summary>
		/// The setter is internal so that the hook can replace texts after a row is built, while
		/// the path stays fixed.
		/// </summary>
		public string Txt { get; internal set; }
		public XPSegss Path { get; }
		public RowRDL( XPSegss qps, string s )
		{
			Txt = s;
			Path = qps;
		}
	}
	public class DocRDL : DocAbs<RowRDL>
	{
		public Cul Cul { get; }
		/// <summary>
		/// Turns the sequence into a list so that the other constructor can store it as Rows.
		/// </summary>
		public DocRDL( Cul c, string fn, IEnumerable<RowRDL> rows ) : this( c, fn, rows.ToList() ) { }
		/// <summary>
		/// The source data holds the single given file name, tagged with the rdl format.
		/// </summary>
		public DocRDL( Cul c, string fn, List<RowRDL> rows )
			: base( new SrcData( fn.exToList(), FmtEnum.rdl ) )
		{
			Cul = c;
			Rows = rows;
		}
	}
}
