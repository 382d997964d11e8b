/*
 * Base class for data sources backed by the first sheet of a spreadsheet. A subclass supplies the
 * workbook through setWB, which caches the row count used by loadRows and GetTextCount. The
 * subclass also implements loadRow and saveRow for single rows, while saveRows walks the table and
 * hands over only the changed rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Spreadsheet;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
    public abstract class DSXLX<S> : FileDataSource where S : SpreadSheetBase
    {
        protected abstract int lrsColCount();
        public DSXLX(string fn, string key, ApplicationType app, Telvinia.Data.Base.FileType file, int culs, bool canadd, bool canfont, bool wincc, bool context)
            : base(fn, key, app, file, culs, canadd, canfont, wincc, context)
        {
        }

        protected override void getTrnBWReset(PrgSinkIF ps)
        {
            if (ps != null)
                ps.Reset(sheet0.RowCount - 1);
        }

        protected S workbook { get; private set; }
        /// <summary>
        /// Call this after each load or reload; RowCount0 stays fixed until the next call.
        /// </summary>
        protected void setWB(S s) {
            workbook = s;
            RowCount0 = sheet0.RowCount;
        }

        protected SheetBase sheet0 { get { return workbook.FirstSheet; } }

        protected int RowCount0 { get; private set; }

        protected internal override void loadRows(PrgSinkIF ps)
        {
            int rowi = 0;
           
            // For example, RowCount0 of 10 and FirstLine of 2 give 9 rows, covering sheet rows 2
            // to 10, which rowi numbers 0 to 8.
            ps.Reset(RowCount0 - FirstLine + 1);

            for (int j = 0; j < RowCount0 - FirstLine + 1; j++)
            {
                Tbl.Rows.Add(loadRow(sheet0.GetValues(FirstLine + j,
                   lrsColCount() + 1), rowi++));

                ps.Inc();

            }

        }

        

        /// <summary>
        /// Loops through all rows and calls the saveRow() method on each row.
        /// </summary>
        /// <param name="ps">The progress reporter and cancel</param>
        /// <param name="table">The DataTable containing the translations</param>
        /// <param name="culs">List of cultures to be saved</param>
        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {

            int rowi;
            try
            {
                
                    ps.Reset(table.Rows.Count);

                    // rowi advances for unchanged rows too, so it keeps matching each table row's
                    // position in the sheet.
                    rowi = 0;
                    foreach (DataRow row in table.Rows)
                    {
                        // On cancellation this returns without an error; rows already passed to
                        // saveRow stay written.
                        if (ps.CancellationPending) return;

                        ps.Inc();

                        if (row.getChg())
                        {
                            // clls is passed as null, so saveRow overrides reached from here have
                            // to work from row and rowi alone.
                            saveRow(row, culs, null, rowi);
                        }

                        rowi++;
                    }
                
            }
            catch (Exception)
            {
                // Should be handled in the method one level above
                // to made a cleanup
                throw;
            }
        }

        public override int GetTextCount(PrgSinkIF ps)
        {
            return RowCount0 - FirstLine + 1;
        }
    }
}
