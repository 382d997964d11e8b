/*
 * Shows the revision history of the row selected in the translation grid. Update stores the
 * selected cell and restarts an updaterManager. When the manager fires and disUpdate allows it,
 * hElapsed reads the row's id and its source and target texts and starts the Updater worker. The
 * worker's hWrk queries DB_.GetRevisionHistory, and hFin adds one grid row per revision.
 * Double-clicking a target-text cell sends that text and its content type back through Notify.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.UIForms.TE;
using Telvinia.TE.Forms;
using Telvinia.Resources;


namespace Telvinia.TE.Client
{
	public class WindowRevisionContext : Window
	{
		#region Init

		private readonly CnPDataGridView dgv_rc;
		/// <summary>
		/// The translation-grid cell whose row is queried; null until a DgvrSelected message
		/// supplies a cell of "dgvTranslation".
		/// </summary>
		private DataGridViewCell cell_ = null;

		private readonly Updater<object[], List<TranslationRevision> >          worker;
		private readonly updaterManager<object[], List<TranslationRevision> >   manager;

		public WindowRevisionContext(SessionIF session):
			base(session, "WindowRevisionContext")
		{
			DockAreas = DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.Float;
			Icon = Resources.Resources.IconWindowTerminology;
			Name = "WindowRevisionContext";
			TabText = "WindowRevisionContext";
			Text = "WindowRevisionContext";

			// DataGridView for Source, Target and revision details
			dgv_rc = new CnPDataGridView();

			dgv_rc.AllowUserToAddRows = false;
			dgv_rc.AllowUserToDeleteRows = false;
			dgv_rc.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dgv_rc.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgv_rc.Dock = DockStyle.Fill;
			dgv_rc.RowHeadersVisible = false;
			dgv_rc.TabIndex = 0;

			dgv_rc.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dgv_rc.AlternatingRowsDefaultCellStyle.BackColor = SystemColors.Control;
			dgv_rc.DefaultCellStyle.WrapMode = DataGridViewTriState.True;

			dgv_rc.DataError += Statics.HandleDataError;
			dgv_rc.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;

			dgv_rc.DoubleClick += HandleDoubleClick;

			Controls.Add(dgv_rc);

			// The worker is wired to hWrk for the query and to hFin and hErr, which take the
			// revision list or an exception.
			worker = new Updater<object[], List<TranslationRevision> >(hWrk, hFin, hErr);

			// The lambda holds the manager back whenever disUpdate reports the window undocked, no
			// usable cell, or no data source.
			manager = new updaterManager<object[], List<TranslationRevision> >(this, UpdateSelf, noDockPanel, () => !disUpdate(), worker);
		}

		#endregion

		#region Properties

		public override bool CanActivate => false;

		public override ContextTypes ContextTypes => ContextTypes.None;
		#endregion

		#region Language
		protected override void UpdateLanguage() { }
		#endregion

		#region Control

		/// <summary>
		/// The order of these column calls sets the layout that hFin's nine-value rows fill by
		/// position: flag, source, flag, target, revision, revision text, user, date and content
		/// type.
		/// </summary>
		private void InitializeGrid(FontPair fp)
		{
			dgv_rc.Rows.Clear();
			dgv_rc.Columns.Clear();

			ExtDGVColumnAdding.AddImgCol(dgv_rc, "sourceculture");
			ExtDGVColumnAdding.AddTeBoxCol(dgv_rc, SrcCul, fp.Src);

			ExtDGVColumnAdding.AddImgCol(dgv_rc, "targetculture");
			ExtDGVColumnAdding.AddTeBoxCol(dgv_rc, TgtCul, fp.Tgt);

			ExtDGVColumnAdding.AddTMCCol(dgv_rc, "revision", ExLngTxts.ExlngDefTxt("WindowRevisionContext.ColumnRevision"), 40, DataGridViewTriState.False, true);
			ExtDGVColumnAdding.AddTMCCol(dgv_rc, "revisiontext", ExLngTxts.ExlngDefTxt("WindowRevisionContext.ColumnRevisionText"), 150, DataGridViewTriState.False, true);
			ExtDGVColumnAdding.AddTMCCol(dgv_rc, "createuser", ExLngTxts.ExlngDefTxt("WindowRevisionContext.ColumnCreateUser"), 40, DataGridViewTriState.False, true);
			ExtDGVColumnAdding.AddTMCCol(dgv_rc, "createdate", ExLngTxts.ExlngDefTxt("WindowRevisionContext.ColumnCreateDate"), 120, DataGridViewTriState.False, true);
			ExtDGVColumnAdding.AddTMCCol(dgv_rc, "contenttype", "contenttype", 80, DataGridViewTriState.False, false);

		}

		private void HandleDoubleClick(object sender, EventArgs e)
		{

			// The cursor position is used because DoubleClick's EventArgs carry no coordinates.
			Point p = dgv_rc.PointToClient(System.Windows.Forms.Cursor.Position);
			DataGridView.HitTestInfo hit = dgv_rc.HitTest(p.X, p.Y);

			// Only the target-text column, named "txt|" plus the target culture name, triggers a
			// notification; the text and content type are read from the current cell's row.
			if (hit.Type == DataGridViewHitTestType.Cell && dgv_rc.Columns[hit.ColumnIndex].Name.Equals("txt|" + TgtCul.Name))
			{
				var ctype = dgv_rc["contenttype", dgv_rc.CurrentCell.RowIndex].FormattedValue.toContentType();
				Notify(WindowInfo.RevContextSelected, dgv_rc.CurrentCell.Value.ToString(), ctype);
			}

		}
		#endregion

		#region Timer and Update
		/// <summary>
		/// Returns true to block an update, for example when the stored cell has RowIndex -1 or
		/// when no data source is open.
		/// </summary>
		private bool disUpdate() => IsUndocked() || cell_ == null || cell_.RowIndex < 0 || cell_.ColumnIndex < 0 || !hasDS;

		private void hElapsed()
		{
			try
			{
				if (DB_ == null) return;

				// Rows are cleared before the worker starts, so hFin appends to an empty grid.
				dgv_rc.Rows.Clear();

				int id           = (int)cell_.DataGridView["id", cell_.RowIndex].Value;

				string srcText   = cell_.DataGridView[SrcCul.ColNameText, cell_.RowIndex].Value.ToString();
				string tgtText   = cell_.DataGridView[TgtCul.ColNameText, cell_.RowIndex].Value.ToString();
				// hWrk casts these arguments by position, so this order must match the indices
				// used there.
				worker.RunWorkerAsync(new object[] {id, SrcCul, srcText, TgtCul, tgtText});
			}
			catch (Exception) { }
		}

		private  List<TranslationRevision > hWrk(object[] args, PrgSinkIF bw)
		{
			return (List<TranslationRevision>)DB_.GetRevisionHistory((int)args[0],(Cul)args[1],(string)args[2], (Cul)args[3], (string)args[4]);

		}

		/// <summary>
		/// Runs when the manager fires; it checks disUpdate again because the selection or docking
		/// may have changed since the start.
		/// </summary>
		private void UpdateSelf()
		{
			if (disUpdate()) return;

			hElapsed();
		}

		private void hErr(Exception x)
		{
			dgv_rc.Rows.Clear();
			// The grid is replaced with a single row that holds 0, a null and the exception
			// message in its first three cells.
			dgv_rc.Rows.Add(new object[] { 0, null, x.Message});
		}

		private void hFin(List<TranslationRevision> revs)
		{
			try
			{
				if (revs != null)
				{
					foreach (TranslationRevision rev in revs)
					{
						dgv_rc.Rows.Add(new object[]
						{
							SrcCul.FlagStr2.GetNationalFlag(), rev.SourceText,
							TgtCul.FlagStr2.GetNationalFlag(), rev.TargetText,
							rev.Revision, rev.RevisionText, rev.Username, rev.Date, rev.ContentType.ToString()
						});
					}
				}
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// When the window is not hidden, the manager is stopped and any pending worker run is
		/// cancelled before the manager restarts, so only the latest selection is queried.
		/// </summary>
		private void StartUpdateTimer()
		{
			if (DockState != DockState.Hidden)
			{
				manager.Stop();
				worker.CancelAsync();
				manager.Start();
			}
		}

		public void StopTimer()
		{
			manager.Stop();
			worker.CancelAsync();
		}

		public override void Update(string name, WindowInfo info, params object[] data)
		{
			switch (info)
			{
				case WindowInfo.Open:
				case WindowInfo.NewSession:
				case WindowInfo.OnEndOpeningDataSource:
					// With an open data source, the columns are rebuilt with fonts for the
					// effective cultures and a refresh starts; without one, the grid is hidden.
					if (hasDS)
					{
						InitializeGrid(Ini_.Cols.BuildIniFontPair(EffCuls));
						dgv_rc.Visible = true;
						StartUpdateTimer();
					}
					else
					{
						dgv_rc.Visible = false;
					}
					break;

				case WindowInfo.CellSelected:
					StartUpdateTimer();
					break;
				case WindowInfo.DgvrSelected:
					// data[1] holds the cell; only a cell of "dgvTranslation" that differs from
					// the stored one replaces cell_ and restarts the timer.
					if (data[1] != null && ((DataGridViewCell)data[1]).DataGridView.Name == "dgvTranslation" && (data[1] as DataGridViewCell) != cell_)
					{
						cell_ = (DataGridViewCell)data[1];
						StartUpdateTimer();
					}
					break;
				case WindowInfo.ViewSele:
					// The grid stays visible only when the first data item is a WindowTranslation.
					if (data != null && data.Length > 0)
						dgv_rc.Visible = data[0] is WindowTranslation ? true : false;
					else
						dgv_rc.Visible = false;
					break;
				}
		}
		#endregion
	}
}
