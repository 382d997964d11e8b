/*
 * Base of the dialogs that pick one database (translation, terminology, translation memory) from a
 * grid of metadata. The subclass supplies the grid (createFiller), fills it (refresh) and names the
 * columns a filter may use (FilterCols); this form holds the filter row (text, column, "begins
 * with"), a refresh button and OK/Cancel. Every change of the filter row raises evFilterChg with
 * the new Filter. Up, Down, PageUp and PageDown in the filter box go to hUpDnKeys.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
    public abstract class frmSelectDB : Form
    {
        private readonly TextBox txtFilter;
        private readonly ComboBox cbxFilterCol;
        private readonly CheckBox chkBegin;
        private readonly Button btnRefresh, btnOK, btnCancel;

        /// <param name="begin">initial state of "begins with": the filter text must start the value</param>
        protected frmSelectDB(bool begin)
        {
            txtFilter = new TextBox { Name = "txtFilter", Width = 250 };
            cbxFilterCol = new ComboBox { Name = "cbxFilterCol", DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            chkBegin = new CheckBox { Name = "chkBegin", Text = "chkBegin", Checked = begin, AutoSize = true };
            btnRefresh = new Button { Name = "btnRefresh", Text = "btnRefresh", AutoSize = true };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };

            var top = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, WrapContents = false };
            top.Controls.AddRange(new Control[] { txtFilter, cbxFilterCol, chkBegin, btnRefresh });
            var bottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            bottom.Controls.AddRange(new Control[] { btnCancel, btnOK });

            Control filler = createFiller();
            filler.Dock = DockStyle.Fill;
            Controls.Add(filler);
            Controls.Add(top);
            Controls.Add(bottom);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimumSize = new Size(400, 300);

            cbxFilterCol.Items.AddRange(FilterCols.ToArray());
            if (cbxFilterCol.Items.Count > 0)
                cbxFilterCol.SelectedIndex = 0;

            txtFilter.TextChanged += (o, e) => evFilterChg?.Invoke();
            cbxFilterCol.SelectedIndexChanged += (o, e) => evFilterChg?.Invoke();
            chkBegin.CheckedChanged += (o, e) => evFilterChg?.Invoke();
            txtFilter.KeyDown += (o, e) => e.Handled = hUpDnKeys(e.KeyCode);
            btnRefresh.Click += (o, e) => refresh();
        }

        /// <summary>the grid that shows the databases</summary>
        protected abstract Control createFiller();

        /// <summary>reads the databases into the grid</summary>
        protected abstract void refresh();

        /// <summary>names of the grid columns a filter may use</summary>
        public abstract List<string> FilterCols { get; }

        /// <summary>a row is selected</summary>
        public abstract bool hasItem { get; }

        /// <summary>the dialog was left with OK on a selected row</summary>
        public bool hasResult => DialogResult == DialogResult.OK && hasItem;

        /// <summary>filter text, column and "begins with" as the grid's FilterSet takes them</summary>
        public (string txt, string col, bool begin) Filter => (txtFilter.Text, cbxFilterCol.SelectedItem as string, chkBegin.Checked);

        public event Action evFilterChg;

        /// <summary>
        /// Aktualisieren der Texte welche von LngTxts kommen
        /// </summary>
        public virtual void Localize2()
        {
            ExLngTxts.LocalizeControl(this);
        }

        /// <summary>a navigation key pressed in the filter box; true when handled</summary>
        protected virtual bool hUpDnKeys(Keys k) => false;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Localize2();
            txtFilter.Focus();
        }
    }
}
