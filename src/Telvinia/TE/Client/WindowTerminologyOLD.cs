/*
 * Shows the terminologies of the current session in a docked document window: a top panel with a
 * selector, remove and count buttons, and a term editor below it. The window also supplies a
 * Terminology submenu for the Tools menu. The license's program style decides which menu items
 * exist at all. The session's data source and the user's rights decide which are enabled, and
 * updateControls recomputes that after every change. Picking a terminology sends
 * TerminologyRemove, stores the choice in the session, switches its cultures and rebinds the
 * editor, then sends TerminologyNew. Update reacts to events sent by other windows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using WeifenLuo.WinFormsUI.Docking;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;
using Telvinia.Resources;
using Telvinia.TE.Client;
using Telvinia.TE.DataSource;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

using Res = Telvinia.Resources.Resources;

namespace Telvinia.TE.Client
{
	/// <summary>
	/// Implements TrmChgCB and passes itself as the last argument when a terminology is created or
	/// opened, so those actions can call back into this window.
	/// </summary>
	public class WindowTerminologyOLD : WindowTerminologyBase, TrmChgCB
	{
		private readonly FlowLayoutPanel pnlTerm;
		private readonly Label lblTerm;
		private readonly ComboBox cbxTerm;
		private readonly Button btnRemoveTerm;
		private readonly Button btnUpdateTermCount;
		private readonly TermEditor TermEditor;

		private readonly ToolStripMenuItem mnuTerminology;
		private readonly ToolStripMenuItem mnuTerminologyCreate;
		private readonly ToolStripMenuItem mnuTerminologyAdd;
		private readonly ToolStripMenuItem mnuTerminologyReload;
		private readonly ToolStripMenuItem mnuTerminologyInvalidate;
		private readonly ToolStripSeparator mnuTerminologySep1;
		private readonly ToolStripMenuItem mnuTerminologyExportTBX;
		private readonly ToolStripMenuItem mnuTerminologyExportXLSX;
		private readonly ToolStripMenuItem mnuTerminologyExportXLS;
		private readonly ToolStripSeparator mnuTerminologySep2;
		private readonly ToolStripMenuItem mnuTerminologyFill;
		private readonly ToolStripMenuItem mnuTerminologyGenerate;

		/// <summary>
		/// Entries are removed when a WorkingFinished event names them.
		/// </summary>
		private List<BGW> ActiveWorkers { get; } = new List<BGW>();

		public WindowTerminologyOLD(SessionIF session) : base( session, "WindowTerminology" )
		{
			this.pnlTerm = new FlowLayoutPanel();
			this.pnlTerm.Dock = DockStyle.Top;
			this.pnlTerm.WrapContents = false;
			this.pnlTerm.AutoSize = true;

			this.lblTerm = new Label();
			this.lblTerm.Name = "lblTerminology";
			this.lblTerm.TabIndex = 0;
			this.lblTerm.Text = "Current Terminology";
			this.lblTerm.AutoSize = true;
			this.lblTerm.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lblTerm.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			Resources.ExLngTxts.LocalizeControl( this.lblTerm, "WindowTerminology" );

			this.cbxTerm = new ComboBox();
			this.cbxTerm.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbxTerm.Name = "cbxTerminology";
			this.cbxTerm.Size = new Size( 292, 21 );
			this.cbxTerm.TabIndex = 1;
			this.cbxTerm.SelectedIndexChanged += new EventHandler( this.HandleTerminologySelectedIndexChanged );

			this.btnRemoveTerm = new Button();
			this.btnRemoveTerm.Name = "btnRemoveTerminology";
			this.btnRemoveTerm.AutoSize = true;
			this.btnRemoveTerm.TabIndex = 2;
			this.btnRemoveTerm.Text = Resources.ExLngTxts.ExlngDefTxt( "WindowTerminology.btnRemoveTerminology" );
			this.btnRemoveTerm.Click += new EventHandler( hcRem );
			// The remove button exists only for the TeNetExt and TeEnterprise program styles;
			// updateControls decides whether it is enabled.
			this.btnRemoveTerm.Visible = LicData.I.ProgramStyle == EnumPrgStyle.TeNetExt ||
				LicData.I.ProgramStyle == EnumPrgStyle.TeEnterprise;

			this.btnUpdateTermCount = new Button();
			this.btnUpdateTermCount.Name = "btnUpdateTermCount";
			this.btnUpdateTermCount.AutoSize = true;
			this.btnUpdateTermCount.TabIndex = 3;
			this.btnUpdateTermCount.Text = Resources.ExLngTxts.ExlngDefTxt( "WindowTerminology.btnUpdateTermCount" );
			this.btnUpdateTermCount.Click += new EventHandler( this.HandleClickUpdateTermCount );

			// embed the stuff in the panel
			this.pnlTerm.Controls.Add( this.lblTerm );
			this.pnlTerm.Controls.Add( this.cbxTerm );
			this.pnlTerm.Controls.Add( this.btnRemoveTerm );
			this.pnlTerm.Controls.Add( this.btnUpdateTermCount );
			this.pnlTerm.Refresh();

			this.TermEditor = new TermEditor( () => Session_ );
			this.TermEditor.Location = new Point( 0, 30 );

			// do not change the order once readed from code
			this.TermEditor.Width = this.ClientSize.Width;
			// The editor starts at y 30 and is 30 pixels shorter than the client area, which
			// leaves room for the selector panel docked at the top.
			this.TermEditor.Height = this.ClientSize.Height - 30;
			this.TermEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			// add everything to the window
			Controls.Add( this.pnlTerm );
			Controls.Add( this.TermEditor );

			DockAreas = DockAreas.Document;
			Name = "WindowTerminology";
			TabText = Text = "WindowTerminology";

			// creating the menu entries
			this.mnuTerminology = new ToolStripMenuItem( "Terminology" );
			this.mnuTerminology.Name = "mnuTerminology";

			this.mnuTerminologyCreate = new ToolStripMenuItem( "Create Terminology...");
			this.mnuTerminologyCreate.Image = Res.menu_only_space;
			this.mnuTerminologyCreate.ImageScaling = ToolStripItemImageScaling.None;
			mnuTerminologyCreate.Name = "mnuTerminologyCreate";
			this.mnuTerminologyCreate.Click += new EventHandler( this.hcCre );

			this.mnuTerminologyAdd = new ToolStripMenuItem( "Add Terminology...");
			this.mnuTerminologyAdd.Name = "mnuTerminologyAdd";
			this.mnuTerminologyAdd.Click += new EventHandler( this.hcAdd );

			this.mnuTerminologyReload = new ToolStripMenuItem( "Reload Terminology");
			this.mnuTerminologyReload.Name = "mnuTerminologyReload";
			this.mnuTerminologyReload.Click += new EventHandler( this.hcReload );

			this.mnuTerminologySep1 = new ToolStripSeparator();

			this.mnuTerminologyInvalidate = new ToolStripMenuItem( "Invalidate Terminology");
			this.mnuTerminologyInvalidate.Name = "mnuTerminologyInvalidate";
			this.mnuTerminologyInvalidate.Click += new EventHandler( this.hcInvalidate );

			this.mnuTerminologyExportXLS = new ToolStripMenuItem( "Export to Excel...");
			this.mnuTerminologyExportXLS.Name = "mnuTerminologyExportXLS";
			this.mnuTerminologyExportXLS.Click += new EventHandler( this.HandleClickTerminologyExportXLS );

			this.mnuTerminologyExportXLSX = new ToolStripMenuItem( "Export to XLSX...");
			this.mnuTerminologyExportXLSX.Name = "mnuTerminologyExportXLSX";
			this.mnuTerminologyExportXLSX.Click += new EventHandler( this.HandleClickTerminologyExportXLSX );

			this.mnuTerminologyExportTBX = new ToolStripMenuItem( "Export to XML...");
			this.mnuTerminologyExportTBX.Name = "mnuTerminologyExportTBX";
			this.mnuTerminologyExportTBX.Click += new EventHandler( this.HandleClickTerminologyExportTBX );

			this.mnuTerminologySep2 = new ToolStripSeparator();

			this.mnuTerminologyFill = new ToolStripMenuItem( "Fill Terminology");
			this.mnuTerminologyFill.Name = "mnuTerminologyFill";
			this.mnuTerminologyFill.Click += new EventHandler( this.hcFill );

			this.mnuTerminologyGenerate = new ToolStripMenuItem( "Generate terminology...");
			this.mnuTerminologyGenerate.Name = "mnuTerminologyGenerate";
			this.mnuTerminologyGenerate.Click += new EventHandler( this.hcGenerate );

			// the final composition
			this.mnuTerminology.DropDownItems.AddRange( new ToolStripItem[]
			{
				this.mnuTerminologyCreate,
				this.mnuTerminologyAdd,
				this.mnuTerminologyReload,
				this.mnuTerminologyInvalidate,
				this.mnuTerminologySep1,
				this.mnuTerminologyExportTBX,
				this.mnuTerminologyExportXLS,
				this.mnuTerminologyExportXLSX,
				this.mnuTerminologySep2,
				this.mnuTerminologyFill,
				this.mnuTerminologyGenerate,
			});

			// The chained assignment runs right to left, so every item and both separators get
			// false; everything stays disabled until updateControls runs with a data source.
			mnuTerminology.Enabled = mnuTerminologyAdd.Enabled = mnuTerminologyCreate.Enabled = 
				mnuTerminologyReload.Enabled = mnuTerminologyInvalidate.Enabled = 
				mnuTerminologySep1.Available = mnuTerminologyExportTBX.Enabled = 
				mnuTerminologyExportXLS.Enabled = mnuTerminologyExportXLSX.Enabled = 
				mnuTerminologySep2.Available = mnuTerminologyFill.Enabled = 
				mnuTerminologyGenerate.Enabled = false;

			// This overwrites the separators' Available value set just above, so they show
			// whenever the license is Net extended or higher; the XLSX item is not in this list
			// and keeps its default.
			mnuTerminologyAdd.Available = mnuTerminologyCreate.Available = mnuTerminologyReload.Available = 
				mnuTerminologyInvalidate.Available = mnuTerminologySep1.Available = mnuTerminologyExportTBX.Available = 
				mnuTerminologyExportXLS.Available = mnuTerminologySep2.Available =
				ExPrgStyle.isNetExtOrEnt( LicData.I.ProgramStyle ); // Net extended or higher

			mnuTerminologyFill.Available = ExPrgStyle.isNetExtOrEnt( LicData.I.ProgramStyle );

			// Generate is offered only for TeNetExt, not for the enterprise style.
			mnuTerminologyGenerate.Available = LicData.I.ProgramStyle == EnumPrgStyle.TeNetExt;

			LanguageTexts.DefaultTexts.LocalizeToolstripItem( mnuTerminology, "WindowTerminology" );
			// The docked tab offers no close button, so the window stays open for the whole
			// session.
			CloseButton = false;
		}

		/// <summary>
		/// The two buttons first got their text by resource key; after a language switch they are
		/// localized again through their control names under the same section.
		/// </summary>
		protected override void UpdateLanguage()
		{
			LanguageTexts.DefaultTexts.LocalizeToolstripItem( mnuTerminology, "WindowTerminology" );
			Telvinia.Resources.ExLngTxts.LocalizeControl( lblTerm, "WindowTerminology" );
			Telvinia.Resources.ExLngTxts.LocalizeControl( btnRemoveTerm, "WindowTerminology" );
			Telvinia.Resources.ExLngTxts.LocalizeControl( btnUpdateTermCount, "WindowTerminology" );
		}

		#region Properties

		public override bool CanActivate
		{
			get { return true; }
		}

		public override ContextTypes ContextTypes
		{
			get { return ContextTypes.MainFormWindow; }
		}

		public override bool CanCopy
		{
			// Each Can* property requires the base permission, a data source and read rights;
			// operations that change text also require write rights.
			get { return base.CanCopy && hasDS && Rights.CanReadTerminology; }
		}

		public override bool CanCut
		{
			get { return base.CanCut && hasDS && Rights.CanReadTerminology && Rights.CanWriteTerminology; }
		}

		public override bool CanDelete
		{
			get { return base.CanDelete && hasDS && Rights.CanReadTerminology && Rights.CanWriteTerminology; }
		}

		public override bool CanFilter
		{
			get { return base.CanFilter && hasDS && Rights.CanReadTerminology; }
		}

		public override bool CanPaste
		{
			get { return base.CanPaste && hasDS && Rights.CanReadTerminology && Rights.CanWriteTerminology; }
		}

		public override bool CanPrint
		{
			get { return base.CanPrint && hasDS && Rights.CanReadTerminology; }
		}

		public override bool CanReplace
		{
			get { return base.CanReplace && hasDS && Rights.CanReadTerminology && Rights.CanWriteTerminology; }
		}

		public override bool CanSearch
		{
			get { return base.CanSearch && hasDS && Rights.CanReadTerminology; }
		}

		public override bool CanUndo
		{
			get { return false; }
		}

		public override bool CanRedo
		{
			get { return false; }
		}

		public override int RecordCount
		{
			// Both counts come straight from the editor, so they are only as current as its last
			// refresh.
			get { return TermEditor.TermCurrentCount; }
		}

		public override int TotalRecords
		{
			get { return TermEditor.TermTotalCount; }
		}

		#endregion

		/// <summary>
		/// Fonts are built only when a data source exists, but the editor always gets the selected
		/// terminology, which may be none.
		/// </summary>
		private void SetBinding()
		{
			// set terminology
			if (hasDS)
			{
				// With the single-font display setting, the source column uses the target
				// culture's font, so both columns look the same.
				TermEditor.SourceFont = Ini_.Cols.BuildIniFont( Ini_.Display.SINGLEFONT ? TgtCul : SrcCul );

				TermEditor.TargetFont = Ini_.Cols.BuildIniFont( TgtCul );
			}
			TermEditor.Termi = TermiSel;
		}

		#region Menu and Controls

		/// <summary>
		/// Reload terminology including RTF counter
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e1"></param>
		private void HandleClickUpdateTermCount( object sender, EventArgs e1 )
		{
			// The editor is refreshed first, then the count job runs in a progress dialog, and the
			// call returns only after that job ends.
			TermEditor.Refresh();

			new PGWDialogwKey( new AsyncTrmCnt( Session_ ), "progress.UpdateTermCount", new string[0] ).DoWorkerAndWait( true );
		}

		private void HandleClickTerminologyExportTBX( object sender, EventArgs e1 )
		{
			// A null path from the save dialog skips the export.
			string path = ExFileDialog.I.ShowSave( Session_, FileExtEnum.tbx );

			if ( path != null )
			{
				try
				{
					// Errors raised while building the parameters or the silent command are shown
					// to the user instead of leaving the handler.
					ShellParas paras = ShellParasFac.CreateTrmXmlExport( Session_, path );

					new CACmd( paras, silent: true );
				}
				catch (Exception ex)
				{
					ExMessageBox.exReportError( ex );
				}
			}
		}

		private void HandleClickTerminologyExportXLSX( object sender, EventArgs e )
		{
			// The dialog control collects the export options for the selected terminology, and its
			// Data is used only if the dialog is confirmed.
			ucTrmExpCA Ctrl = new ucTrmExpCA( Session_, TermiSel );

			if (WinDialogTE.exShow( FindForm(), Ctrl, false ) )
			{
				try
				{
					var paras = ShellParasFac.CreateTrmXLXExport( Ctrl.Data );

					new CACmd( paras, silent: true );
				}
				catch (Exception ex)
				{
					ExMessageBox.exReportError( ex );
				}
			}
		}
		/// <summary>
		/// For compatibility reasons: exports XLS files.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e1"></param>
		private void HandleClickTerminologyExportXLS( object sender, EventArgs e1 )
		{
			// Get the filename
			var frm = new frmExportTerm();
			if (frm.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			string path = ExFileDialog.I.ShowSave( Session_, FileExtEnum.xls );

			if (path == null)
			{
				return;
			}

			// Both flags are passed as the negation of the form's checkboxes: with ProjektOnly
			// checked, projControl is false, and with RemoveEmpty checked, the removeEmpty
			// argument is false.
			bool projControl = !frm.Control.ProjektOnly;
			bool removeEmpty = !frm.Control.RemoveEmpty;

			new PGWDialogwKey( new AsyncTrmExpXls( Session_, new ExpOptionsXls( path, removeEmpty, projControl ) ), "progress.ExportXLS",
				Path.GetFileName( path ) ).DoWorkerAndWait( true );
		}

		/// <summary>
		/// Creates a terminology named in the dialog for the data source's effective source
		/// culture, then registers it and lists it through updTermi2.
		/// </summary>
		private void hcCre( object sender, EventArgs e )
		{
			frmCreateTerminology frm = new frmCreateTerminology( Session_, null );

			if (frm.ShowDialog() == DialogResult.OK)
			{
				TerminologyIF termi =
					ActionsTrm.CreateUpgradeTermi( Session_.TEMaster, Session_.DS.EffSrcCul, frm.TermiName, this );
				if (termi != null)
				{
					// Listeners are told the current terminology is going away before the new one
					// is added to the session.
					Notify( WindowInfo.TerminologyRemove );

					ActionsTrm.TermiAddSafe( Session_, termi );
					updTermi2( termi );
				}
			}
		}

		/// <summary>
		/// The new name is appended to the selector, and it is selected only when nothing was
		/// selected. For example, if the list is empty, the index goes from -1 to 0, which fires
		/// the selection handler; otherwise the current choice stays.
		/// </summary>
		private void updTermi2( TerminologyIF termi )
		{
			cbxTerm.Items.Add( termi.NameFull );
			if (cbxTerm.SelectedIndex < 0)
			{
				cbxTerm.SelectedIndex = cbxTerm.Items.Count - 1;
			}
			updateControls();
			Notify( WindowInfo.TerminologyNew );
			Notify( WindowInfo.TermsContentsChanged );
		}

		private void hcAdd( object o, EventArgs e )
		{
			// The dialog lists terminologies from the master database's meta data; if it is
			// dismissed, hasResult stays false and nothing happens.
			frmSelectTermi frm = new frmSelectTermi( p => AdaDBMetaInfo.I.getMetaDataTermis( Session_.TEMaster, p ) );
			frm.ShowDialog();

			if (frm.hasResult)
			{
				TerminologyIF termi = ActionsTrm.OpenAndUpgradeTermi( Session_.TEMaster, Session_.DS.EffSrcCul, frm.Item.Name, this );
				if (termi != null)
				{
					Notify( WindowInfo.TerminologyRemove );

					ActionsTrm.TermiAddSafe( Session_, termi );
					updTermi2( termi );
				}
			}
		}

		/// <summary>
		/// Reload terminology and invalidate RTF counter
		/// </summary>
		public override void ForceReload()
		{
			// Reloads the selected terminology in a progress dialog, using the check-culture
			// setting, and waits for it. After that, hcInv2(false) clears the RTF caches only if
			// the user setting asks for it.
			ExBackgroundWorkingWF.RunDiaWOKey<PrgSinkIF>( ps =>
			{
				TermiSel.Reload( Ini_.useChkCul, ps );
			},
			// no window parent
			"", true );

			hcInv2( false );
		}

		private void hcReload( object o, EventArgs e )
		{
			ForceReload();
		}

		private void hcInvalidate( object o, EventArgs e )
		{
			hcInv2( true );
		}

		/// <summary>
		/// The menu passes true, which always invalidates the cached RTF marks; other callers
		/// invalidate only when AutoInvalidateTermi is set. The RTFContentChanged notice is sent
		/// either way, carrying the force flag.
		/// </summary>
		public void hcInv2( bool force )
		{
			if (force || Session_.UserSettings.AutoInvalidateTermi)
			{
				// invalidate RTFs
				Session_.CacheTrnTrmMarkAsync.InvalidateAll();
			}

			Notify( WindowInfo.RTFContentChanged, force );
		}

		private void hcFill( object sender, EventArgs e1 )
		{
			frmGenerateTerminology frm = new frmGenerateTerminology( EffCuls );

			// get settings for filling
			if (frm.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}
			// The wait cursor covers the fill job, the data view refresh request and the cache
			// invalidation, and it is reset at the end.
			Cursor = Cursors.WaitCursor;

			bool CaseSensitive = frm.CaseSensitive;

			new PGWDialogwKey( new AsyncGenTrm1( Session_, CaseSensitive ), "progress.GenerateTerminology", new string[0] ).DoWorkerAndWait( true );

			Notify( WindowInfo.DVRefreshRequest );

			// invalidating all languages
			hcInv2( false );

			Cursor = Cursors.Default;
		}

		private void hcRem( object sender, EventArgs e )
		{
			// With nothing selected there is nothing to remove.
			int idx = cbxTerm.SelectedIndex;

			if (idx < 0)
			{
				return;
			}

			Notify( WindowInfo.TerminologyRemove );

			// If the project connection cannot be removed, the error is shown and the session list
			// and selector stay as they were.
			if (!Pro.RemoveTerminologyConnection( Trms.Selected ))
			{
				ExTEMessageBoxIF.ActiveUIFB.ShowError( "error.TerminologyConnectionRemoveFailed" );
				return;
			}
			Trms.Remove( Trms.Selected );
			// The session selection is cleared before the selector item goes away, so TermiSel
			// refers to no terminology until a new one is selected below.
			Session_.Terminologies.SelectedName = null;

			// Mono's ComboBox tells the removal of the selected item as a change to none selected (Windows tells nothing):
			// nothing is announced until the next terminology is selected below
			bool isMono = Type.GetType( "Mono.Runtime" ) != null;
			if (isMono) cbxTerm.SelectedIndexChanged -= HandleTerminologySelectedIndexChanged;
			cbxTerm.Items.RemoveAt( idx );
			if (isMono) cbxTerm.SelectedIndexChanged += HandleTerminologySelectedIndexChanged;

			// An empty list fires no selection change, so the editor is unbound and TerminologyNew
			// is sent here directly.
			if (cbxTerm.Items.Count == 0)
			{
				// disable editor
				TermEditor.Termi = TermiSel;

				Notify( WindowInfo.TerminologyNew );
			}
			else
			{
				// The index is clamped to the new last item. With three items, removing index 2
				// selects index 1; removing index 0 selects index 0, which is the former second
				// entry.
				cbxTerm.SelectedIndex = (idx > (cbxTerm.Items.Count - 1))
					? cbxTerm.Items.Count - 1
					: idx;
			}

			updateControls();
		}

		private void hcGenerate( object sender, EventArgs e1 )
		{
			frmAutoGenerateTerminology frm = new frmAutoGenerateTerminology( Session_ );

			// just close
			if (frm.ShowDialog() == DialogResult.Cancel)
			{
				return;
			}

			// Runs when the job completes: the editor's data cache is reloaded, and the RTF caches
			// are invalidated if the user setting asks for it.
			Action<ComplArgs> fkt = e =>
			{
				TermEditor.UpdateDataCache( null, false );
				hcInv2( false );
			};

			// The job writes into the selected terminology using the Excel path and selection
			// chosen in the dialog.
			new PGWDialogwKey( new AsyncGenTrm2( Session_, TermiSel, fkt, frm.Excelpath, frm.Selection ), "progress.GenerateTerminology", new string[0] ).DoWorkerAndWait( true );
		}

		private void HandleTerminologySelectedIndexChanged( object sender, EventArgs e )
		{
			// The same bracket of TerminologyRemove before and TerminologyNew after is used by
			// every path that changes the selected terminology.
			Notify( WindowInfo.TerminologyRemove );

			Trms.SelectedName = cbxTerm.SelectedItem as string;

			// The null checks let this run when the session has no terminology list or nothing is
			// selected.
			Trms?.Selected?.SwitchCul( EffCuls, Ini_.useChkCul, PrgSinkDummy.I );

			updateControls();

			SetBinding();

			Notify( WindowInfo.TerminologyNew );
		}

		/// <summary>
		/// Returns one Tools entry whose list holds this window's Terminology submenu at position
		/// 0.
		/// </summary>
		public override Dictionary<ToolStripItem, List<MenuItemEntry>> GetMenu()
		{
			Dictionary<ToolStripItem, List<MenuItemEntry>> root = new Dictionary<ToolStripItem, List<MenuItemEntry>>();

			List<MenuItemEntry> toolsMenu = new List<MenuItemEntry>();
			ToolStripItem tools = new ToolStripMenuItem( Resources.ExLngTxts.ExlngDefTxt( "frmMain.mnuTools" ) );
			tools.Name = "mnuTools";

			toolsMenu.Add( new MenuItemEntry( 0, this.mnuTerminology, new MenuEntry( false, true, false, true, true ) ) );

			root.Add( tools, toolsMenu );
			return root;
		}

		#endregion

		/// <summary>
		/// Rebuilds the selector from the session's terminologies and selects the first one, which
		/// fires the selection handler and rebinds the editor. An out-of-range error from that
		/// assignment is ignored.
		/// </summary>
		private void updBRABEVIO()
		{
			this.cbxTerm.Items.Clear();
			if (hasTrms)
			{
				foreach (TerminologyIF t in Trms?.All)
				{
					this.cbxTerm.Items.Add( t.NameFull );
				}

				if (Trms.Count > 0)
				{
					try
					{
						this.cbxTerm.SelectedIndex = 0;
					}
					catch (ArgumentOutOfRangeException) { }
				}
			}
		}

		/// <summary>
		/// Sets every control's state from the data source and rights. For the remove button, the
		/// last assignment wins, so it depends on CanCreateOrAddTerminology and not on canAdd.
		/// </summary>
		private void updateControls()
		{
			this.mnuTerminology.Enabled = Session_.hasDS;
			this.mnuTerminologyAdd.Enabled = this.mnuTerminologyCreate.Enabled = this.canAdd;
			this.mnuTerminologyGenerate.Enabled = this.canWrit;
			this.mnuTerminologyReload.Enabled = this.mnuTerminologyExportTBX.Enabled = this.mnuTerminologyExportXLS.Enabled
				= this.mnuTerminologyExportXLSX.Enabled = this.canRead;
			// The XLSX item stays hidden whenever controls are updated, even though it is enabled
			// alongside the other exports.
			this.mnuTerminologyExportXLSX.Visible = false; // obsolete, use Excel
			this.mnuTerminologyInvalidate.Enabled = this.hasSelTC;
			this.mnuTerminologyFill.Enabled = this.hasSelTC && Rights.CanWriteTerminology;
			this.btnRemoveTerm.Enabled = this.hasSelTC && this.canAdd;
			this.btnUpdateTermCount.Enabled = this.canRead;
			this.TermEditor.Visible = this.canRead;
			this.TermEditor.Enabled = this.canWrit;
			this.cbxTerm.Enabled = this.canSelTermi;
			btnUpdateTermCount.Enabled = canRead;
			btnRemoveTerm.Enabled = hasSelTC && Rights.CanCreateOrAddTerminology;
		}

		/// <summary>
		/// Menu states are set in updateControls instead.
		/// </summary>
		public override void UpdateMenuStates()
		{
		}

		#region Clipboard

		private bool TBActive => ActiveControl == TermEditor &&
					TermEditor.ActiveControl is TextBox;

		/// <summary>
		/// Null when the editor's focused control is not a text box, so the clipboard methods below
		/// then do nothing.
		/// </summary>
		private TextBox activeTB => TermEditor.ActiveControl as TextBox;


		public override void Cut()
		{
			// Clipboard actions act only when the term editor has focus; otherwise they are
			// ignored.
			if (ActiveControl == TermEditor)
			{
				activeTB?.Cut();
			}

		}

		public override void Copy()
		{
			if (ActiveControl == TermEditor)
			{
				activeTB?.Copy();
			}
		}

		public override void Paste()
		{
			if (ActiveControl == TermEditor)
			{
				activeTB?.Paste();
			}
		}

		public override void Delete()
		{
			if (ActiveControl == TermEditor)
			{
				// Clear empties the whole text box, not just the selected text.
				activeTB?.Clear();
			}
		}

		public override void Undo()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public override void Redo()
		{
			throw new Exception( "The method or operation is not implemented." );
		}


		public override void Filter()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public override void RemoveFilter()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public override void Print()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		public override void PrintPreview()
		{
			throw new Exception( "The method or operation is not implemented." );
		}

		#endregion

		#region Window events

		/// <summary>
		/// Dispatches window events. A change of primary terminology rebinds the editor, updates
		/// controls and rebuilds the selector; that rebuild selects the first entry and fires the
		/// selection handler. Fonts are bound last.
		/// </summary>
		public override void Update( string name, WindowInfo info, params object[] data )
		{
			switch (info)
			{
			case WindowInfo.PrimaryTerminologyChanged:
				TermEditor.Termi = TermiSel;
				updateControls();
				updBRABEVIO();
				SetBinding();
				break;

			case WindowInfo.TerminologyNew:
				updateControls();
				break;

			case WindowInfo.TerminologySettingsChanged:
				TermEditor.UpdateDataCache( null, true );
				break;

			case WindowInfo.WorkingFinished:
				// data[0] is expected to be the finished worker and is cast to BGW.
				if (data != null && ActiveWorkers.Contains( (BGW)data[0] ))
				{
					ActiveWorkers.Remove( (BGW)data[0] );
				}
				break;

			case WindowInfo.NewFileAvailable:
				// The reference check makes the editor reload only when this window is the one
				// named as the target.
				if (data != null && data[0] == (object)this)
				{
					TermEditor.UpdateDataCache( null, false );
					TermEditor.Refresh();
				}
				break;

			case WindowInfo.DisplaySettingsChanged:
				TermEditor.Invalidate();
				break;
			}
		}

		#endregion
	}
}
