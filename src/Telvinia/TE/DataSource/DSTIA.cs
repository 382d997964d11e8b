/*
 * Reads and writes WinCC TIA text exports held in an XLSX workbook. Open builds the workbook from
 * the work stream and calls GetCultures, which scans the header row for language columns. After
 * that, loadRow turns each sheet row into tagged text. Each row's sixteen trailing tag columns
 * supply type, name and length attributes for the `<field ref="N"/>` placeholders inside the
 * culture texts. On save, saveRow strips those attributes again and writes each culture's inner
 * XML back into its cell. SaveTranslations then saves the workbook and reloads it from the work
 * stream.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Spreadsheet;
using Telvinia.TE.LicenseCheck;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

namespace Telvinia.TE.DataSource
    {
    /// <summary>
    /// Datasource for TIA Version 11, 12 and 13
    /// </summary>
    public class DSTIA : DSXLX<Telvinia.Spreadsheet.SpreadsheetXML>
        {
        /// <summary>
        /// The start col.
        /// </summary>
        private const int startCol = 4;

        public static readonly string[] versions = { "1.0", "1.1", "1.2", "1.3" };

        /// <summary>
        /// Constructs the TIAV11 data source.
        /// </summary>
        /// <param name="filename">The filename.</param>
        public DSTIA(string filename,  bool forDB)
            : base( filename, "WinCCTIADataSource", ApplicationType.TIA, FileType.XLSX, -1, false, false, true, false )
            {
            // saveRow adds FirstLine to the zero-based row index, so row 0 of the table is written
            // to sheet row 2.
            this.FirstLine = 2;
            // Chooses the text getter in saveRow: getTxtNet when true, getTxtNonNet otherwise.
            this.forDB = forDB;
            }

        private bool forDB { get; }

        /// <summary>
        /// fills column indices of logic columns
        /// </summary>
        /// <returns>the list of explicit cultures</returns>
        protected override DSColIndices GetCultures()
            {
            // Language headers start at sheet column 5 of header row 1 and run rightwards without
            // gaps.
            int cultureCol = 5;
            List<CulIndTxt> l = new ();
            while (true)
                {
                // The first header that does not match the TIACul pattern ends the scan, so a
                // blank cell or any other title stops it.
                string val = sheet0.GetValue(1, cultureCol).Trim();
                if (!CulFac.TIACul.IsMatch(val))
                    break;
                // The stored index is one less than the sheet column, so the first language at
                // column 5 gets index 4, the same value as startCol.
                l.Add(new CulIndTxt(CulFac.FromIETFRef(val), cultureCol - 1, val));
                cultureCol++;
                }
#pragma warning disable S3236 // Caution should be taken when passing method arguments
            ExtDSGetTrn.exDSAddCuls(this, l);
#pragma warning restore S3236 // Caution should be taken when passing method arguments
            // Only the ProTELVINIA program style maps logical columns besides the culture list;
            // every other style passes -1 for all of them.
            if (LicData.I.ProgramStyle == EnumPrgStyle.TIA_ProTELVINIA)
                {
                return new DSColIndices(l, -1, -1, 1, 2, -1, -1, -1, -1, -1, -1, -1, -1, -1, 0, 3, -1, -1, -1, -1, -1, -1, -1, -1);
                }
            else
                return new DSColIndices(l, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
            }

        /// <summary>
        /// Open the specified data source.
        /// </summary>
        /// <param name="ps">Progress Indicator</param>
        /// <returns>true if successfully opened</returns>
        public override bool Open(PrgSinkIF ps)
            {
            // The result of the base Open is ignored; this method returns true or throws.
            _ = base.Open( ps );
            try
                {
                // The workbook is built from the work stream before GetCultures runs, because
                // GetCultures reads sheet0.
                this.setWB( new SpreadsheetXML( this.fss.WorkFS ) );
                this.cols = this.GetCultures();
                }
            catch (Exception ex)
                {
                // Any failure while parsing the workbook or reading the headers reaches the caller
                // as a DataSourceException carrying the original error.
                throw new DataSourceException( "Error opening xlsx file", ex );
                }
            return true;
            }

        /// <summary>
        /// Accepts only a DataTable, and an empty culture list returns without touching the file.
        /// </summary>
        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
            {
            if (data is not DataTable table)
                {
                throw new DataSourceException( message: "TIAV11DataSource: SaveTranslationsTo: Wrong data format." );
                }
            if (cultures.Count == 0)
                {
                return;
                }

            // GetCulsToSave resolves which column each requested culture is written to, and
            // saveRows then calls saveRow for each row.
            List<CulInd> culsToSave = ExtDSGetTrn.GetCulsToSave( this, cultures );
            this.saveRows( ps, table, culsToSave );
            try
                {
                // The workbook is written to the work file while the write token from fss is held.
                using (this.fss.WToken())
                    {
                    this.workbook.SaveTIA( this.fss.WorkFN );
                    }
                }
            catch (Exception ex)
                {
                // A DataSourceException raised during saving is rethrown unchanged, while any
                // other error is wrapped once.
                if(ex is DataSourceException)
                    {
                    throw;
                    }
                throw new DataSourceException( "Saving the DataSource failed.", ex );
                }
            finally
                {
                // The workbook is rebuilt from the work stream even when saving failed, so later
                // reads see the file's current state and not the edited in-memory sheet.
                this.setWB( new SpreadsheetXML( this.fss.WorkFS ) );
                }
            }

        /// <summary>
        /// For a reference culture, the text is read from the culture it refers to (unRefered) and
        /// not from the reference itself.
        /// </summary>
        string getTxtNet(DataRow row, CulInd c) => row.getTxtRaw( c.Eff.isRef ? c.Eff.unRefered : c.Eff );

        string getTxtNonNet(DataRow row, CulInd c) => row.getTxtRaw( c.Eff );

        /// <summary>
        /// Undoes loadRow: the attributes loadRow attached to each field element are removed before
        /// writing, so only the bare placeholders such as `&lt;field ref="0"/&gt;` reach the sheet.
        /// </summary>
        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
            {
            try
                {
                foreach (CulInd c in culs)
                    {
                    // Cultures whose column is -1 have no place in the sheet and are skipped.
                    if (c.Col != -1)
                        {
                        string txt = forDB ? getTxtNet(row, c) : getTxtNonNet(row, c);
                        // EnsureTagText is applied before LoadXml, and the XPath /text/field
                        // expects a text root element.
                        txt = StringOpsXMLBase.EnsureTagText(txt);
                        XmlDocument doc = new();
                        doc.LoadXml( txt );
                        foreach (XmlNode node in doc.SelectNodes( "/text/field" ))
                            {
                            _ = node.Attributes.RemoveNamedItem( "type" );
                            _ = node.Attributes.RemoveNamedItem( "name" );
                            _ = node.Attributes.RemoveNamedItem( "length" );
                            }
                        // InnerXml drops the surrounding text element and keeps its content.
                        string res = doc.DocumentElement.InnerXml;
                        res = this.hsaveRow( res );
                        // The target cell is offset by FirstLine for the row and by 5 for the
                        // column.
                        sheet0.SetValue( rowi + this.FirstLine, c.Col + 5, res );
                        }
                    }
                }
            catch (Exception)
                {
                throw;
                }
            }

        /// <summary>
        /// `&amp;amp;` is replaced last, so `&amp;amp;lt;` becomes `&amp;lt;` and not `&lt;`; this
        /// keeps an escaped entity from being decoded twice.
        /// </summary>
        private string hsaveRow(string s) => ExtDSGetTrn.exDSRepLFTIASave( s.Replace( "&gt;", ">" ).Replace( "&lt;", "<" ).Replace( "&amp;", "&" ) );

        /// <summary>
        /// Width of a row: four leading columns, one per culture, then the 16 tag columns. With 2
        /// cultures that is 4 + 2 + 16 = 22.
        /// </summary>
        protected override int lrsColCount() => startCol + this.CulCol.Count + 16;

        public const string zzz = null;
        /// <summary>
        /// Element path and attribute names that loadRow adds; saveRow removes the same three names
        /// using literal strings.
        /// </summary>
        public const string tiaFldPath = "/text/field";
        public const string tiaTypeFld = "type";
        public const string tiaNameFld = "name";
        public const string tiaLenFld = "length";

        /// <summary>
        /// Builds a row from one sheet line. Culture texts start at clls[startCol], and the 16 tag
        /// descriptions follow directly after the last culture column.
        /// </summary>
        protected internal override DataRow loadRow(string[] clls, int rowi)
            {
            try
                {
                TrnTxts cul_txts = new (TEContentType.TIAV11);
                int coli = startCol;
                int tagErrCnt = 0;
                List<TIATagParserResult> tagInfos = new();
                for (int i = 0; i < 16; i++)
                    {
                    // Each tag cell is parsed with its double quotes removed; tagInfos[i] belongs
                    // to placeholder ref i.
                    tagInfos.Add( TIATagParserGrp.I.Parse( clls[startCol + this.CulCol.Count + i].Replace( "\"", "" ) ) );
                    }
                foreach (CultureEntry cultureinfo in this.CulCol.getAllCuls())
                    {
                    string neutralInlineTxt = clls[coli];
                    XmlDocument doc = new();
                    // XmlEscape escapes the raw cell text but keeps placeholders ref 0 to 15 as
                    // elements, so LoadXml can find them as field nodes.
                    doc.LoadXml(StringOpsXML.exWrapInTextTag( XmlEscape(neutralInlineTxt) ));
                    foreach (XmlNode? node in doc.SelectNodes( tiaFldPath ))
                        {
                        ( (XmlElement)node ).IsEmpty = true;
                        // The ref value indexes tagInfos and also locates the sheet column named
                        // in the error. With 3 cultures, ref 2 points to column 4 + 3 + 2 = 9.
                        int tagRef = Convert.ToInt32( node.Attributes[ "ref" ].Value );
                        int tagCol = startCol + this.CulCol.Count + tagRef;
                        TIATagParserResult Result = tagInfos[ tagRef ];
                        // A tag column that the parser could not read aborts the whole load with a
                        // message giving row and column.
                        if(Result is null)
                            {
                            string msg = string.Format( ExLngTxts.ExlngDefTxt( "TIAV11DataSource.TagError" ), rowi, tagCol );
                            throw new DataSourceException(msg);
                            }
                        if (Result.hasType)
                            _ = node.Attributes.Append( doc.CreateAttribute( tiaTypeFld ) ).Value = Result.Type;
                        if (Result.hasName)
                            _ = node.Attributes.Append( doc.CreateAttribute( tiaNameFld ) ).Value = Result.Name;
                        if (Result.hasLen)
                            _ = node.Attributes.Append( doc.CreateAttribute( tiaLenFld ) ).Value = Result.Len.ToString();
                        tagErrCnt++;
                        }
                    // The serialized document, including its wrapping text element, is stored as
                    // this culture's text.
                    neutralInlineTxt = ExtDSGetTrn.exDSTIAReplaceChars(doc.OuterXml);
                    cul_txts.Add(cultureinfo, neutralInlineTxt);
                    coli++;
                    }
            
                return this.NewRow(cul_txts, new MiscInfo(rowi, rowi, false, this.cols, clls));
                }
            catch (Exception)
                {
                throw;
                }
            }

        /// <summary>
        /// Before the base import, the column holding the reference culture's target text is made
        /// available under its name with `*` appended.
        /// </summary>
        public override void ImportData(PrgSinkIF ps, DataTable tbl, Cul src, Cul tgt)
            {
            CultureEntry? refcul = CulCol.getAllCuls().Where(p => p.Int.isRef).FirstOrDefault(); 
            if(CulCol.hasRef)
                {
                DataColumn? unrefCol = ((IEnumerable) tbl.Columns ).Cast<DataColumn>().Where(p => p.ColumnName.Equals("txt|" + refcul.Int.unRefered)).FirstOrDefault();
                // If no other culture shares the reference culture's IETF tag, the existing column
                // is renamed.
                if (CulCol.getAllCuls().Where(p => p != refcul && p.Int.IetfLanguageTag == refcul.Int.IetfLanguageTag).FirstOrDefault() == null)
                    {
                    unrefCol.ColumnName += "*";
                    }
                else
                    {
                    // Otherwise a starred copy is added and filled row by row, so the original
                    // column stays for the other culture with the same tag.
                    DataColumn unrefcolnew = new(unrefCol.ColumnName + "*");
                    tbl.Columns.Add(unrefcolnew);
                    foreach (DataRow row in tbl.Rows)
                        {
                        row [unrefcolnew] = row[unrefCol];
                        }
                    tbl.AcceptChanges();
                    }
                }
            ((IEnumerable)tbl.Columns).Cast<DataColumn>().Where(p => p.ColumnName.StartsWith("txt|")).ToList();
            base.ImportData(ps, tbl, src, tgt);
            }

        /// <summary>
        /// XML escapes all text inside of <tag></tag>.
        /// </summary>
        /// <param name="unescaped">The unescaped text.</param>
        /// <returns>The escaped xml.</returns>
        public static string XmlEscape(string unescaped)
            {
            // Setting InnerText and reading InnerXml escapes `<`, `>` and `&`. The Replace chain
            // then restores exactly the self-closing forms `<field ref="0" />` to `<field ref="15"
            // />`, matching the 16 tag columns; other spellings stay escaped.
            XmlDocument doc = new();
            XmlElement node = doc.CreateElement("root");
            node.InnerText = unescaped;
            return node.InnerXml
                       .Replace(@"&lt;field ref=""0"" /&gt;", @"<field ref=""0"" />")
                       .Replace(@"&lt;field ref=""1"" /&gt;", @"<field ref=""1"" />")
                       .Replace(@"&lt;field ref=""2"" /&gt;", @"<field ref=""2"" />")
                       .Replace(@"&lt;field ref=""3"" /&gt;", @"<field ref=""3"" />")
                       .Replace(@"&lt;field ref=""4"" /&gt;", @"<field ref=""4"" />")
                       .Replace(@"&lt;field ref=""5"" /&gt;", @"<field ref=""5"" />")
                       .Replace(@"&lt;field ref=""6"" /&gt;", @"<field ref=""6"" />")
                       .Replace(@"&lt;field ref=""7"" /&gt;", @"<field ref=""7"" />")
                       .Replace(@"&lt;field ref=""8"" /&gt;", @"<field ref=""8"" />")
                       .Replace(@"&lt;field ref=""9"" /&gt;", @"<field ref=""9"" />")
                       .Replace(@"&lt;field ref=""10"" /&gt;", @"<field ref=""10"" />")
                       .Replace(@"&lt;field ref=""11"" /&gt;", @"<field ref=""11"" />")
                       .Replace(@"&lt;field ref=""12"" /&gt;", @"<field ref=""12"" />")
                       .Replace(@"&lt;field ref=""13"" /&gt;", @"<field ref=""13"" />")
                       .Replace(@"&lt;field ref=""14"" /&gt;", @"<field ref=""14"" />")
                       .Replace(@"&lt;field ref=""15"" /&gt;", @"<field ref=""15"" />");
            }

        /// <summary>
        /// XML unescapes all text inside of <tag></tag>.
        /// </summary>
        /// <param name="escaped">The escaped text.</param>
        /// <returns>The unescaped xml.</returns>
        public static string XmlUnescape(string escaped)
            {
            XmlDocument doc = new();
            XmlElement node = doc.CreateElement("root");

            // InnerXml parses the input, so malformed XML throws an XmlException. InnerText
            // returns the decoded text with all markup removed.
            node.InnerXml = escaped;
            return node.InnerText;
            }
        }
    }
