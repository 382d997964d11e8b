/*
 * Extension methods on DataGridView that each build one column and append it to the end of
 * Columns. Columns are plain text, image, custom-flag or TETextBoxColumn. They are set up from
 * explicit arguments or from a ColDef (name, display text, read-only, visibility, type, width).
 * Only AddTMCCol returns the column it made. The TE text columns take their font from IniObject,
 * where SINGLEFONT picks the target culture's font over the column's own.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using Telvinia.TE.Forms;
using Telvinia.Data.Base;
using System.ComponentModel;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public static class ExtDGVColumnAdding
    {
        //////////////////////////////////////////////////////////////////////////////////////

        #region TM + images
        public static DataGridViewColumn AddTMCCol(
            this DataGridView dgv, string key, string head, int w,
            DataGridViewTriState wrap = DataGridViewTriState.NotSet, bool vis = true
            )
        {
            // Columns.Add with a name and header creates a text box column, which is then found by
            // that name for each setting.
            dgv.Columns.Add(key, head);
            dgv.Columns[key].ReadOnly = true;
            // AutoSizeMode None keeps the column at exactly w; wrap left NotSet takes the grid's
            // own wrap setting.
            dgv.Columns[key].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            dgv.Columns[key].DefaultCellStyle.WrapMode = wrap;
            dgv.Columns[key].Width = w;
            dgv.Columns[key].Visible = vis;
            return dgv.Columns[key];
        }

        /// <summary>
        /// Empty header, visible, and no value type.
        /// </summary>
        public static void AddImgCol(this DataGridView dgv, string name) => AddImgCol(dgv, name, "", true);

        public static void AddImgCol(this DataGridView dgv, string name, string head, bool vis, Type t = null)
        {
            DataGridViewImageColumn imgCol = new DataGridViewImageColumn();
            imgCol.Name = name;
            imgCol.HeaderText = head;
            imgCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            // Programmatic: a header click does not sort by itself, so the grid's code must sort
            // and set the glyph.
            imgCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            imgCol.Width = 20;
            imgCol.Visible = vis;
            // A null t leaves the value type unset.
            imgCol.ValueType = t;
            imgCol.Resizable = DataGridViewTriState.False;
            dgv.Columns.Add(imgCol);
        }

        public static void AddTxtColSourcFile(this DataGridView dgv)
        {
            DataGridViewTextBoxColumn source = new DataGridViewTextBoxColumn();
            {
                source.Name = "sourcefilename";
                source.HeaderText = "Source";
                source.ReadOnly = true;
                source.Visible = true;
                source.ValueType = typeof(string);
                // A Fill column shares leftover width by weight: against one weight-10 comparison
                // column it gets two thirds.
                source.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                source.SortMode = DataGridViewColumnSortMode.Programmatic;
                source.FillWeight = 20;
            }
            dgv.Columns.Add(source);
        }
        public static void AddImgColFlags(this DataGridView dgv, string name)
        {
            CustomflagsDataGridViewColumn cdgv = new CustomflagsDataGridViewColumn();

            cdgv.Name = name;
            cdgv.HeaderText = "";
            // Editable; the stored value must parse as a long for any flag to paint.
            cdgv.ReadOnly = false;
            cdgv.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            cdgv.SortMode = DataGridViewColumnSortMode.NotSortable;
            cdgv.Resizable = DataGridViewTriState.False;

            dgv.Columns.Add(cdgv);
        }


        #endregion

        /////////////////////////////////////////////////////////////////////////////////////

        #region term text column
        public static void AddDefWinTM(this DataGridView dgv, ColDef colDef)
        {
            DataGridViewTextBoxColumn newCol = new DataGridViewTextBoxColumn();
            newCol.Name = colDef.Name;
            newCol.HeaderText = colDef.Display;
            newCol.ReadOnly = colDef.ReadOnly;
            // Hidden only for Never, whatever the view. AddDefWinTrn instead asks
            // isVisible(detailView).
            newCol.Visible = (colDef.cdVis != ColDefVis.Never);
            newCol.ValueType = colDef.Typ;
            // Binds to the data source member with the same name as the column.
            newCol.DataPropertyName = colDef.Name;
            dgv.Columns.Add(newCol);
        }
        public static void AddDefWinTrn(this DataGridView dgv,
            string name, ColDef colDef, bool detailView, DataGridViewTriState s = DataGridViewTriState.True
            )
        {
            DataGridViewTextBoxColumn newCol = new DataGridViewTextBoxColumn();
            newCol.Name = name;
            newCol.HeaderText = colDef.Display;
            newCol.ReadOnly = colDef.ReadOnly;
            newCol.Visible = colDef.isVisible(detailView);
            newCol.ValueType = colDef.Typ;
            newCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            newCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            // s decides whether the user may resize the column; the default True allows it.
            newCol.Resizable = s;
            newCol.Width = colDef.Width;
            dgv.Columns.Add(newCol);
        }


        public static void AddDefWinCompr(this DataGridView dgv, string name, ColDef colDef)
        {
            DataGridViewColumn newCol = new DataGridViewTextBoxColumn();
            newCol.Name = name;
            newCol.HeaderText = colDef.Display;
            // Always read-only, whatever ColDef.ReadOnly says.
            newCol.ReadOnly = true;
            newCol.Visible = (colDef.cdVis != ColDefVis.Never);
            newCol.ValueType = colDef.Typ;
            newCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            newCol.SortMode = DataGridViewColumnSortMode.Programmatic;
            newCol.FillWeight = 10;
            dgv.Columns.Add(newCol);
        }



        #endregion

        /////////////////////////////////////////////////////////////////////////////////

        #region TE Columns
        public static void AddTeBoxCol(this DataGridView dgv, Cul c, Font f)
        {
            TETextBoxColumn tbc = new TETextBoxColumn(
                c.ColNameText,
                c.DisplayName,
                true, true);
            tbc.DefaultCellStyle.Font = f;
            dgv.Columns.Add(tbc);
        }

        public static void AddTeBoxTrnWT(this DataGridView dgv, ColDef colDef, bool vis)
        {
            TETextBoxColumn tbc = new TETextBoxColumn(
                colDef.Name, colDef.Display, colDef.ReadOnly, true);
            tbc.Visible = vis;
            // The ColDef width sets only the minimum here, not the starting width.
            tbc.MinimumWidth = colDef.Width;
            tbc.ValueType = colDef.Typ;
            dgv.Columns.Add(tbc);
        }

        public static void AddTeBoxCol(this DataGridView dgv, string name)
        {
            TETextBoxColumn tbc = new TETextBoxColumn(
                name, 
                name,
                /*ro*/ true,
                /*vis*/ false
                );
            // Columns added by name alone take string values and are at least 40 pixels wide.
            tbc.MinimumWidth = 40;
            tbc.ValueType = typeof(string);
            dgv.Columns.Add(tbc);
        }

        ///<summary>adding TE columns with fonts based on the customer setting</summary>
        public static void AddTeBoxColTMTxt(this DataGridView dgv, ColDef colDef, IniObject i, Cul tgtcul)
        {
            // Header text and culture come from ExCol.getColCul by column name, not from
            // colDef.Display.
            Cul c = ExCol.getColCul(colDef.Name);
            TETextBoxColumn tbc = new TETextBoxColumn(colDef.Name, c.DisplayName, true, false);
            tbc.DataPropertyName = colDef.Name;
            // With SINGLEFONT every such column shares the target culture's font; otherwise each
            // uses its own culture's font.
            tbc.DefaultCellStyle.Font = i.Cols.BuildIniFont(i.Display.SINGLEFONT ? tgtcul : c) ;
            tbc.ValueType = colDef.Typ;
            dgv.Columns.Add(tbc);
        }

        public static void AddTeBoxColTMSource(this DataGridView dgv, ColDef colDef, IniObject i, CulPair cp)
        {
            TETextBoxColumn tbc = new TETextBoxColumn(colDef.Name, colDef.Display, true, false) ;
            tbc.DataPropertyName = colDef.Name;
            // With SINGLEFONT the source column also uses the target font, so both sides look
            // alike.
            var cul = i.Display.SINGLEFONT ? cp.Tgt : cp.Src;
            tbc.DefaultCellStyle.Font = i.Cols.BuildIniFont(cul);
            tbc.ValueType = colDef.Typ;
            dgv.Columns.Add(tbc);
        }

        #endregion
    }
}
