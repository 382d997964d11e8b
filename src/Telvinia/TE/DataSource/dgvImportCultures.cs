/*
 * Grid of the import dialog listing the cultures of the selected files: the culture as written in
 * the file and the effective culture it is imported as. The rows are read on demand from the
 * collection CurCulsG returns (virtual mode; CulCnt is the row count). Choosing another effective
 * culture sets it on that entry, refreshes the icons of the selected files (lstFilesG, updIcon)
 * and rebuilds the language choices (UpdateCultures).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
    public class dgvImportCultures : DataGridView
    {
        private const int COLFILE = 0, COLEFF = 1;

        public dgvImportCultures()
        {
            VirtualMode = true;
            AllowUserToAddRows = AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            EditMode = DataGridViewEditMode.EditOnEnter;
            Columns.Add(new DataGridViewTextBoxColumn { Name = "colCulFile", HeaderText = ExLngTxts.ExlngDefTxt("frmImportFile.dgvColCulture"), ReadOnly = true });
            var colEff = new DataGridViewComboBoxColumn { Name = "colCulEff", HeaderText = ExLngTxts.ExlngDefTxt("frmImportFile.dgvColCulEff"), ValueType = typeof(string) };
            colEff.Items.AddRange(CulList.I.AllCuls.Select(p => p.Name).Where(p => p.Length > 0).Distinct().ToArray());
            Columns.Add(colEff);
            CellValueNeeded += hCVNeed;
            CellValuePushed += hCVPush;
        }

        public Func<CulEntryColl> CurCulsG { get; set; }
        public Func<List<int>> lstFilesG { get; set; }
        public Action<int> updIcon { get; set; }
        public Action UpdateCultures { get; set; }

        /// <summary>number of cultures shown</summary>
        public int CulCnt
        {
            get { return RowCount; }
            set { RowCount = value; Invalidate(); }
        }

        /// <summary>the effective cultures may not be changed</summary>
        public bool CulRO
        {
            get { return Columns[COLEFF].ReadOnly; }
            set { Columns[COLEFF].ReadOnly = value; }
        }

        public void Clear()
        {
            CulCnt = 0;
        }

        private CultureEntry entry(int row)
        {
            var culs = CurCulsG?.Invoke();
            return culs != null && row < culs.Count ? culs[row] : null;
        }

        private void hCVNeed(object sender, DataGridViewCellValueEventArgs e)
        {
            var ce = entry(e.RowIndex);
            if (ce == null)
                return;
            e.Value = e.ColumnIndex == COLFILE ? ce.IntCulStr : ce.Eff.Name;
        }

        private void hCVPush(object sender, DataGridViewCellValueEventArgs e)
        {
            var ce = entry(e.RowIndex);
            if (ce == null || e.ColumnIndex != COLEFF || !(e.Value is string s) || s == ce.Eff.Name)
                return;
            ce.SetEffCul(s);
            foreach (var i in lstFilesG?.Invoke() ?? new List<int>())
                updIcon?.Invoke(i);
            UpdateCultures?.Invoke();
        }
    }
}
