/*
 * Shows the session's loaded translation memory in a virtual-mode grid that asks the row cache
 * (ChcTM_) for each cell value and row height only when it is needed. Update reacts when a data
 * source opens: it works out the menu states from the connection and the user's rights, then calls
 * SetBinding, which builds a new cache, subscribes to its change event and rebuilds the columns
 * and row count. Sorting, filtering and entry removal change the cache first and then resize the
 * grid to match. Where they restore the current cell, they look the entry up again by its id. Menu
 * commands hand their work to ActionsTM and call successTM to rebind and refresh the menus.
 * Clipboard commands act on the current cell or on its open editing control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;


using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Drawing.Text;
using Telvinia.Resources;
using static Telvinia.Resources.LanguageTexts;
using Telvinia.TE.Components.Search;
using Telvinia.TE.DataSource;
using Telvinia.TE.Forms;
using Telvinia.TE.LicenseCheck;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

using Resources = Telvinia.Resources.Resources;

namespace Telvinia.TE.Client
{
	/// <summary>
	/// Document-only docking window over the translation memory. Its commands need a connected TM
	/// and the read right, and the commands that change entries also need the write right.
	/// </summary>
	public class WindowTranslationMemory : WinTrnTMBase
	{
		/// <summary>
		/// Current cell saved by the CommitChanges notification and put back by DiscardChanges.
		/// </summary>
		DataGridViewCell curCellPos;
		readonly ToolStripSeparator mnuTranslationMemorySep1;
		readonly ToolStripSeparator mnuTranslationMemorySep2;
		readonly ToolStripSeparator mnuTranslationMemorySep3;

		readonly ToolStripMenuItem mnuTranslationMemory;

		readonly ToolStripMenuItem mnuTranslationMemoryCreate;
		readonly ToolStripMenuItem mnuTranslationMemorySelect;
		readonly ToolStripMenuItem mnuTranslationMemoryCopy;
		readonly ToolStripMenuItem mnuTranslationMemoryTranslate;
		readonly ToolStripMenuItem mnuTranslationMemoryRemove;
		readonly ToolStripMenuItem mnuTMReload;
		readonly ToolStripMenuItem mnuTranslationMemoryConvertTemporary;

		readonly ToolStripMenuItem mnuTMExport;

		/// <summary>
		/// Column last chosen in the filter dialog. It is the default filter column when the
		/// current cell is not in a filterable column.
		/// </summary>
		protected DataGridViewColumn _lastTextSearchColumn;

		public override void setSearchGrid(frmSearch search)
		{
			search.Grid = dgv_;
		}

		/// <summary>
		/// Returns early when the grid has no current cell or no rows. Only the Find action is
		/// carried out here; for any other action only the cursor changes and is reset.
		/// </summary>
		internal void HandleSearchRequest(object sender, SearchEventArgs args)
		{
			if (!dgv_.Focused)
				dgv_.Focus();
			if (dgv_.CurrentCell == null || dgv_.RowCount < 1)
				return;
			TopLevelControl.Cursor = Cursors.WaitCursor;
			var traverser = new GridTraverser(dgv_, args);
			if (args.Action == SearchAction.Find)
				args.Engine.FindNextAndSelect(traverser, args);
			TopLevelControl.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Index of the sorted column, or -1 when the cache is unsorted; srtdir holds the direction
		/// used with it.
		/// </summary>
		private int srtcoli = -1;
		SortOrderEnum srtdir;
		/// <summary>
		/// Row index under a right-click on a row header, kept only when no rows are selected;
		/// otherwise -1.
		/// </summary>
		private int lastContextMenuHitIndex = -1;
		/// <summary>
		/// VirtualMode means the grid stores no cell values or row heights itself; the
		/// CellValueNeeded and RowHeightInfo handlers read and write them through the cache by
		/// filtered row index.
		/// </summary>
		public WindowTranslationMemory(SessionIF session)
			: base(session, "WindowTranslationMemory")
		{
			dgv_ = new CnPDataGridView();
			dgv_.VirtualMode = true;
			dgv_.ShowCellToolTips = false;
			dgv_.AutoGenerateColumns = false;
			dgv_.AllowUserToAddRows = false;
			dgv_.AllowUserToDeleteRows = false;
			dgv_.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			dgv_.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
			dgv_.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgv_.Dock = DockStyle.Fill;
			dgv_.RowHeadersVisible = true;
			dgv_.TabIndex = 0;
			dgv_.AlternatingRowsDefaultCellStyle.BackColor = ColorTranslator.FromHtml("#CBDCE1");
			dgv_.CellValueNeeded += HandleCellValueNeeded;
			dgv_.RowHeightInfoNeeded += HandleRowHeightInfoNeeded;
			dgv_.RowHeightInfoPushed += HandleRowHeightInfoPushed;
			dgv_.CellValueChanged += HandleCellValueChanged;
			dgv_.ColumnHeaderMouseClick += HandleColumnHeaderMouseClick;
			dgv_.CurrentCellChanged += HandleCurrentCellChanged;
			DockAreas = DockAreas.Document;
			Icon = Resources.Resources.IconWindowTerminology;
			TabText = "WindowTranslationMemory";
			Text = "WindowTranslationMemory";
			Controls.Add(dgv_);

			mnuTranslationMemorySep1 = new ToolStripSeparator();
			mnuTranslationMemorySep2 = new ToolStripSeparator();
			mnuTranslationMemorySep3 = new ToolStripSeparator();

			mnuTranslationMemory = new ToolStripMenuItem("Translation Memory");
			mnuTranslationMemory.Name = "mnuTranslationMemory";

			mnuTranslationMemoryCreate = new ToolStripMenuItem("Create Translation Memory...") {
				Image = Resources.Resources.menu_only_space,
				ImageScaling = ToolStripItemImageScaling.None,
			};
			mnuTranslationMemoryCreate.Name = "mnuTranslationMemoryCreate";
			mnuTranslationMemoryCreate.Click += HandleClickTranslationMemoryCreate;

			mnuTranslationMemorySelect = new ToolStripMenuItem("Select Translation Memory...");
			mnuTranslationMemorySelect.Name = "mnuTranslationMemorySelect";
			mnuTranslationMemorySelect.Click += HandleClickTranslationMemorySelect;

			mnuTranslationMemoryCopy = new ToolStripMenuItem("Copy translations to Translation Memory...");
			mnuTranslationMemoryCopy.Name = "mnuTranslationMemoryCopy";
			mnuTranslationMemoryCopy.Click += HandleClickTranslationMemoryCopy;

			mnuTranslationMemoryTranslate = new ToolStripMenuItem("Translate using translation memory");
			mnuTranslationMemoryTranslate.Name = "mnuTranslationMemoryTranslate";
			mnuTranslationMemoryTranslate.Click += HandleClickTranslationMemoryTranslate;

			mnuTranslationMemoryRemove = new ToolStripMenuItem("Remove translation memory connection");
			mnuTranslationMemoryRemove.Name = "mnuTranslationMemoryRemove";
			mnuTranslationMemoryRemove.Click += hcRemove;

			mnuTMReload = new ToolStripMenuItem("TM erneut laden");
			mnuTMReload.Name = "mnuTMReload";
			mnuTMReload.Click += hcReload;

			mnuTranslationMemoryConvertTemporary = new ToolStripMenuItem("Convert temporary to permanent entries");
			mnuTranslationMemoryConvertTemporary.Name = "mnuTranslationMemoryConvertTemporary";
			mnuTranslationMemoryConvertTemporary.Click += HandleClickTranslationMemoryConvertTemporary;

			mnuTMExport = new ToolStripMenuItem("TMX Export");
			mnuTMExport.Name = "mnuTMExport";
			mnuTMExport.Click += hcExport;

			mnuTranslationMemory.DropDownItems.AddRange(new ToolStripItem[] {
				mnuTranslationMemoryCreate,
				mnuTranslationMemorySelect,
				mnuTranslationMemorySep1,
				mnuTranslationMemoryCopy,
				mnuTranslationMemoryTranslate,
				mnuTranslationMemoryConvertTemporary,
				mnuTranslationMemorySep2,
				mnuTranslationMemoryRemove,
				mnuTMReload,
				mnuTranslationMemorySep3,
				mnuTMExport,
			});

			// All TM items start disabled and stay so until Update or UpdateMenuStates sees a data
			// source.
			mnuTranslationMemoryCopy.Enabled = false;
			mnuTranslationMemoryCreate.Enabled = false;
			mnuTranslationMemoryRemove.Enabled = false;
			mnuTMReload.Enabled = false;
			mnuTranslationMemorySelect.Enabled = false;
			mnuTranslationMemoryTranslate.Enabled = false;
			mnuTranslationMemoryConvertTemporary.Enabled = false;

			DefaultTexts.LocalizeToolstripItem(mnuTranslationMemory, "WindowTranslationMemory");

			// Available hides items, whereas Enabled only greys them: the chained assignment hides
			// the whole group except export unless the program style passes isNetExtOrEnt, and
			// export is shown only for TeEnterprise.
			mnuTranslationMemoryCopy.Available = mnuTranslationMemoryConvertTemporary.Available = mnuTranslationMemorySep3.Available = mnuTranslationMemorySep2.Available = mnuTranslationMemorySep1.Available = mnuTranslationMemoryRemove.Available = mnuTranslationMemoryCreate.Available = mnuTranslationMemorySelect.Available = mnuTMReload.Available =
				LicData.I.ProgramStyle.isNetExtOrEnt();
			mnuTMExport.Available = LicData.I.ProgramStyle == EnumPrgStyle.TeEnterprise;
			ResumeLayout(false);

			CreateTranslationMemoryContextMenu();
		}

		public override bool CanActivate => true;
		public override ContextTypes ContextTypes => ContextTypes.DataSource | ContextTypes.TranslationMemory | ContextTypes.Bilingual;
		/// <summary>
		/// Each command needs the base permission, a connected TM and the read right; cut, delete,
		/// paste and replace also need the write right.
		/// </summary>
		public override bool CanCopy => base.CanCopy && hasTM && Rights.CanReadTranslationMemory;
		public override bool CanCut => base.CanCut && hasTM && Rights.CanReadTranslationMemory && Rights.CanWriteTranslationMemory;
		public override bool CanDelete => base.CanDelete && hasTM && Rights.CanReadTranslationMemory && Rights.CanWriteTranslationMemory;
		public override bool CanFilter => base.CanFilter && hasTM && Rights.CanReadTranslationMemory;
		public override bool CanPaste => base.CanPaste && hasTM && Rights.CanReadTranslationMemory && Rights.CanWriteTranslationMemory;
		public override bool CanPrint => base.CanPrint && hasTM && Rights.CanReadTranslationMemory;
		public override bool CanReplace => base.CanReplace && hasTM && Rights.CanReadTranslationMemory && Rights.CanWriteTranslationMemory;
		public override bool CanSearch => base.CanSearch && hasTM && Rights.CanReadTranslationMemory;
		/// <summary>
		/// Undo and redo are never offered in this window.
		/// </summary>
		public override bool CanUndo => false;
		public override bool CanRedo => false;
		public override int FilterCount => hasTM ? ChcTM_.FilterCount : 0;
		/// <summary>
		/// Counts fall back to 0 while no cache exists, so they can be read before a TM is bound.
		/// </summary>
		public override int RecordCount => ChcTM_?.RowCntFiltered ?? 0;
		public override int TotalRecords => ChcTM_?.TotalLength ?? 0;

		protected override void UpdateLanguage()
		{
			DefaultTexts.LocalizeToolstripItem(mnuTranslationMemory, "WindowTranslationMemory");
		}

		/// <summary>
		/// With both a data source and a TM, it replaces the session cache with a new one over the
		/// loaded TM and subscribes hTMCacheChg to it. It then rebuilds the columns and sets the
		/// virtual row count to the filtered count. Without both, it hides and empties the grid and
		/// drops the session cache.
		/// </summary>
		private void SetBinding()
		{
			if (hasDS && hasTM)
			{
				Session_.CacheTM = new DataRowCacheTM(TM.LoadedTM, true);
				ChcTM_.CacheChanged += hTMCacheChg;
				// The grid stays hidden for users without the read right, even though the cache is
				// built.
				dgv_.Visible = Rights.CanReadTranslationMemory;

				SetCultureColumns();
				dgv_.Rows.Clear();
				dgv_.RowCount = ChcTM_.RowCntFiltered;
				// Heights are measured up front only when the user setting asks for automatic row
				// heights.
				if (UserSet.AutoRowHeight)
					UpdateRowHeights();
			}
			else
			{
				dgv_.Visible = false;
				dgv_.DataSource = null;
				dgv_.Rows.Clear();
				Session_.CacheTM = null;
			}
		}

		/// <summary>
		/// Sorts the translation memory ascending.
		/// </summary>
		public void hSrtAsc()
		{
			if (dgv_.CurrentCell == null)
				return;
			srtdir = SortOrderEnum.Ascending;
			SortTranslationMemoryGrid(dgv_.CurrentCell.OwningColumn, SortOrderEnum.Ascending);
		}

		/// <summary>
		/// Sorts the translation memory descending.
		/// </summary>
		public void hSrtDsc()
		{
			if (dgv_.CurrentCell == null)
				return;
			srtdir = SortOrderEnum.Descending;
			SortTranslationMemoryGrid(dgv_.CurrentCell.OwningColumn, SortOrderEnum.Descending);
		}

		/// <summary>
		/// Each item's last argument is its name, which the Opened handler uses as a key into
		/// Items.
		/// </summary>
		private void CreateTranslationMemoryContextMenu()
		{
			dgv_.ContextMenuStrip = new ContextMenuStrip();
			dgv_.ContextMenuStrip.Name = "translationMemoryMenu";
			dgv_.ContextMenuStrip.AddTSMI("Sort &ascending", Resources.Resources.ImageSortAsc16x16, hSrtAsc, "SortAscending");
			dgv_.ContextMenuStrip.AddTSMI("Sort &descending", Resources.Resources.ImageSortDesc16x16, hSrtDsc, "SortDescending");
			dgv_.ContextMenuStrip.AddTSS(null);
			dgv_.ContextMenuStrip.AddTSMI("&Copy", Resources.Resources.ImageCopy16x16, Copy, "Copy");
			dgv_.ContextMenuStrip.AddTSS(null);
			dgv_.ContextMenuStrip.AddTSMI("&Remove", Resources.Resources.ImageRemove16x16, RemoveSelectedEntries, Color.White, "RemoveEntry");
			dgv_.ContextMenuStrip.Opened += HandleGridTranslationMemoryContextMenuOpened;
		}

		private void RemoveSelectedEntries(object o, EventArgs e)
		{
			HandleContextMenuRemoveEntriesRequest();
		}

		/// <summary>
		/// Localizes the menu each time it opens. It disables the sort direction the current column
		/// already shows. It enables Remove only for users with the write right who clicked on a
		/// row header.
		/// </summary>
		private void HandleGridTranslationMemoryContextMenuOpened(object sender, EventArgs e)
		{
			var currentCell = dgv_.CurrentCell;
			var contextMenu = dgv_.ContextMenuStrip;
			DefaultTexts.LocalizeToolstrip(contextMenu, contextMenu.Name);

			if (currentCell == null)
				return;

			var currentColumn = currentCell.OwningColumn;
			var columnHeader = currentColumn.HeaderCell;
			contextMenu.Items["SortAscending"].Enabled = columnHeader.SortGlyphDirection != SortOrderEnum.Ascending.toWF();
			contextMenu.Items["SortDescending"].Enabled = columnHeader.SortGlyphDirection != SortOrderEnum.Descending.toWF();

			// The cursor position is converted to this window's client coordinates before the hit
			// test, which gives the clicked row's index.
			DataGridView.HitTestInfo hti = dgv_.HitTest(PointToClient(Cursor.Position).X, PointToClient(Cursor.Position).Y);
			lastContextMenuHitIndex = -1;
			if (Rights.CanWriteTranslationMemory && hti.Type == DataGridViewHitTestType.RowHeader)
			{
				contextMenu.Items["RemoveEntry"].Enabled = true;
				// Remembers the clicked row only when nothing is selected; otherwise removal works
				// on the selection.
				if (dgv_.SelectedRows.Count < 1)
				{
					lastContextMenuHitIndex = dgv_.Rows[hti.RowIndex].Index;
				}
			}
			else contextMenu.Items["RemoveEntry"].Enabled = false;
		}

		/// <summary>
		/// Measures the source and target text columns for every loaded TM row, not just the
		/// filtered ones, and stores the taller height plus 8 in the cache. For example, 30 px and
		/// 45 px store 53. A row whose measuring throws keeps its previous height.
		/// </summary>
		private void UpdateRowHeights()
		{
			if (ChcTM_ == null || ChcTM_.RowCntFiltered == 0) return;
			var culs = new List<TETextBoxColumn>
			{
				(TETextBoxColumn)dgv_.Columns[ChcTM_.Tbl.Culs.src.ColNameText],
				(TETextBoxColumn)dgv_.Columns[ChcTM_.Tbl.Culs.tgt.ColNameText]
			};

			using var graphics = CreateGraphics();
			foreach (var row in TM.LoadedTM.Rows)
			{
				try
				{
					var rowHeight = 0;
					foreach (var column in culs)
					{
						// Find the font that will be used when this column displays text
						var columnFont = column.HasDefaultCellStyle
							? column.DefaultCellStyle.Font
							: column.InheritedStyle.Font;

						// Measure the rectangle necessary to draw the string in this font
						rowHeight = Math.Max(rowHeight, GDI.GetMultilineTextSize(graphics, columnFont, (string)DataRowCacheTM.GETPROP(row, column.Name), 2).Height);

					}
					ChcTM_.SetRowHeight(row, rowHeight + 8);
				}
				catch (Exception)
				{
				}
			}
			// Makes the grid reread all row heights through HandleRowHeightInfoNeeded.
			dgv_.UpdateRowHeightInfo(0, true);
		}

		/// <summary>
		/// Notifies listeners when a cell is current, or when the grid has no rows at all. A null
		/// current cell while rows exist, as during sort and filter, sends nothing.
		/// </summary>
		void HandleCurrentCellChanged(object sender, EventArgs e)
		{
			if (dgv_.CurrentCell == null)
			{
				if (dgv_.RowCount == 0)
				{
					Notify(WindowInfo.CellchangedTM, dgv_.CurrentCellAddress, dgv_.CurrentCell);
				}
				dgv_.ReadOnly = false;
			}
			else
			{
				Notify(WindowInfo.CellchangedTM, dgv_.CurrentCellAddress, dgv_.CurrentCell);
			}
		}


		/// <summary>
		/// Reads the entry's Guid from the "id" column of the grid row and removes it from the TM
		/// store. It returns the index so the caller can later remove the matching cache row.
		/// </summary>
		int remEntry(int index)
		{
			var id = (Guid)dgv_["id", index].Value;
			TM.RemoveEntry(id);
			return index;
		}

		/// <summary>
		/// Removes several selected rows, one selected row, or the right-clicked row, each after a
		/// yes/no prompt; answering no removes nothing. Entries leave the TM store first, then the
		/// cache and the grid row count.
		/// </summary>
		private void HandleContextMenuRemoveEntriesRequest()
		{
			var indexes = new List<int>();
			try
			{
				if (dgv_.SelectedRows.Count > 1)
				{
					if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("WindowTranslationMemory.YesNoTitle", "WindowTranslationMemory.EntriesDeleteYesNo"))
						return;
					foreach (DataGridViewRow row in dgv_.SelectedRows)
					{
						indexes.Add(remEntry(row.Cells[0].RowIndex));
					}
				}
				else if (dgv_.SelectedRows.Count == 1)
				{
					if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("WindowTranslationMemory.YesNoTitle", "WindowTranslationMemory.EntryDeleteYesNo"))
						return;
					indexes.Add(remEntry(dgv_.SelectedRows[0].Index));
				}
				else if (lastContextMenuHitIndex > -1)
				{
					if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("WindowTranslationMemory.YesNoTitle", "WindowTranslationMemory.EntryDeleteYesNo"))
						return;
					indexes.Add(remEntry(lastContextMenuHitIndex));
				}

				// Rows are removed from the highest index down so earlier removals do not shift
				// later ones. For example, indexes 5 and 2 remove 5 and then 2.
				indexes.Sort();

				for (int i = indexes.Count - 1; i >= 0; i--)
				{
					ChcTM_.RemoveRow(indexes[i]);
					dgv_.RowCount--;
				}

				if (dgv_.RowCount > 0)
					dgv_.UpdateRowHeightInfo(0, true);
			}
			catch (Exception ex)
			{
				ErrorManager.Write("RemoveRow failed.", ex);
				ExTEMessageBoxIF.ActiveUIFB.ShowError("WindowTranslationMemory.RemoveRowFailed");
			}
			// Selection is cleared only after a removal of more than one row.
			if (indexes.Count > 1)
				dgv_.ClearSelection();
		}

		/// <summary>
		/// Rebuilds all columns from ColFac.forTM for the effective cultures. The column name picks
		/// the kind: "source" becomes the TM source column, a name with "|" a text column,
		/// "sourceculture"/"targetculture" an image column, and anything else a default column.
		/// </summary>
		private void SetCultureColumns()
		{
			dgv_.Columns.Clear();

			var columns = ColFac.forTM(EffCuls);

			foreach (var col in columns)
			{
				if (col.Name.Equals("source"))
					dgv_.AddTeBoxColTMSource(col, Ini_, EffCuls);
				else if (col.Name.Contains("|"))
					dgv_.AddTeBoxColTMTxt(col, Ini_, EffCuls.Tgt);
				else if (col.Name is "sourceculture" or "targetculture")
					dgv_.AddImgCol(col.Name);
				else
					dgv_.AddDefWinTM(col);
			}

			dgv_.LocalizeControl("TrnTMGrid");
		}

		/// <summary>
		/// Drops the connection and the session's TM. successTM then rebinds with no TM, which
		/// hides and empties the grid.
		/// </summary>
		private void hcRemove(object sender, EventArgs e)
		{
			Pro.RemoveTranslationMemoryConnection(TM);
			Session_.TM = null;
			successTM();
		}

		private void HandleClickTranslationMemoryCreate(object sender, EventArgs e)
		{
			ActionsTM.ConnectTMCre(Session_, successTM);
		}

		private void HandleClickTranslationMemorySelect(object sender, EventArgs e)
		{
			ActionsTM.ConnectTMAdd(Session_, successTM);
		}

		/// <summary>
		/// Completion callback for the ActionsTM commands. Binding runs first so the menu states
		/// and the TMConnected listeners see the new cache.
		/// </summary>
		private void successTM()
		{
			SetBinding();
			UpdateMenuStates();
			Notify(WindowInfo.TMConnected);
		}

		private void HandleClickTranslationMemoryCopy(object sender, EventArgs e1)
		{
			ActionsTM.CopytoTM(Session_, successTM);
		}

		private void HandleClickTranslationMemoryTranslate(object sender, EventArgs e1)
		{
			ActionsTM.TMTranslate(Session_);
			Notify(WindowInfo.TMTranslate);
		}

		private void hcReload(object o, EventArgs e)
		{
			ActionsTM.ForceReload(Session_, successTM);
		}


		/// <summary>
		/// Passed as a delegate so the export reads the filtered rows only when it calls for them.
		/// </summary>
		List<TUIF> getTUs() =>
			ChcTM_.RowsFiltered.Cast<TUIF>().ToList();

		public void hcExport(object sender, EventArgs e1)
		{
			ActionsTM.TMExportTMX(Session_, EffCuls.Src, getTUs);
		}

		public void HandleClickTranslationMemoryConvertTemporary(object sender, EventArgs e1)
		{
			// The TMConnected notification is passed as the callback, while SetBinding runs as
			// soon as TempConvert returns.
			ActionsTM.TempConvert(Session_, () =>
			{
				Notify(WindowInfo.TMConnected);
			});
			SetBinding();
		}
		void HandleCellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			UpdateRowHeight(e.RowIndex);
		}

		/// <summary>
		/// Uses the tallest cell content in the grid row as the height, stores it in the cache for
		/// the matching filtered row and refreshes only that row. Indexes outside the grid are
		/// ignored.
		/// </summary>
		void UpdateRowHeight(int rowi)
		{
			int height = 0;
			if (rowi >= dgv_.RowCount || rowi < 0)
				return;
			foreach (DataGridViewCell cell in dgv_.Rows[rowi].Cells)
				height = Math.Max(cell.GetContentBounds(rowi).Height, height);
			ChcTM_.SetRowHeight(ChcTM_.getRowFiltered(rowi), height);
			dgv_.UpdateRowHeightInfo(rowi, false);
		}

		/// <summary>
		/// Ends any edit and returns on an empty cache. It remembers the current position and entry
		/// id and clears the current cell while the cache re-sorts. Afterwards it moves back to the
		/// same entry by id, keeping the old row number when the id is not found.
		/// </summary>
		private void SortTranslationMemoryGrid(DataGridViewColumn column, SortOrderEnum order)
		{
			if (dgv_.IsCurrentCellInEditMode)
				dgv_.EndEdit();

			if (ChcTM_.RowCntFiltered == 0)
				return;
			var oldpos = dgv_.CurrentCellAddress;
			var oldID = CurrentID;
			dgv_.CurrentCell = null;

			// Clicking the already-sorted column with direction None resets the sort and clears
			// srtcoli. Any other direction falls through to the sort below using srtdir.
			if (srtcoli == column.Index)
			{
				if (order == SortOrderEnum.None)
				{
					column.HeaderCell.SortGlyphDirection = SortOrderEnum.None.toWF();
					ChcTM_.ResetSort();
					srtcoli = -1;
				}
			}
			else
			{
				// Switching to another column first clears the old column's sort glyph.
				if (srtcoli != -1)
				{
					dgv_.Columns[srtcoli].HeaderCell.SortGlyphDirection = SortOrderEnum.None.toWF();
				}
				srtcoli = column.Index;
				srtdir = order;
			}
			if (srtcoli != -1)
			{
				// Content-type sorting is requested only for TETextBoxColumn columns that use it.
				ChcTM_.Sort(srtcoli, srtdir, column is TETextBoxColumn txt && txt.UseContentType);
				column.HeaderCell.SortGlyphDirection = order.toWF();
			}
			dgv_.UpdateRowHeightInfo(0, true);

			if (oldID != Guid.Empty)
			{
				var i = ChcTM_.GetRowIndex(oldID);
				if (i != -1)
					oldpos.Y = i;
			}
			// CurrentCellAddress is (-1, -1) when no cell was current, so the column is clamped to
			// 0.
			dgv_.CurrentCell = dgv_[Math.Max(oldpos.X, 0), oldpos.Y];
			dgv_.Invalidate();
			Notify(WindowInfo.GridSorted);
		}

		/// <summary>
		/// Heights are stored per cache row, so they follow a row through sorting and filtering.
		/// Indexes past the filtered count keep the grid's own height.
		/// </summary>
		private void HandleRowHeightInfoNeeded(object sender, DataGridViewRowHeightInfoNeededEventArgs e)
		{
			if (e.RowIndex >= ChcTM_.RowCntFiltered)
				return;
			e.Height = ChcTM_.GetRowHeight(ChcTM_.getRowFiltered(e.RowIndex));
		}

		/// <summary>
		/// A user's resize is written back to the cache, and Handled keeps the grid from holding
		/// its own value.
		/// </summary>
		private void HandleRowHeightInfoPushed(object sender, DataGridViewRowHeightInfoPushedEventArgs e)
		{
			ChcTM_.SetRowHeight(ChcTM_.getRowFiltered(e.RowIndex), e.Height);
			e.Handled = true;
		}

		private void HandleCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (e.RowIndex >= ChcTM_.RowCntFiltered)
				return;
			e.Value = ChcTM_.getProp(e.RowIndex, e.ColumnIndex);
		}

		/// <summary>
		/// While the cache reports InAddition, a header click throws InvalidOperationException. A
		/// left click on the sorted column moves srtdir to the next direction via
		/// ExtSortOrderEnum.Next, and a click on another column starts ascending.
		/// </summary>
		private void HandleColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (ChcTM_.InAddition)
				throw new InvalidOperationException("Sortieren während der addition ist noch nicht implementiert.");

			if (e.Button == MouseButtons.Left)
			{
				srtdir = srtcoli == e.ColumnIndex ? ExtSortOrderEnum.Next(srtdir) : SortOrderEnum.Ascending;
				SortTranslationMemoryGrid(dgv_.Columns[e.ColumnIndex], srtdir);
			}
		}
		/// <summary>
		/// Needs a current row; it reads the entry Guid from the "id" column.
		/// </summary>
		public Guid CurrentID => (Guid)dgv_.CurrentRow.Cells["id"].Value;

		/// <summary>
		/// Filterable columns are visible string columns with non-empty header text.
		/// </summary>
		public List<DataGridViewColumn> FilterCols =>
			dgv_.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible && c.ValueType == typeof(string) && c.HeaderText is { Length: > 0 })
				.ToList();

		/// <summary>
		/// Picks the filter column and a starting filter text, shows frmFilter, and adds the chosen
		/// filter to the cache on a background worker. It then resynchronizes the grid and returns
		/// to the previous entry by id.
		/// </summary>
		public override void Filter()
		{
			DataGridViewColumn filter_column = null;
			var oldpos = new Point(0, 0);
			TgtCul.ToString();
			var use_crnt_col = false;

			// Filterable columns: only text, and column has a non-empty Name and show in grid
			var columns = FilterCols;

			if (dgv_.CurrentCell == null || !columns.Contains(dgv_.CurrentCell.OwningColumn))
			{
				filter_column = _lastTextSearchColumn ?? columns.FirstOrDefault();
			}
			else
			{
				filter_column = dgv_.CurrentCell.OwningColumn;
				use_crnt_col = true;
			}

			FilterText<TUIF> filter = null;
			if (filter_column != null)
			{
				filter = ChcTM_.GetColumnFilter(filter_column.Name);
			}

			// init filter text with current text in cell
			string filter_txt = null;

			var curguid = Guid.Empty;
			// The starting text comes from the current cell: from the editor's selection while
			// editing, otherwise from the cell's formatted value.
			if (use_crnt_col)
			{
				oldpos = dgv_.CurrentCellAddress;
				curguid = CurrentID;
				if (dgv_.CurrentCell.IsInEditMode)
				{
					var dcm = (dgv_.EditingControl as TETextBoxEditingControl)?.Selection;
					if (dcm != null)
						filter_txt = dcm.GetText();
				}
				else if (dgv_.CurrentCell.OwningColumn is TETextBoxColumn)
				{
					filter_txt = dgv_.CurrentCell.FormattedValue.ToString();
				}
				else
				{
					filter_txt = dgv_.CurrentCell.FormattedValue.ToString();
				}
			}

			// if no default filter text take from last configuration
			if (string.IsNullOrEmpty(filter_txt))
			{
				filter_txt = filter?.Text;
			}

			dgv_.CancelEdit();
			dgv_.CurrentCell = null;

			var form = new frmFilter(dgv_.Columns, filter_column, filter_txt, Session_, Name);
			form.Init();

			var dr = form.ShowDialog();
			//remember filter column filter column name saved withs settings
			_lastTextSearchColumn = dgv_.Columns[form.FilterColumnName];

			if (dr != DialogResult.OK)
			{
				form.Dispose();
				return;
			}
			// When filters already exist, Cancel aborts, Yes clears them first, and any other
			// answer adds the new filter to the existing ones.
			if (ChcTM_.HasFilters)
			{
				var dialogResult = ExTEMessageBoxIF.ShowRemoveFilter(ExTEMessageBoxIF.ActiveUIFB);
				if (dialogResult == DiaRes.Cancel)
				{
					form.Dispose();
					return;
				}
				if (dialogResult == DiaRes.Yes)
					ChcTM_.ClearFilters();
			}

			TopLevelControl.Cursor = Cursors.WaitCursor;

			var newf = form.getFilterTM();
			form.Dispose();

			// only filtering enumerable and no changes in grid, workerbackgroundmode
			dgv_.SuspendLayout();

			// Blocks until the worker has run AddFilter with the worker's ps argument.
			new PGWDialogwKey(new BWEventHandlerDel(wa => ChcTM_.AddFilter(newf, wa.ps), null, null, null), "progress.Filter").DoWorkerAndWait(true);

			// Called directly so the grid row count matches the filtered cache before the current
			// cell is set.
			hTMCacheChg();

			dgv_.ResumeLayout();

			if (ChcTM_.RowCntFiltered > 0)
			{
				int oldrow = -1;
				if (curguid != Guid.Empty)
				{
					oldrow = ChcTM_.GetRowIndex(curguid);
				}
				// When the previous entry is filtered out, selection falls back to row 0, and only
				// if that cell is visible.
				if (oldrow == -1)
					oldrow = 0;
				if (dgv_[oldpos.X, oldrow].Visible)
					dgv_.CurrentCell = dgv_[Math.Max(oldpos.X, 0), oldrow];
			}
			else
				HandleGridTranslationsCurrentCellChanged(null, EventArgs.Empty);

			Notify(WindowInfo.GridFiltered, ChcTM_.HasFilters);
			TopLevelControl.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Clears all filters. When a cell was current, it returns to the same entry by id, or to
		/// row 0 if the id is not found.
		/// </summary>
		public override void RemoveFilter()
		{
			TopLevelControl.Cursor = Cursors.WaitCursor;

			if (dgv_.CurrentCell == null)
				ChcTM_.ClearFilters();
			else
			{
				var oldpos = dgv_.CurrentCellAddress;
				var oldID = CurrentID;
				dgv_.CurrentCell = null;

				ChcTM_.ClearFilters();
				oldpos.Y = ChcTM_.GetRowIndex(oldID);
				if (oldpos.Y == -1)
					oldpos.Y = 0;
				dgv_.CurrentCell = dgv_[Math.Max(oldpos.X, 0), oldpos.Y];
			}
			Notify(WindowInfo.GridFiltered, ChcTM_.HasFilters);
			TopLevelControl.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Same notification rule as HandleCurrentCellChanged, without the ReadOnly change; Filter
		/// calls it when no rows remain.
		/// </summary>
		void HandleGridTranslationsCurrentCellChanged(object sender, EventArgs e)
		{
			if (dgv_.CurrentCell == null)
			{
				if (dgv_.RowCount == 0)
				{
					Notify(WindowInfo.CellchangedTM, dgv_.CurrentCellAddress, dgv_.CurrentCell);
				}
			}
			else
			{
				Notify(WindowInfo.CellchangedTM, dgv_.CurrentCellAddress, dgv_.CurrentCell);
			}
		}

		/// <summary>
		/// Resizes the virtual grid to the cache's filtered count, rereads all row heights when
		/// rows remain, repaints, and notifies TMRestructured.
		/// </summary>
		private void hTMCacheChg()
		{
			dgv_.SuspendLayout();

			var n = ChcTM_.RowCntFiltered;

			if (n < dgv_.RowCount)
				// BUG in DataGridView with readonly rows
				// purge grid to prevent spurious cell changes
				dgv_.Rows.Clear();
			dgv_.RowCount = n;

			if (n > 0)
				dgv_.UpdateRowHeightInfo(0, true);

			dgv_.Invalidate();
			dgv_.ResumeLayout();
			Notify(WindowInfo.TMRestructured);
		}

		/// <summary>
		/// Searches down from the current cell in its column and stops at the last row without
		/// wrapping. With matchword the whole cell text must equal the search; otherwise a
		/// substring is found. Case-insensitive search lowercases both sides with the column's
		/// culture.
		/// </summary>
		private bool FindNext(CnPDataGridView grid, DataRowCacheTM cache, string search, bool insensitive, bool matchword)
		{
			int n = cache.RowCntFiltered;
			var name = grid.CurrentCell.OwningColumn.Name;
			var startrow = grid.CurrentRow.Index;

			var crnt_cul = TEHelpers.GetCultureFromTranslationColumn(grid.CurrentCell.OwningColumn);

			if (insensitive)
				search = search.ToLower(crnt_cul);

			if (grid.CurrentCell is TETextBoxCell or DataGridViewTextBoxCell)
			{
				// The source column's value is read from the cache under the "projectname"
				// property.
				if (grid.CurrentCell.OwningColumn.Name.Equals("source"))
					name = "projectname";

				TETextBoxEditingControl teTextBoxEditingControl = null;

				// While editing, it searches the editor first, starting at the end of the current
				// selection. If nothing is found, it ends the edit and continues with the next
				// row. For example, editing row 2 with no hit scans rows 3 onward.
				if (grid.CurrentCell.IsInEditMode)
				{
					teTextBoxEditingControl = (TETextBoxEditingControl)grid.EditingControl;
					if (matchword)
					{
						var crntTxt = teTextBoxEditingControl.Document.GetText();
						if (insensitive)
							crntTxt = crntTxt.ToLower(crnt_cul);
						if (crntTxt == search)
						{
							teTextBoxEditingControl.Select(DocPosFac.Create(0, 0),
								DocPosFac.Create(teTextBoxEditingControl.Document.LineCount - 1,
									teTextBoxEditingControl.Document.GetLineLength(
										teTextBoxEditingControl.Document.LineCount - 1)));
							return true;
						}
					}
					else
					{
						DocPosAbs rstart, rend;
						if (teTextBoxEditingControl.Document.FindText(
							search,
							insensitive,
							crnt_cul,
							teTextBoxEditingControl.Document.SelectionEndOffset,
							out rstart,
							out rend))
						{
							teTextBoxEditingControl.Select(rstart, rend);
							return true;
						}
					}
					grid.EndEdit();
					startrow++;
				}


				for (int i = startrow; i < n; i++)
				{
					// Each row's raw value is parsed with the parser for that row's content type
					// before searching.
					Data.RalroRix.DocumentIF document = Telvinia.Data.RalroRix.ExTEContentType.GetParser(cache.getRowFiltered(i).ct).RawToDoc(cache.getProp(i, name).ToString());
					if (matchword)
					{
						var crntTxt = document.GetText();
						if (insensitive)
							crntTxt = crntTxt.ToLower(crnt_cul);
						if (crntTxt == search)
						{
							grid.CurrentCell = grid[grid.CurrentCell.OwningColumn.Name, i];
							// A hit in a writable column opens the editor and selects the match; a
							// hit in a read-only column only moves the current cell.
							if (!grid.CurrentCell.OwningColumn.ReadOnly)
							{
								if (grid.BeginEdit(false))
								{
									teTextBoxEditingControl = (TETextBoxEditingControl)grid.EditingControl;
									teTextBoxEditingControl.Select(DocPosFac.Create(0, 0), DocPosFac.Create(teTextBoxEditingControl.Document.LineCount - 1, teTextBoxEditingControl.Document.GetLineLength(teTextBoxEditingControl.Document.LineCount - 1)));
								}
							}
							return true;
						}
					}
					else
					{
						DocPosAbs rstart, rend;
						if (document.FindText(search, insensitive, crnt_cul, 0, out rstart, out rend))
						{
							grid.CurrentCell = grid[grid.CurrentCell.OwningColumn.Name, i];
							if (!grid.CurrentCell.OwningColumn.ReadOnly)
							{
								if (grid.BeginEdit(false))
								{
									teTextBoxEditingControl = (TETextBoxEditingControl)grid.EditingControl;
									teTextBoxEditingControl.Select(rstart, rend);
								}
							}
							return true;
						}
					}
				}
			}
			return false;
		}

		public override void Update(string name, WindowInfo info, params object[] data)
		{
			switch (info)
			{
				// On open, the menu states are computed from the connection and rights, the grid
				// is made read-only and SetBinding rebuilds the view. Without a data source all
				// rights are treated as false.
				case WindowInfo.Open:
				case WindowInfo.OnEndOpeningDataSource:
					{
						var hasDS1 = hasDS;
						var _DS = hasDS1 && isDB;
						var _TM = hasDS1 && hasTM;
						var isPostgres = hasDS1 && TM is PostgresDBTranslationMemory;
						var canReadTranslationMemory1 = false;
						var canWriteTranslationMemory1 = false;
						var canWriteTranslation1 = false;

						if (hasDS1)
						{
							canReadTranslationMemory1 = Rights.CanReadTranslationMemory;
							canWriteTranslationMemory1 = Rights.CanWriteTranslationMemory;
							canWriteTranslation1 = Rights.CanWriteTranslation;
						}

						dgv_.ReadOnly = true;

						mnuTranslationMemory.Enabled = hasDS1;
						mnuTranslationMemoryCreate.Enabled = _DS & hasDS1 & canWriteTranslationMemory1 && Rights.CanCreateOrAddTranslationMemory;
						mnuTranslationMemorySelect.Enabled = _DS & hasDS1 & canReadTranslationMemory1 && Rights.CanCreateOrAddTranslationMemory;
						mnuTMReload.Enabled = _TM & _DS;
						mnuTranslationMemoryCopy.Enabled = _TM & canWriteTranslationMemory1;
						mnuTranslationMemoryRemove.Enabled = _DS & _TM & canReadTranslationMemory1 && Rights.CanCreateOrAddTranslationMemory;
						mnuTranslationMemoryTranslate.Enabled = _TM && Rights.CanTMTranslateAutomatically;
						mnuTranslationMemoryConvertTemporary.Enabled = _TM & canWriteTranslationMemory1 & _DS;
						mnuTMExport.Enabled = _TM & canReadTranslationMemory1 & _DS;
						SetBinding();
						break;
					}
				// Cancels editing and saves the current cell, leaving none current.
				case WindowInfo.CommitChanges:
					dgv_.CancelEdit();
					curCellPos = dgv_.CurrentCell;
					dgv_.CurrentCell = null;
					break;

				// Restores the saved cell and resubscribes to the cache. Removing the handler
				// before adding it keeps the subscription single. Exceptions here are ignored.
				case WindowInfo.DiscardChanges:
					try
					{
						dgv_.CurrentCell = curCellPos;
						if (ChcTM_ != null)
						{
							ChcTM_.CacheChanged -= hTMCacheChg;
							ChcTM_.CacheChanged += hTMCacheChg;
						}
					}
					catch (Exception)
					{
					}
					break;
			}
		}

		/// <summary>
		/// Places the TM menu as entry 0 under a Tools item keyed by the name "mnuTools".
		/// </summary>
		public override Dictionary<ToolStripItem, List<MenuItemEntry>> GetMenu()
		{
			var groupMenus = new Dictionary<ToolStripItem, List<MenuItemEntry>>();
			var mnuEntries = new List<MenuItemEntry>();
			var mnuButton = new ToolStripMenuItem(ExLngTxts.ExlngDefTxt("frmMain.mnuTools")) { Name = "mnuTools" };

			mnuEntries.Add(new MenuItemEntry(0, mnuTranslationMemory, new MenuEntry(false, true, false, true, true)));
			groupMenus.Add(mnuButton, mnuEntries);

			return groupMenus;
		}

		/// <summary>
		/// Unlike Update, create, select and convert are not gated on the read or write rights
		/// here. The export item keeps the state Update gave it.
		/// </summary>
		public override void UpdateMenuStates()
		{
			var hasDS1 = hasDS;
			var _TM = hasDS1 && hasTM;
			var isDB1 = hasDS1 && isDB;
			var canReadTranslationMemory1 = false;
			var canWriteTranslationMemory1 = false;

			mnuTranslationMemory.Enabled = hasDS1 && Rights.CanReadTranslationMemory;
			if (hasDS1)
			{
				canReadTranslationMemory1 = Rights.CanReadTranslationMemory;
			}
			canWriteTranslationMemory1 = hasDS1 && Rights.CanWriteTranslationMemory;

			mnuTranslationMemoryCopy.Enabled = _TM & canWriteTranslationMemory1;
			mnuTranslationMemoryCreate.Enabled = isDB1 && Rights.CanCreateOrAddTranslationMemory;
			mnuTranslationMemoryRemove.Enabled = isDB1 & _TM && Rights.CanCreateOrAddTranslationMemory;
			mnuTMReload.Enabled = isDB1 & _TM;
			mnuTranslationMemorySelect.Enabled = isDB1 && Rights.CanCreateOrAddTranslationMemory;
			mnuTranslationMemoryTranslate.Enabled = _TM && Rights.CanTMTranslateAutomatically;
			mnuTranslationMemoryConvertTemporary.Enabled = _TM & isDB1;
		}

		/// <summary>
		/// In edit mode it cuts through the editing control. Otherwise it copies a non-empty string
		/// value and, for a writable cell, opens an editor started with empty text, so the cell
		/// shows as cleared.
		/// </summary>
		public override void Cut()
		{
			if (!hasDS)
				return;
			var c = dgv_.CurrentCell;
			if (c == null)
				return;
			if (c.IsInEditMode)
			{
				TEHelpers.CutFromControl(TEHelpers.GetActiveControl(this));
			}
			else if (c.Value is string s && s.Length > 0)
			{
				Clipboard.SetText(s);
				if (!c.ReadOnly)
				{
					if (dgv_.BeginEdit(true))
					{
						c.InitializeEditingControl(c.RowIndex, "", c.Style);
					}
				}
			}
		}

		/// <summary>
		/// Several selected cells are copied as a data object built from the grid. A single cell
		/// copies its editor content or its non-empty value text.
		/// </summary>
		public override void Copy()
		{
			if (!hasDS)
				return;
			if (dgv_.SelectedCells.Count > 1)
			{
				Clipboard.SetDataObject(ExDataObject.exCreateDO(dgv_));
			}
			else
			{
				var c = dgv_.CurrentCell;
				if (dgv_.CurrentCell == null)
					return;
				if (c.IsInEditMode)
					TEHelpers.CopyFromControl(TEHelpers.GetActiveControl(this));
				else if (c.Value != null && c.Value.ToString() != "")
					Clipboard.SetText(c.Value.ToString());
			}
		}

		/// <summary>
		/// Outside edit mode it pastes only when the clipboard has text and the cell is a writable
		/// string cell. The &amp;&amp; order means BeginEdit runs only after the other checks pass.
		/// </summary>
		public override void Paste()
		{
			if (!hasDS)
				return;
			var c = dgv_.CurrentCell;
			if (c == null)
				return;
			if (c.IsInEditMode)
			{
				TEHelpers.PasteToControl(TEHelpers.GetActiveControl(this));
			}
			else if (Clipboard.ContainsText()
						&& !c.ReadOnly
						&& c.FormattedValueType == typeof(string)
					&& dgv_.BeginEdit(true))
			{
				TEHelpers.PasteToControl(TEHelpers.GetActiveControl(this));
			}
		}

		/// <summary>
		/// While editing, it clears the editor. For a string cell it opens an editor started with
		/// empty text.
		/// </summary>
		public override void Delete()
		{
			if (!hasDS)
				return;
			var c = dgv_.CurrentCell;
			if (c == null)
				return;
			if (c.IsInEditMode)
			{
				TEHelpers.ClearControl(TEHelpers.GetActiveControl(this));
			}
			else if (c.Value is string && dgv_.BeginEdit(true))
			{
				c.InitializeEditingControl(c.RowIndex, "", c.Style);
			}
		}

		/// <summary>
		/// This window provides no expand control.
		/// </summary>
		public override ExpandControl GetExpandControl()
		{
			return null;
		}
	}
}
