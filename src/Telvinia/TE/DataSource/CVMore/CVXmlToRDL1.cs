/*
 * Flattens a parsed report XML tree into a list of RowRDL text rows, each paired with a path that
 * locates its text in the tree. Vice walks Report, ReportSections, each ReportSection's Body and
 * then its Page, and reaches ReportItems blocks, where getRecItems2 dispatches Textbox, Rectangle,
 * Tablix and Chart. Rectangles and table cells call back into getRecItems2, so nested items are
 * found at any depth. Each step builds its path from the parent path through getQPS, adding
 * segments of tag, name and index. Only the XML-to-rows direction is supported; Vers throws.
 */
using Telvinia.Data.Base;
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Telvinia.TE.DataSource.CVMore
{
   /// <summary>
   /// Culture is not read from the XML; it is the value given to the constructor, and it is handed
   /// to every DocRDL this instance builds.
   /// </summary>
   public class CVXmlToRDL1 : CvIFDoc<XROOTAgg, DocRDL>
   {
      public Cul Culture { get; }
      public CVXmlToRDL1(Cul c)
      {
         this.Culture = c;
      }

      public XROOTAgg Vers(DocRDL d, PrgSinkIF ps)
      {
         throw new NotSupportedException();
      }
      /// <summary>
      /// The root must have exactly two child tags, and the second must hold a ReportSections tag.
      /// For a textbox text the finished path reads
      /// Report/ReportSections/ReportSection/Body/ReportItems/Textbox(name,
      /// i)/Paragraphs/Paragraph(0)/TextRuns/TextRun(0)/Value.
      /// </summary>
      public DocRDL Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, DocRDL> hook = null)
      {
         XROOT x = d.First;
         if (x.ChildTags.Count != 2) throw null;

         // das zweite Kind = <ReportSections>
         XTag ts = x.ChildTags[1]["ReportSections"][0];

         XPSegss qps = getQPS(new XPSegss(), "Report");
         List<RowRDL> l = hSecs(qps, ts);

         return new DocRDL(this.Culture, x.Src.First, l);
      }

      /// <summary>
      /// Only children named ReportSection are visited; other child tags are skipped. Rows keep the
      /// document order of the sections.
      /// </summary>
      private List<RowRDL> hSecs(XPSegss qps, XTag t)
      {
         List<RowRDL> l = new List<RowRDL>();
         XPSegss qps1 = getQPS(qps, "ReportSections");
         foreach (XTag x in t.ChildTags)
         {
            if (x.Name == "ReportSection")
            {
               l.AddRange(hSec(qps1, x));
            }
         }
         return l;
      }

      /// <summary>
      /// Every section must have both a Body and a Page. Body rows come before Page rows.
      /// </summary>
      private List<RowRDL> hSec(XPSegss qps, XTag t)
      {
         List<RowRDL> l = new List<RowRDL>();
         XPSegss qps1 = getQPS(qps, "ReportSection");
         l.AddRange(hBody(qps1, t["Body"][0]));
         l.AddRange(hPage(qps1, t["Page"][0]));
         return l;
      }
      private List<RowRDL> hBody(XPSegss qps, XTag t)
      {
         XPSegss qps1 = getQPS(qps, "Body");
         return hReportItems(qps1, t["ReportItems"][0]);
      }
      /// <summary>
      /// Footer and header are both optional. Footer rows are added before header rows, whatever
      /// their order in the XML.
      /// </summary>
      private List<RowRDL> hPage(XPSegss qps, XTag t)
      {
         List<RowRDL> l = new List<RowRDL>();
         XPSegss qps1 = getQPS(qps, "Page");
         if (t["PageFooter"].Count > 0) l.AddRange(hFoot(qps1, t["PageFooter"][0]));
         if (t["PageHeader"].Count > 0) l.AddRange(hHead(qps1, t["PageHeader"][0]));
         return l;
      }
      private List<RowRDL> hFoot(XPSegss qps, XTag t)
      {
         XPSegss qps1 = getQPS(qps, "PageFooter");
         return hReportItems(qps1, t["ReportItems"][0]);
      }
      private List<RowRDL> hHead(XPSegss qps, XTag t)
      {
         XPSegss qps1 = getQPS(qps, "PageHeader");
         return hReportItems(qps1, t["ReportItems"][0]);
      }
      private List<RowRDL> hReportItems(XPSegss qps, XTag t)
      {
         XPSegss qps1 = getQPS(qps, "ReportItems");
         return getRecItems2(qps1, t);
      }

      /// <summary>
      /// A single tag becomes one segment with an empty name and index 0.
      /// </summary>
      private XPSegss getQPS(XPSegss pth, string tag) { return getQPS(pth, tag, "", 0); }
      /// <summary>
      /// Each tag becomes its own segment with an empty name and index 0. For example,
      /// ("TablixBody", "TablixRows") adds two segments.
      /// </summary>
      private XPSegss getQPS(XPSegss pth, params string[] tags)
      {
         var y = tags.Select(p => (p, "", 0)).ToArray();
         return getQPS(pth, y);
      }
      private XPSegss getQPS(XPSegss pth, string tag, string name, int no)
      {
         return getQPS(pth, (tag, name, no));
      }

      /// <summary>
      /// The segments are added to a new XPSegss built from pth, not to pth itself, so the parent
      /// path can be reused for sibling branches.
      /// </summary>
      private XPSegss getQPS(XPSegss pth, params (string, string, int)[] tpls)
      {
         XPSegss qps = new XPSegss(pth);
         qps.AddRange(tpls.Select(p => new XPSeg(p.Item1, p.Item2, p.Item3)));
         return qps;
      }

      /// <summary>
      /// Index i counts every child tag, including types that are not handled. With children
      /// Textbox, Line, Tablix, the Tablix gets index 2. The name part of a segment is
      /// x.getAttNameVal. A null tag gives an empty list.
      /// </summary>
      public List<RowRDL> getRecItems2(XPSegss qps, XTag t)
      {  // xtags are REAL tags, ws and comments are in data
         List<RowRDL> l = new List<RowRDL>();
         if (t == null) return l.ToList(); // hand back clone
         int i = -1;
         foreach (var x in t.ChildTags)
         {
            ++i;
            switch (x.Name)
            {
               case "Textbox": l.AddRange(hTB(getQPS(qps, "Textbox", x.getAttNameVal, i), x)); break;
               case "Rectangle": l.AddRange(hRct(getQPS(qps, "Rectangle", x.getAttNameVal, i), x)); break;
               case "Tablix": l.AddRange(hTablix(getQPS(qps, "Tablix", x.getAttNameVal, i), x)); break;
               case "Chart": l.AddRange(hChart(getQPS(qps, "Chart", x.getAttNameVal, i), x)); break;
               default: break;
            }
         }
         return l;
      }
      /// <summary>
      /// A Rectangle with no ReportItems gives no rows. Otherwise its items are read by the same
      /// dispatcher, to any depth.
      /// </summary>
      private List<RowRDL> hRct(XPSegss qps, XTag x)
      {
         if (!(x.ContainsTag("ReportItems"))) return new List<RowRDL>();
         XPSegss qps1 = getQPS(qps, "ReportItems");
         XTag x1 = x["ReportItems"][0];
         return getRecItems2(qps1, x1);
      }
      /// <summary>
      /// Only the first ChartAreas is read, and the only chart texts collected are the captions of
      /// value-axis titles.
      /// </summary>
      private List<RowRDL> hChart(XPSegss qps, XTag x)
      {
         XPSegss qps1 = getQPS(qps, "ChartAreas");
         XTag x1 = x["ChartAreas"][0];
         return hChartAreas(qps1, x1);
      }
      private List<RowRDL> hChartAreas(XPSegss qps, XTag x)
      {
         List<RowRDL> l = new List<RowRDL>();
         int i = 0;
         foreach (var x1 in x["ChartArea"])
         {
            l.AddRange(hChartArea(getQPS(qps, "ChartArea", x1.getAttNameVal, i++), x1));
         }
         return l;
      }
      private List<RowRDL> hChartArea(XPSegss qps, XTag x)
      {
         XPSegss qps1 = getQPS(qps, "ChartValueAxes");
         XTag x1 = x["ChartValueAxes"][0];
         return hChartValueAxes(qps1, x1);
      }
      /// <summary>
      /// The same i is used for the path segment and for cai, because i++ yields its old value. The
      /// first axis gets 0 in both.
      /// </summary>
      private List<RowRDL> hChartValueAxes(XPSegss qps, XTag x)
      {
         List<RowRDL> l = new List<RowRDL>();
         int i = 0;
         foreach (var x1 in x["ChartAxis"])
         {
            l.AddRange(hChartAxis(getQPS(qps, "ChartAxis", x1.getAttNameVal, i), x1, i++));
         }
         return l;
      }
      private List<RowRDL> hChartAxis(XPSegss qps, XTag x, int cai)
      {
         return hChartAxisTitle(getQPS(qps, "ChartAxisTitle"), x["ChartAxisTitle"][0]);
      }
      /// <summary>
      /// A caption row's path ends in Caption, with no Value segment. Its text has leading
      /// whitespace trimmed.
      /// </summary>
      private List<RowRDL> hChartAxisTitle(XPSegss qps, XTag x)
      {
         return hCaption(getQPS(qps, "Caption"), x["Caption"][0]).exToList();
      }
      /// <summary>
      /// Body cells are collected row by row, and the column hierarchy headers are added after
      /// them. The row hierarchy is not visited. The indices start at 0 because the counter begins
      /// at -1 and is pre-incremented.
      /// </summary>
      private List<RowRDL> hTablix(XPSegss qps2, XTag x)
      {
         List<RowRDL> l = new List<RowRDL>();
         XPSegss qps = getQPS(qps2, "TablixBody", "TablixRows");
         int rowi = -1;
         foreach (var x1 in x["TablixBody"][0]["TablixRows"][0]["TablixRow"])
         {
            l.AddRange(hRow(qps, x1, ++rowi));
         }
         XPSegss qpsC = getQPS(qps2, "TablixColumnHierarchy", "TablixMembers");
         l.AddRange(hMembers(qpsC, x["TablixColumnHierarchy"][0]["TablixMembers"][0]));
         return l;
      }
      /// <summary>
      /// Cell numbering restarts at 0 in each row. The path segment TablixRow carries the row
      /// index.
      /// </summary>
      private List<RowRDL> hRow(XPSegss qps, XTag row, int rowi)
      {
         List<RowRDL> l = new List<RowRDL>();
         int cli = -1;
         var qps1 = getQPS(qps, "TablixRow", "", rowi);
         XPSegss qpsc = getQPS(qps1, "TablixCells");
         foreach (var c in row["TablixCells"][0]["TablixCell"])
         {
            l.AddRange(hCll(qpsc, c, ++cli));
         }
         return l;
      }

      /// <summary>
      /// A cell with no CellContents adds nothing. Otherwise the CellContents tag is dispatched
      /// like a ReportItems block, so its Textbox or Rectangle gets index 0 for the first child.
      /// </summary>
      private List<RowRDL> hCll(XPSegss qps, XTag cll, int clli)
      {
         if (cll.ContainsTag("CellContents"))
         {
            var qps1 = getQPS(qps, ("TablixCell", "", clli), ("CellContents", "", 0));
            return getRecItems2(qps1, cll["CellContents"][0]);
         }
         else return new List<RowRDL>();
      }

      private List<RowRDL> hMembers(XPSegss qps, XTag members)
      {  // wir brauchen keine TablixMember -- aber eine Eintragung in Tablix
         List<RowRDL> l = new List<RowRDL>();
         int i = -1;
         // Members are numbered from 0 within each TablixMembers level. Nested levels recurse
         // through hMember.
         foreach (var x in members["TablixMember"])
         {
            l.AddRange(hMember(getQPS(qps, ("TablixMember", "", ++i)), x));
         }
         return l;
      }
      /// <summary>
      /// A member's header contents are added before the rows of its nested members. A member with
      /// no child tags adds nothing.
      /// </summary>
      private List<RowRDL> hMember(XPSegss qps, XTag member)
      {  // wir brauchen keine TablixMember -- aber eine Eintragung in Tablix
         List<RowRDL> l = new List<RowRDL>();
         if (!member.hasChildTags) return l;
         if (member.ContainsTag("TablixHeader"))
         {
            var qps1 = getQPS(qps, "TablixHeader", "CellContents");
            l.AddRange(getRecItems2(qps1, member["TablixHeader"][0]["CellContents"][0]));
         }
         if (member.ContainsTag("TablixMembers"))
         {
            l.AddRange(hMembers(getQPS(qps, "TablixMembers"), member["TablixMembers"][0]));
         }
         return l;
      }
      /// <summary>
      /// Paragraphs is required. A ToolTip row is added after all paragraph rows, with its inner
      /// text untrimmed.
      /// </summary>
      private List<RowRDL> hTB(XPSegss qps, XTag x)
      {
         XPSegss qps1 = getQPS(qps, "Paragraphs");

         XTag t = x["Paragraphs"][0];

         List<RowRDL> l = hParas(qps1, t);
         if (x.ContainsTag("ToolTip")) l.Add(new RowRDL(getQPS(qps, "ToolTip"), x["ToolTip"][0].InnerText));
         return l;
      }
      private List<RowRDL> hParas(XPSegss qps, XTag x)
      {
         List<RowRDL> l = new List<RowRDL>();
         int i = -1;
         foreach (var x1 in x["Paragraph"])
         {
            var qps1 = getQPS(qps, ("Paragraph", "", ++i));
            l.AddRange(hPara(qps1, x1));
         }
         return l;
      }
      private List<RowRDL> hPara(XPSegss qps, XTag p)
      {
         XPSegss qps1 = getQPS(qps, "TextRuns");
         return hRuns(qps1, p["TextRuns"][0]);
      }
      /// <summary>
      /// Each TextRun gives exactly one row, taken from its first Value tag.
      /// </summary>
      private List<RowRDL> hRuns(XPSegss qps, XTag x)
      {
         List<RowRDL> l = new List<RowRDL>();
         int i = -1;
         foreach (var x1 in x["TextRun"])
         {
            var qps1 = getQPS(qps, "TextRun", "", ++i);
            l.Add(hValue(qps1, x1["Value"][0]));
         }
         return l;
      }
      private RowRDL hValue(XPSegss qps, XTag x)
      {
         return new RowRDL(getQPS(qps, "Value"), getTxt(x));
      }

      private RowRDL hCaption(XPSegss qps, XTag x)
      {
         return new RowRDL(qps, getTxt(x));
      }
      /// <summary>
      /// Only leading whitespace is removed, so "  Total " becomes "Total ".
      /// </summary>
      private string getTxt(XTag x)
      {
         return x.InnerText.TrimStart();
      }
      public static (string, List<string>)[] EmptyPairs = new (string, List<string>)[0];
   }
}
