/*
 * Builds an RTF table from the selected cells of a grid. The constructor measures the selection,
 * builds a header row plus one row per distinct selected grid row, and assigns a culture to each
 * text column. When the document later calls createHeaderData, the table computes column
 * boundaries, gives each row cloned cell formats with striped or event-supplied back colors, marks
 * paragraphs as in-table and sets character languages per column. An optional progress sink
 * receives percentages: up to 40 during construction, 30 to 60 for header data, 60 to 80 for
 * linking and 80 to 100 for emitting. Each stage stops early when cancellation is pending.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;

using Telvinia.TE.Forms;

namespace Rtf
{
    internal class TranslationsRTfTable : ParaGraph
    {
        //main storage
        protected internal const int _minimalColWidth = 72;
        /// <summary>
        /// Index 0 is always the header row, and index i holds grid row rowMap[i].
        /// </summary>
        protected Row[] _children;


        //dgv ist needed here to get some styles
        protected CnPDataGridView dgv;
        /// <summary>
        /// Holds one entry per grid column in column order, so a column's Index is also its
        /// position here; each value is the column's culture or null.
        /// </summary>
        List<KeyValuePair<DataGridViewColumn,Cul>> colsWithCult;

        /// <summary>
        /// Captured once in the constructor and used as the cell source in createRows.
        /// </summary>
        readonly DataGridViewSelectedCellCollection cellcoll;
        protected InlCellFormat[] cellStyles;
        /// <summary>
        /// colMap lists the grid indexes of the visible columns in the selected range; RevColMap
        /// maps a grid column index back to its table column, or to int.MinValue when that column
        /// is not in the table.
        /// </summary>
        int[] colMap;
        int[] RevColMap;


        /// <summary>
        /// Holds the sorted, distinct selected grid rows, with int.MinValue in slot 0 for the
        /// header; revRowMap is its inverse for slots 1 and up.
        /// </summary>
        int[] rowMap;

        int colCount;
        int effColCount;
        int firstRow;
        int colMin;
        int colMax;
        Dictionary<int, int> revRowMap;

        protected internal override void emitChildren(StreamWriter w)
        {
            var ttl = children.Count();
            var rn = 1;
            foreach (BaseElement item in children)
            {
                if (bwCancelled)
                    return;
                item.emit(w);
                // Maps emission onto 80 to 100; with 4 rows, for example, progress goes 85, 90,
                // 95, 100.
                setBW(80 + (20 * rn++) / ttl);

            }
        }

        protected internal override void linkHeaderData(ManageSet mgs)
        {
            var ttl = children.Count();
            var rn = 1;
            if (children != null)
            {
                foreach (BaseElement item in children)
                {
                    if (bwCancelled)
                        return;
                    // Only BodyElement children take part in linking, with progress running from
                    // 60 to 80.
                    if (item is BodyElement)
                        (item as BodyElement).linkHeaderData(mgs);
                    setBW(60 + (20 * rn++) / ttl);
                }
            }
        }


        protected internal override bool mustHaveChildren => true;
        protected internal override InlineFormat Format { get => base.Format; protected set => base.Format = value; }
        protected internal override IEnumerable<BaseElement> children
        {
            get
            {
                return _children.Cast<BaseElement>();
            }
            protected set
            {
                _children = value.Cast<Row>().ToArray();
            }
        }



        protected virtual void setCellStyles(ManageSet mgs)
        {
            bool rowColor = true;

            // The font and the stripe, text and header colors are registered first, and the
            // returned values are later used as indexes into the color list.
            mgs.font_m.registerByHandle(new FontTableEntry(dgv.DefaultCellStyle.Font));
            int rowColOdd = mgs.color_m.registerByHandle(new ColorTableEntry(dgv.DefaultCellStyle.BackColor));
            int rowColEven = mgs.color_m.registerByHandle(new ColorTableEntry(dgv.AlternatingRowsDefaultCellStyle.BackColor));
            int text_Color = mgs.color_m.registerByHandle(new ColorTableEntry(dgv.DefaultCellStyle.ForeColor));
            int hdrBackcColor = mgs.color_m.registerByHandle(new ColorTableEntry(Color.LightGray));

            int i = -1;
            foreach (var item in _children)
            {
                if (bwCancelled)
                    return;
                i++;
                // The flag is toggled before use, so the header takes the first toggle, row 1 gets
                // rowColOdd, row 2 gets rowColEven, and so on.
                rowColor = !rowColor;
                // Each row receives its own clones, so per-row colors never touch the shared
                // cellStyles.
                var dcopy = cellStyles
                    .Select(p => ((InlCellFormat)p.Clone())).ToArray();
                // The header row has no grid row behind it (its dgvIndex is int.MinValue), so only
                // data rows raise the formatting event.
                if (i != 0)
                {
                    for (int j = 0; j < colMap.Count(); j++)
                    {
                        //caution! any changed colstyle will be added as a new resource even if the base style has not been changed
                        DataGridViewCellStyle DGVCS = new DataGridViewCellStyle();
                        // Raises the grid's CellFormatting with a fresh style, so any back color
                        // chosen by a handler can be read from DGVCS afterwards.
                        dgv.RaiseCellFormatEvent(new DataGridViewCellFormattingEventArgs(colsWithCult[colMap[j]].Key.Index, item.dgvIndex, dgv.Rows[item.dgvIndex].Cells[colsWithCult[colMap[j]].Key.Index].Value, typeof(String), DGVCS));
                        dcopy[j].CellBackCol = rowColor ? rowColOdd : rowColEven;
                        // A back color that differs from both stripes and is not empty gets
                        // registered, and it overrides the stripe for that cell only.
                        if (!(DGVCS.BackColor == mgs.color_m.list[rowColOdd].col) &&
                            !(DGVCS.BackColor == mgs.color_m.list[rowColEven].col) &&
                            !(DGVCS.BackColor == Color.Empty))
                            dcopy[j].CellBackCol = mgs.color_m.registerByHandle(new ColorTableEntry(DGVCS.BackColor));
                    }
                    (item)._tbldef = new TblDef(cs: dcopy, index: i);
                }
                else
                {
                    foreach (var ist in dcopy)
                    {
                        // Every header cell gets the light gray registered above, and the header
                        // TblDef is then flagged isHeader.
                        ist.CellBackCol = hdrBackcColor;
                    }
                    (item)._tbldef = new TblDef(cs: dcopy, index: i);
                    (_children[0].Format as TblDef).isHeader = true;
                }


            }
        }

        protected virtual void setParaStyles(ManageSet mgs)
        {
            // A single format instance with intbl set is handed to every row, and from there to
            // every cell.
            InlTextParaFormat itpf = new InlTextParaFormat() { intbl = true };
            foreach (var item in _children)
            {
                item.setChildParaStyle(itpf);
            }
        }

        /// <summary>
        /// Order matters: the column boundaries must exist before setCellStyles clones them, and
        /// languages are set last. Each step is skipped once cancellation is pending, but progress
        /// still ends at 60.
        /// </summary>
        protected internal override void createHeaderData(ManageSet mgs)
        {
            if (!bwCancelled)
            {
                setBW(30);
                createDefaultRowStyle();
            }
            if (!bwCancelled)
            {
                setBW(35);
                setCellStyles(mgs);
            }
            if (!bwCancelled)
            {
                setBW(40);
                setParaStyles(mgs);
            }
            if (!bwCancelled)
            {
                setBW(45);
                base.createHeaderData(mgs);
            }
            if (!bwCancelled)
            {
                setBW(50);
                adjustRowStyle();
            }
            setBW(60);
        }

        PrgSinkIF bw { get; }
        public bool hasBW => (bw != null);

        /// <summary>
        /// Always false when there is no progress sink, so every stage then runs to completion.
        /// </summary>
        public bool bwCancelled => hasBW && bw.CancellationPending;
              

        public void setBW(int i)
        {
            if (hasBW)
                bw.Index = i;
        }

        private List<DataGridViewColumn> cols => colsWithCult.Select(p => p.Key).ToList();

        protected void createTableMetrics()
        {

            var CC = dgv.SelectedCells;

            // The bounds start from the extreme values, so the first selected cell sets all four.
            firstRow = int.MaxValue;
            int lastrow = int.MinValue;
            colMin = firstRow;
            colMax = lastrow;
            var rowlist = new List<int>();
            var collist = new List<int>();
            foreach (DataGridViewCell c in CC)
            {
                firstRow = Math.Min(firstRow, c.RowIndex);
                lastrow = Math.Max(lastrow, c.RowIndex);
                colMin = Math.Min(colMin, c.ColumnIndex);
                colMax = Math.Max(colMax, c.ColumnIndex);
                // A row with several selected cells is recorded only once.
                if (!rowlist.Contains(c.RowIndex))
                    rowlist.Add(c.RowIndex);
            }


            colCount = colMax - colMin + 1;
            // Every visible column between the leftmost and rightmost selected column is included,
            // even if none of its cells is selected. For example, a selection in columns 2 to 5
            // with column 3 hidden gives colMap [2,4,5] and RevColMap[4] = 1.
            colMap = dgv.Columns.Cast<DataGridViewColumn>().Where(p => p.Index >= colMin && p.Index < colMax + 1).Where(
                    p => p.Visible).Select(q => q.Index).ToArray();
            RevColMap = new int[dgv.Columns.Count];
            for (int i = 0; i < RevColMap.Length; i++)
            {
                RevColMap[i] = int.MinValue;
            }
            for (int i = 0; i < colMap.Length; i++)
            {
                RevColMap[colMap[i]] = i;
            }
            effColCount = colMap.Length;//is also count of visible cols!

            // int.MinValue sorts first, so the header takes slot 0; for example, selected rows 7
            // and 3 give rowMap [MinValue,3,7] and revRowMap {3→1, 7→2}.
            rowlist.Add(int.MinValue);//add this artifical headerrow index
            rowlist.Sort();
            rowMap = rowlist.ToArray();
            revRowMap = new Dictionary<int, int>(rowMap.Length);
            for (int i = 1; i < rowMap.Length; i++)
            {//skips the firt item=system,virtual
                revRowMap.Add(rowMap[i], i);

            }

            setBW(3);
        }

        protected void createRows()
        {
            //table will be build row wise; 
            //construction of the cells shall have no sideeffects (constructors)

            int total = cellcoll.Count;
            int count = 0;
            _children = new Row[rowMap.Length];
            //1)first get propertys of the header collumn
            // header column is also the beginning of each row
            Cell[] hdrCells = new Cell[colMap.Length];
            for (int i = 0; i < colMap.Length; i++)
            {
                hdrCells[i] = new TranslationsRtfCell(dgv.Columns[colMap[i]]);
            }
            _children[0] = new Row(int.MinValue, 0, hdrCells);
            setBW(5);
            #region construction
            //2)then go through the dgv -> find cells and put them in the _tbl
            //a)to build empty rows
            for (int i = 1; i < rowMap.Length; i++)
            {
                if (bwCancelled)
                    break;
                Cell[] c = new Cell[colMap.Length];
                //fill the rows with empty cells, then replace these where neded
                for (int j = 0; j < colMap.Length; j++)
                {
                    // Every slot starts empty, so unselected cells inside a selected row still
                    // produce a cell.
                    c[j] = Cell.Empty;
                }
                _children[i] = new Row(rowMap[i], i, c);
            }
            setBW(7);
            //b)attach the cells
            if (!bwCancelled)
                foreach (DataGridViewCell c in cellcoll)
                {
                    if (bwCancelled)
                        break;
                    setBW(7 + (28 * count++) / total);
                    // Cells in hidden columns are skipped, because RevColMap has no table column
                    // for them.
                    if (c.OwningColumn.Visible)
                    {
                        Cell newCell = new TranslationsRtfCell(c, dgv);
                        // Placement goes through revRowMap and RevColMap, so the order of the
                        // selection does not matter.
                        _children[revRowMap[c.RowIndex]].setCell(newCell, RevColMap[c.ColumnIndex]);
                    }
                }
            #endregion
            setBW(35);
        }
        protected void createDefaultRowStyle()
        {

            int[] lCollWidth = new int[colMap.Length];
            cellStyles = new InlCellFormat[colMap.Length];
            double tblWidthPx = 0d;
            for (int i = 0; i < lCollWidth.Length; i++)
            {
                // Each column counts at least 72 pixels; for example, widths 100 and 50 become 100
                // and 72, a table 172 pixels wide.
                tblWidthPx += lCollWidth[i] = Math.Max(dgv.Columns[colMap[i]].Width, _minimalColWidth);
            }

            double tblWidthTw;
            double tblWidthPaperTw;

            // dgv size set had caused problems with RTF rendering ms-wordpaper
            tblWidthTw = 8640;

            // The target width is the smaller of 8640 twips and the table's own pixel width
            // converted to twips, and factor converts pixels to twips at that scale.
            tblWidthPaperTw = PaperConsts.PIXEL_TO_TWIPS(tblWidthPx);
            double factor = 1d * Math.Min(tblWidthTw, tblWidthPaperTw) / tblWidthPx;

            tblWidthPx = 0d;
            for (int i = 0; i < lCollWidth.Length; i++)
            {
                // The boundaries are cumulative right edges taken from the running total, so
                // rounding errors do not build up. Continuing the example, when 172 pixels convert
                // to more than 8640 twips, factor is 8640/172 and the edges are 5023 and 8640.
                tblWidthPx += lCollWidth[i] * factor;
                cellStyles[i] = new InlCellFormat(Convert.ToInt32(tblWidthPx));
            }

        }

        private void createDefaultStyles(CnPDataGridView dgv)
        {
            colsWithCult = new List<KeyValuePair<DataGridViewColumn, Cul>>();
            for (int k = 0; k < dgv.Columns.Count; k++)
            {
                colsWithCult.Add(new KeyValuePair<DataGridViewColumn, Cul>(dgv.Columns[k], null));
            }

            //find cult from columns
            for (int i = 0; i < colsWithCult.Count; i++)
            {
                // Only TETextBoxColumn columns receive a culture; other columns keep null and are
                // skipped by adjustRowStyle.
                if (cols[i] is TETextBoxColumn)
                {
                    string[] sa = (cols[i] as TETextBoxColumn).Name.Split('|').ToArray();
                    // A name like "txt|fr-FR" takes its culture from the second part, while a
                    // first part other than "txt" gets de-DE.
                    if ((sa?.FirstOrDefault() ?? "").Equals("txt"))
                    {
                        try
                        {
                            colsWithCult[i] = new KeyValuePair<DataGridViewColumn, Cul>(colsWithCult[i].Key,
                                CulFac.FromIETF(sa[1], false)
                                );

                        }
                        catch (ArgumentException)
                        {
                            // A culture code in the name that FromIETF rejects with
                            // ArgumentException falls back to de-DE.
                            colsWithCult[i] = new KeyValuePair<DataGridViewColumn, Cul>(colsWithCult[i].Key,
                                CulFac.FromIETF("de-DE", false)
                                );
                        }
                    }

                    else
                    {
                        colsWithCult[i] = new KeyValuePair<DataGridViewColumn, Cul>(colsWithCult[i].Key,
                                CulFac.FromIETF("de-DE", false)
                                );
                    }
                }
            }
            setBW(40);
        }
        protected void adjustRowStyle()
        {
            // apply style to dgv cell elms of paragraphs
            foreach (KeyValuePair<DataGridViewColumn, Cul> cf in colsWithCult)
            {

                // Columns without a culture, or outside the table (negative RevColMap), are left
                // alone.
                if (!(cf.Value == null) && RevColMap[cf.Key.Index] >= 0)
                {

                    // Collects that column's cell in every row, header included, and takes the
                    // cell's children whose type is exactly TextPara.
                    foreach (TextPara ctop in _children.Select(
                        p => p.children.ToArray()[RevColMap[cf.Key.Index]] as Cell).SelectMany(p => p.children.Where(q => q.GetType() == typeof(TextPara))))
                    {

                        foreach (TextNode ctnc in ctop.children)//foreach char
                        {
                            // Each character run with an InlCharFormat gets the culture's LCID as
                            // its language.
                            if ((ctnc.Format) is InlCharFormat)
                                (ctnc.Format as InlCharFormat).lang = cf.Value.LCID;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// bw may be null. The construction steps run in order and stop at the first pending
        /// cancellation, which leaves the later structures unset.
        /// </summary>
        internal TranslationsRTfTable(CnPDataGridView dgv, PrgSinkIF bw)
        {
            this.bw = bw;

            this.dgv = dgv;
            cellcoll = dgv.SelectedCells;
            setBW(1);
            if (!bwCancelled)
                createTableMetrics();
            if (!bwCancelled)
                createRows();
            if (!bwCancelled)
                createDefaultStyles(dgv);
        }
    }
}
