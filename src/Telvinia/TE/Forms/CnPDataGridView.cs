/*
 * The grid the editor copies from ("copy and paste"). Besides RTF (012 RtfDoc), a copy carries
 * the selection as CSV and as Excel's "XML Spreadsheet": both hold the rectangle of rows and
 * columns that have selected cells, in display order, with the formatted cell texts; cells of
 * that rectangle that are not selected stay empty. RaiseCellFormatEvent lets code outside the
 * grid (the RTF export) run a cell through the CellFormatting handlers, so it gets the colours
 * and fonts the grid shows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace Telvinia.TE.Forms
{
    public class CnPDataGridView : DataGridView
    {
        public void RaiseCellFormatEvent(DataGridViewCellFormattingEventArgs e)
        {
            this.OnCellFormatting(e);
        }

        // Mono's grid tabs to the next column in display order, a hidden one too, and loses its current cell there: Tab
        // (Shift+Tab back) goes to the next visible cell, after a row's last to the next row's first, as on Windows
        protected override bool ProcessDataGridViewKey(KeyEventArgs e)
        {
            if (Type.GetType("Mono.Runtime") == null || (e.KeyData & ~Keys.Shift) != Keys.Tab || this.CurrentCell == null)
                return base.ProcessDataGridViewKey(e);
            var cols = this.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            int step = e.Shift ? -1 : 1, col = cols.IndexOf(this.CurrentCell.OwningColumn) + step, row = this.CurrentCell.RowIndex;
            if (col < 0 || col >= cols.Count)
            {
                col = e.Shift ? cols.Count - 1 : 0;
                row += step;
            }
            if (row < 0 || row >= this.RowCount)
                return false;
            this.CurrentCell = this[cols[col].Index, row];
            return true;
        }

        private List<List<string>> selectionRows()
        {
            var cells = this.SelectedCells.Cast<DataGridViewCell>().ToList();
            var rows = cells.Select(c => c.RowIndex).Distinct().OrderBy(r => r);
            var cols = cells.Select(c => c.OwningColumn).Distinct().OrderBy(c => c.DisplayIndex).ToList();
            return rows.Select(r => cols.Select(c => this[c.Index, r].Selected ? Convert.ToString(this[c.Index, r].FormattedValue) : "").ToList()).ToList();
        }

        public string exGetSelectionCSV()
        {
            Func<string, string> quote = s => s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? s : "\"" + s.Replace("\"", "\"\"") + "\"";
            return string.Join("\r\n", this.selectionRows().Select(r => string.Join(",", r.Select(quote))));
        }

        public string exGetSelectionXMLSpreadsheet()
        {
            const string ss = "urn:schemas-microsoft-com:office:spreadsheet";
            var sw = new StringWriter();
            // No declaration: the caller hands the text on as UTF-8, which a reader assumes without one.
            using (var w = XmlWriter.Create(sw, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("Workbook", ss);
                w.WriteAttributeString("xmlns", "ss", null, ss);
                w.WriteStartElement("Worksheet", ss);
                w.WriteAttributeString("Name", ss, "Sheet1");
                w.WriteStartElement("Table", ss);
                foreach (var r in this.selectionRows())
                {
                    w.WriteStartElement("Row", ss);
                    foreach (var s in r)
                    {
                        w.WriteStartElement("Cell", ss);
                        w.WriteStartElement("Data", ss);
                        w.WriteAttributeString("Type", ss, "String");
                        w.WriteString(s);
                        w.WriteEndElement();
                        w.WriteEndElement();
                    }
                    w.WriteEndElement();
                }
                w.WriteEndDocument();
            }
            return sw.ToString();
        }
    }
}
