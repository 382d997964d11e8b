/*
 * Holds the RDL element names, the path separator and two name lists, ignore and parse.
 */
namespace Telvinia.TE.DataSource.CVMore
{
   class RDLString
   {
      public const string SEP = "/";

      /// <summary>
      /// These match the tags that CVXmlToRDL1 walks, though that class writes them as string
      /// literals.
      /// </summary>
      public const string Body = "Body";
      public const string ToolTip = "ToolTip";
      public const string Report = "Report";
      public const string ReportSections = "ReportSections";
      public const string ReportSection = "ReportSection";
      public const string ReportItems = "ReportItems";
      public const string Paragraphs = "Paragraphs";
      public const string Paragraph = "Paragraph";
      public const string TextRuns = "TextRuns";
      public const string TextRun = "TextRun";
      public const string TablixBody = "TablixBody";
      public const string TablixRows = "TablixRows";
      public const string TablixRow = "TablixRow";
      public const string TablixCells = "TablixCells";
      public const string TablixCell = "TablixCell";
      public const string CellContents = "CellContents";
      public const string Page = "Page";
      public const string PageFooter = "PageFooter";
      public const string PageHeader = "PageHeader";
      public const string Rectangle = "Rectangle";
      public const string Textbox = "Textbox";
      public const string Tablix = "Tablix";
      public const string Value = "Value";
      public const string Chart = "Chart";
      public const string ChartAreas = "ChartAreas";
      public const string ChartArea = "ChartArea";
      public const string ChartValueAxes = "ChartValueAxes";
      public const string ChartAxis = "ChartAxis";
      public const string ChartAxisTitle = "ChartAxisTitle";
      public const string Caption = "Caption";
      public const string TablixColumnHierarchy = "TablixColumnHierarchy";
      public const string TablixMembers = "TablixMembers";
      public const string TablixMember = "TablixMember";
      public const string TablixHeader = "TablixHeader";

      /// <summary>
      /// Empty is null, not an empty string.
      /// </summary>
      public const string Empty = null;

      /// <summary>
      /// The list ends in four Empty entries, so it holds four nulls next to the real top-level
      /// element names. A lookup of a null name in it will match.
      /// </summary>
      public static readonly string[] ignore = new string[] {
         "AutoRefresh",
         "DataSources",
         "DataSets",
         "ReportParameters",
         "Code",
         "EmbeddedImages",
         "CodeModules",
         "Variables",
         RDLString.Empty,
         RDLString.Empty,
         RDLString.Empty,
         RDLString.Empty,
      };
      /// <summary>
      /// Only ReportSections is listed here, which matches the single child that CVXmlToRDL1.Vice
      /// reads below the root.
      /// </summary>
      public static readonly string[] parse = new string[] {
         "ReportSections",
      };
   }
}
