/*
 * Collects find and replace text, a match mode chosen by three radio buttons, a target table
 * column and extra options from the embedded ucSearchOptions, and exposes them together as a
 * Searchsettings snapshot through Settings. Every change to either text box, to the column
 * selection or to the plain-text radio button runs updateButtons, which decides which of Find,
 * Replace and Replace All can be clicked. Modus shows or hides the replace widgets. Collapsed
 * hides the option area, and the two option buttons then raise evSizeChg so the host can resize.
 * Engine maps the chosen mode to an engine held in SEs, so SEs must be assigned before Engine is
 * read.
 */
using Telvinia.Component;
using System;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.TE.Components.Search;
using PJLControls;

namespace Telvinia.UIForms.TE
{
	/// <summary>
	/// Winforms-panel for the first stage of searching, setting search modus and culture etc.
	/// </summary>
	public class ucReplace : UserControl, ISearchWin
	{

		#region props

		/// <summary>
		/// ref to singletons for switching search engine
		/// </summary>
		public SearchEngines SEs { get; set; }
        /// <summary>
        /// the close button
        /// </summary>
		public Button BtnClose => btnClose;
        /// <summary>
        /// the find button
        /// </summary>
        public Button BtnFnd => btnFind;
        /// <summary>
        /// the replace button
        /// </summary>
        public Button BtnRep => btnReplace;
        /// <summary>
        /// the replace all button
        /// </summary>
		public Button BtnRepAll => btnReplaceAll;
        /// <summary>
        /// the search string brabevio
        /// </summary>
		public ComboBox BrabevioFind => cbxFind;
        /// <summary>
        /// the replace string brabevio
        /// </summary>
		public ComboBox BrabevioReplace => cbxReplace;
        /// <summary>
        /// the culture brabevio
        /// </summary>
		public ComboBox BrabevioColumns => cbCulCol;
        /// <summary>
        /// true, if todays search expr is filled
        /// </summary>
        public bool HasTxtFnd => TxtFnd.exIsNotNullOrEmpty();
        /// <summary>
        /// true, if todays replace str is filled
        /// </summary>
		public bool HasTxtRep => TxtRep.exIsNotNullOrEmpty();
        /// <summary>
        /// extra search options
        /// </summary>
        public SearchExtraSettings Opts { get => ucSearchOptions.Opts; set => ucSearchOptions.Opts = value; }
        /// <summary>
        /// the todays search engine
        /// </summary>
		public ISearchEngine Engine => rbSearchModeRegex.Checked ? (ISearchEngine)SEs.rxEngine : (rbSearchModeFlat.Checked ? (ISearchEngine)SEs.plainEngine : (ISearchEngine)SEs.wcEngine);
        /// <summary>
        /// the todays expr to find
        /// </summary>
        public string TxtFnd => BrabevioFind.Text;
        /// <summary>
        /// the todays replace target
        /// </summary>
        public string TxtRep => BrabevioReplace.Text;
        /// <summary>
        /// the search method
        /// </summary>
        protected ModusSearch _modus = ModusSearch.Replace;

        #endregion props

        #region ctor
        /// <summary>
        /// std ctor
        /// </summary>
        public ucReplace()
		{
			InitializeComponent();

			// Items are DataGridViewColumn objects; the list shows their header text while
			// SelectedItem stays the column object, which Settings casts back.
			cbCulCol.DisplayMember = nameof(DataGridViewColumn.HeaderText);

			// Both text boxes share one handler because enabling the buttons depends on the search
			// text and the mode together.
			BrabevioFind.TextChanged += hTextChg;
			BrabevioReplace.TextChanged += hTextChg;
			// Runs the check once at construction: the text is empty and no column is selected, so
			// Find, Replace and Replace All all start disabled.
			hTextChg(this, EventArgs.Empty);
		}

        #endregion ctor

		#region API

        /// <summary>
        /// the search method
        /// </summary>
		[System.ComponentModel.Browsable(false)]
		public ModusSearch Modus { get => _modus; set { if (_modus != value) { _modus = value; updateMode(); } } }
        /// <summary>
        /// true if search for todays text
        /// </summary>
		public bool isSearch => Modus == ModusSearch.Search;
        /// <summary>
        /// true if replace todays text 
        /// </summary>
		public bool isReplace => Modus ==  ModusSearch.Replace;

		#endregion API

		#region eventhandling

		/// <summary>
		/// just to update win accordingly to todays set text
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void hTextChg(object sender, EventArgs e)
        {
			updateButtons();
		}

        /// <summary>
		/// called, when user wants to expand and compress decorative options, as soon as the event has completed
		/// </summary>
		public event Action evSizeChg;

        /// <summary>
        /// eventhdl for LinkLabels, updates display size, after evt completed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOptsLess_Click(object sender, EventArgs e)
        {
            // Shares its body with btnOptsMore_Click; this handler serves the "Options < <"
            // button, the other serves "Options > >".
            Collapsed = !Collapsed;
            // Raised after the Collapsed setter has changed visibility, so a handler measures the
            // new size.
            evSizeChg.Invoke();
        }

        private void btnOptsMore_Click(object sender, EventArgs e)
        {
            Collapsed = !Collapsed;
            evSizeChg.Invoke();
        }
        #endregion eventhandling

        /// <summary>
        /// for replace handling showing proper buttons etc.
        /// </summary>
        private void updateMode()
        {
			(btnReplaceAll.Visible, cbxReplace.Visible, lblReplace.Visible, btnReplace.Visible) = (isReplace, isReplace, isReplace, isReplace);
		}
        /// <summary>
        /// proper enable for todays button
        /// </summary>
		internal void updateButtons()
		{
			btnFind.Enabled = HasTxtFnd;
            // Overrides the line above, so Find also needs a column, whatever the text.
            if(cbCulCol.SelectedItem == null) btnFind.Enabled = false;
            btnReplace.Enabled = btnReplaceAll.Enabled = HasTxtFnd && getUseFlatSearch;
		}

		/// <summary>
        /// shorthand to get flat search usage
        /// </summary>
		public bool getUseFlatSearch => rbSearchModeFlat.Checked;

        /// <summary>
        /// the radiobuttons for search mode has changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbFlatChg(object sender, EventArgs e)
        {
			// The plain-text radio raises CheckedChanged both when it becomes checked and when it
			// is unchecked, so every switch to or from plain text passes through here.
			cbxReplace.Enabled = getUseFlatSearch;
            // Wildcard and regex modes set AllowBack on the options control to true; plain-text
            // mode leaves it as it is.
            if(!rbSearchModeFlat.Checked)ucSearchOptions.AllowBack = true;
            updateButtons(); 
		}

        private void cbCulCol_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateButtons();  
        }

        /// <summary>
        /// has the search criteria changed ?
        /// </summary>
		[System.ComponentModel.Browsable(false)]
		public bool SearchChanged { get; set; }

        /// <summary>
        /// update replace box and buttons when the selected column changes
        /// </summary>
        /// <param name="o"></param>
        /// <param name="e"></param>
		private void CulColValueChanged(object o, EventArgs e)
        {
            // Same result as rbFlatChg apart from AllowBack; this handler is hooked only by
            // setcol.
            cbxReplace.Enabled = getUseFlatSearch;
            updateButtons();
        }

        /// <summary>
        /// called to restore build preconditions for current search view
        /// </summary>
        /// <param name="col"></param>
		private void setcol(System.Windows.Forms.DataGridViewColumn col)
		{
			// A null column leaves the current selection and the subscription unchanged.
			if (col == null) return;
			cbCulCol.SelectedValueChanged += CulColValueChanged;
			// A column that is not among the items clears the selection, and with no selected item
			// updateButtons keeps Find disabled.
			BrabevioColumns.SelectedItem = BrabevioColumns.Items.Contains(col) ? col : null;
		}

        /// <summary>
        /// which search type should be used for todays search
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SearchTypEnum SearchType
        {
            // Wildcard is checked first, then regex; when neither is checked the mode reads as
            // plain text.
            get => rbSearchModeWildcard.Checked ? SearchTypEnum.Wildcard : (rbSearchModeRegex.Checked ? SearchTypEnum.Regex : SearchTypEnum.Plain);
            // codepage, the code point panel's type, is ignored and the current mode stays. Setting the plain-text radio first
            // raises rbFlatChg whenever its state changes.
            set { if (value == SearchTypEnum.codepage) return; rbSearchModeFlat.Checked = value == SearchTypEnum.Plain; rbSearchModeWildcard.Checked = value == SearchTypEnum.Wildcard; rbSearchModeRegex.Checked = value == SearchTypEnum.Regex; }
        }

        /// <summary>
        /// should todays replace be inverted ?
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Invert { get; set; }

        /// <summary>
        /// show decorative options ? (like hide / unhide in old university days small expand decorations
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public bool Collapsed
		{
			get => _collapsed;
			set
			{
				// True hides the mode group, the options, the column selector and the "Options <
				// <" button and shows only "Options > >"; false does the reverse. Hiding the
				// column box keeps its selection, so Find stays usable while collapsed.
				_collapsed = value;
				(gbSearchMode.Visible, ucSearchOptions.Visible, pnlOpts.Visible, cbCulCol.Visible, pnlCol.Visible, btnOptsLess.Visible, btnOptsMore.Visible) = (!value, !value, !value, !value, !value, !value, value);
			} 
		}

        /// <summary>
        /// protected backing var for show code expansions
        /// </summary>
		protected bool _collapsed;

		#region ISearchWin

        /// <summary>
        /// gme or set todays search data
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public Searchsettings Settings
        {
			// A new snapshot is built on each read; Column is null when no column is selected, and
			// Options is the options control's current Opts.
			get => 
				new Searchsettings
				{
					Collapsed = Collapsed,
					CurrentReplaceText = cbxReplace.Text,
					CurrentSearchText = cbxFind.Text,
					SearchForw = ucSearchOptions.SearchDown,
					SearchType = SearchType,
					Options = Opts,
					Invert = Invert,
					Column = (System.Windows.Forms.DataGridViewColumn)cbCulCol.SelectedItem
				};

            set
            {
                // The column is applied before the texts, so the TextChanged calls to
                // updateButtons below already see the restored column.
                setcol(value.Column);
                // A null text in the settings keeps what the box already shows.
                cbxFind.Text = value.CurrentSearchText ?? cbxFind.Text;
                cbxReplace.Text = value.CurrentReplaceText ?? cbxReplace.Text;
                // Changing the mode here can run rbFlatChg, which refreshes the replace box and
                // the buttons.
                SearchType = value.SearchType;
				Opts = value.Options;
                Invert = value.Invert;
				// Applied last, and unlike the option buttons this raises no evSizeChg, so the
				// caller must handle any resize itself.
				Collapsed = value.Collapsed;
            }
		}

        /// <summary>
		/// should search for todays search term forward ?
		/// </summary>
		public bool SearchForw => ucSearchOptions.SearchDown;

		#endregion ISearchWin

		#region Designer_added_stuff

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			// Only managed resources held in components are disposed here; the child controls are
			// released by the base class.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox gbSearchMode;
        private System.Windows.Forms.RadioButton rbSearchModeRegex;
        private System.Windows.Forms.RadioButton rbSearchModeWildcard;
        private System.Windows.Forms.RadioButton rbSearchModeFlat;
        private System.Windows.Forms.Button btnOptsLess;
        private System.Windows.Forms.Panel pnlTextEnter;
        private System.Windows.Forms.Label lblFind;
        private System.Windows.Forms.Label lblReplace;
        private System.Windows.Forms.ComboBox cbxFind;
        private System.Windows.Forms.ComboBox cbxReplace;
        /// <summary>
        /// Holds DataGridViewColumn objects, shown by header text; its selection is the target
        /// column of the search.
        /// </summary>
        private System.Windows.Forms.ComboBox cbCulCol;
        private System.Windows.Forms.TableLayoutPanel mainTbl;
        private System.Windows.Forms.TableLayoutPanel tblOpts;
        /// <summary>
        /// Supplies the extra options, the search direction and the AllowBack flag used by this
        /// panel.
        /// </summary>
        private ucSearchOptions ucSearchOptions;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnFind;
        private System.Windows.Forms.Button btnReplace;
        private System.Windows.Forms.Button btnReplaceAll;
        /// <summary>
        /// The only control left visible in the option area while Collapsed is true.
        /// </summary>
        private System.Windows.Forms.Button btnOptsMore;
        private System.Windows.Forms.Panel pnlPlaceHolder;
        private System.Windows.Forms.Panel pnlCol;
        private System.Windows.Forms.Label lblColumn;
        private System.Windows.Forms.Panel pnlOpts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// Desiugner built GUI
        /// </summary>
        private void InitializeComponent()
		{
            Telvinia.TE.Components.Search.SearchExtraSettings searchExtraSettings1 = new Telvinia.TE.Components.Search.SearchExtraSettings();
            this.btnOptsLess = new System.Windows.Forms.Button();
            this.pnlTextEnter = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblFind = new System.Windows.Forms.Label();
            this.cbxReplace = new System.Windows.Forms.ComboBox();
            this.lblReplace = new System.Windows.Forms.Label();
            this.cbxFind = new System.Windows.Forms.ComboBox();
            this.cbCulCol = new System.Windows.Forms.ComboBox();
            this.gbSearchMode = new System.Windows.Forms.GroupBox();
            this.rbSearchModeRegex = new System.Windows.Forms.RadioButton();
            this.rbSearchModeWildcard = new System.Windows.Forms.RadioButton();
            this.rbSearchModeFlat = new System.Windows.Forms.RadioButton();
            this.mainTbl = new System.Windows.Forms.TableLayoutPanel();
            this.pnlButtons = new System.Windows.Forms.Panel();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnFind = new System.Windows.Forms.Button();
            this.btnReplace = new System.Windows.Forms.Button();
            this.btnReplaceAll = new System.Windows.Forms.Button();
            this.tblOpts = new System.Windows.Forms.TableLayoutPanel();
            this.btnOptsMore = new System.Windows.Forms.Button();
            this.pnlPlaceHolder = new System.Windows.Forms.Panel();
            this.pnlCol = new System.Windows.Forms.Panel();
            this.lblColumn = new System.Windows.Forms.Label();
            this.pnlOpts = new System.Windows.Forms.Panel();
            this.ucSearchOptions = new ucSearchOptions();
            this.pnlTextEnter.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gbSearchMode.SuspendLayout();
            this.mainTbl.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.tblOpts.SuspendLayout();
            this.pnlCol.SuspendLayout();
            this.pnlOpts.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOptsLess
            // 
            this.btnOptsLess.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOptsLess.Location = new System.Drawing.Point(465, 101);
            this.btnOptsLess.Name = "btnOptsLess";
            this.btnOptsLess.Size = new System.Drawing.Size(90, 23);
            this.btnOptsLess.TabIndex = 91;
            this.btnOptsLess.Text = "Options < <";
            this.btnOptsLess.UseVisualStyleBackColor = true;
            this.btnOptsLess.Click += new System.EventHandler(this.btnOptsLess_Click);
            // 
            // pnlTextEnter
            // 
            this.pnlTextEnter.Controls.Add(this.tableLayoutPanel1);
            this.pnlTextEnter.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTextEnter.Location = new System.Drawing.Point(0, 0);
            this.pnlTextEnter.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlTextEnter.Name = "pnlTextEnter";
            this.pnlTextEnter.Size = new System.Drawing.Size(560, 55);
            this.pnlTextEnter.TabIndex = 41;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.lblFind, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.cbxReplace, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblReplace, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.cbxFind, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(560, 55);
            this.tableLayoutPanel1.TabIndex = 17;
            // 
            // lblFind
            // 
            this.lblFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblFind.AutoSize = true;
            this.lblFind.Location = new System.Drawing.Point(3, 3);
            this.lblFind.Margin = new System.Windows.Forms.Padding(3);
            this.lblFind.Name = "lblFind";
            this.lblFind.Padding = new System.Windows.Forms.Padding(3);
            this.lblFind.Size = new System.Drawing.Size(84, 19);
            this.lblFind.TabIndex = 15;
            this.lblFind.Text = "Find:";
            // 
            // cbxReplace
            // 
            this.cbxReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxReplace.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxReplace.FormattingEnabled = true;
            this.cbxReplace.Location = new System.Drawing.Point(93, 30);
            this.cbxReplace.Name = "cbxReplace";
            this.cbxReplace.Size = new System.Drawing.Size(464, 21);
            this.cbxReplace.TabIndex = 2;
            // 
            // lblReplace
            // 
            this.lblReplace.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblReplace.AutoSize = true;
            this.lblReplace.Location = new System.Drawing.Point(3, 30);
            this.lblReplace.Margin = new System.Windows.Forms.Padding(3);
            this.lblReplace.Name = "lblReplace";
            this.lblReplace.Padding = new System.Windows.Forms.Padding(3);
            this.lblReplace.Size = new System.Drawing.Size(84, 19);
            this.lblReplace.TabIndex = 16;
            this.lblReplace.Text = "Replace with:";
            // 
            // cbxFind
            // 
            this.cbxFind.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxFind.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxFind.FormattingEnabled = true;
            this.cbxFind.Location = new System.Drawing.Point(93, 3);
            this.cbxFind.Name = "cbxFind";
            this.cbxFind.Size = new System.Drawing.Size(464, 21);
            this.cbxFind.TabIndex = 1;
            // 
            // cbCulCol
            // 
            this.cbCulCol.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCulCol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCulCol.FormattingEnabled = true;
            this.cbCulCol.Location = new System.Drawing.Point(87, 3);
            this.cbCulCol.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.cbCulCol.Name = "cbCulCol";
            this.cbCulCol.Size = new System.Drawing.Size(373, 21);
            this.cbCulCol.TabIndex = 41;
            this.cbCulCol.SelectedIndexChanged += new System.EventHandler(this.cbCulCol_SelectedIndexChanged);
            // 
            // gbSearchMode
            // 
            this.gbSearchMode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gbSearchMode.BackColor = System.Drawing.SystemColors.Control;
            this.gbSearchMode.Controls.Add(this.rbSearchModeRegex);
            this.gbSearchMode.Controls.Add(this.rbSearchModeWildcard);
            this.gbSearchMode.Controls.Add(this.rbSearchModeFlat);
            this.gbSearchMode.Location = new System.Drawing.Point(3, 3);
            this.gbSearchMode.Name = "gbSearchMode";
            this.gbSearchMode.Size = new System.Drawing.Size(205, 92);
            this.gbSearchMode.TabIndex = 9;
            this.gbSearchMode.TabStop = false;
            this.gbSearchMode.Text = "Search mode";
            // 
            // rbSearchModeRegex
            // 
            this.rbSearchModeRegex.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbSearchModeRegex.Location = new System.Drawing.Point(6, 65);
            this.rbSearchModeRegex.Name = "rbSearchModeRegex";
            this.rbSearchModeRegex.Size = new System.Drawing.Size(193, 17);
            this.rbSearchModeRegex.TabIndex = 23;
            this.rbSearchModeRegex.Text = "Enable regular Expr.";
            this.rbSearchModeRegex.UseVisualStyleBackColor = true;
            // 
            // rbSearchModeWildcard
            // 
            this.rbSearchModeWildcard.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbSearchModeWildcard.BackColor = System.Drawing.SystemColors.Control;
            this.rbSearchModeWildcard.Location = new System.Drawing.Point(6, 42);
            this.rbSearchModeWildcard.Name = "rbSearchModeWildcard";
            this.rbSearchModeWildcard.Size = new System.Drawing.Size(193, 17);
            this.rbSearchModeWildcard.TabIndex = 22;
            this.rbSearchModeWildcard.Text = "Enable wildcards";
            this.rbSearchModeWildcard.UseVisualStyleBackColor = false;
            // 
            // rbSearchModeFlat
            // 
            this.rbSearchModeFlat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rbSearchModeFlat.Checked = true;
            this.rbSearchModeFlat.Location = new System.Drawing.Point(6, 19);
            this.rbSearchModeFlat.Name = "rbSearchModeFlat";
            this.rbSearchModeFlat.Size = new System.Drawing.Size(193, 17);
            this.rbSearchModeFlat.TabIndex = 21;
            this.rbSearchModeFlat.TabStop = true;
            this.rbSearchModeFlat.Text = "Plain Text";
            this.rbSearchModeFlat.UseVisualStyleBackColor = true;
            this.rbSearchModeFlat.CheckedChanged += new System.EventHandler(this.rbFlatChg);
            // 
            // mainTbl
            // 
            this.mainTbl.AutoSize = true;
            this.mainTbl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.mainTbl.ColumnCount = 1;
            this.mainTbl.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.mainTbl.Controls.Add(this.pnlTextEnter, 0, 0);
            this.mainTbl.Controls.Add(this.pnlButtons, 0, 2);
            this.mainTbl.Controls.Add(this.tblOpts, 0, 1);
            this.mainTbl.Location = new System.Drawing.Point(0, 0);
            this.mainTbl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.mainTbl.Name = "mainTbl";
            this.mainTbl.RowCount = 3;
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.mainTbl.Size = new System.Drawing.Size(560, 241);
            this.mainTbl.TabIndex = 100;
            // 
            // pnlButtons
            // 
            this.pnlButtons.BackColor = System.Drawing.SystemColors.Control;
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Controls.Add(this.btnFind);
            this.pnlButtons.Controls.Add(this.btnReplace);
            this.pnlButtons.Controls.Add(this.btnReplaceAll);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlButtons.Location = new System.Drawing.Point(0, 211);
            this.pnlButtons.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(560, 30);
            this.pnlButtons.TabIndex = 96;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(465, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(90, 23);
            this.btnClose.TabIndex = 95;
            this.btnClose.Text = "&Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // btnFind
            // 
            this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFind.Enabled = false;
            this.btnFind.Location = new System.Drawing.Point(370, 4);
            this.btnFind.Name = "btnFind";
            this.btnFind.Size = new System.Drawing.Size(90, 23);
            this.btnFind.TabIndex = 94;
            this.btnFind.Text = "&Find Next";
            this.btnFind.UseVisualStyleBackColor = true;
            // 
            // btnReplace
            // 
            this.btnReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplace.Location = new System.Drawing.Point(178, 3);
            this.btnReplace.Name = "btnReplace";
            this.btnReplace.Size = new System.Drawing.Size(90, 23);
            this.btnReplace.TabIndex = 92;
            this.btnReplace.Text = "&Replace";
            this.btnReplace.UseVisualStyleBackColor = true;
            // 
            // btnReplaceAll
            // 
            this.btnReplaceAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReplaceAll.Location = new System.Drawing.Point(274, 4);
            this.btnReplaceAll.Name = "btnReplaceAll";
            this.btnReplaceAll.Size = new System.Drawing.Size(90, 23);
            this.btnReplaceAll.TabIndex = 93;
            this.btnReplaceAll.Text = "Replace &All";
            this.btnReplaceAll.UseVisualStyleBackColor = true;
            // 
            // tblOpts
            // 
            this.tblOpts.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblOpts.AutoSize = true;
            this.tblOpts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblOpts.BackColor = System.Drawing.SystemColors.Control;
            this.tblOpts.ColumnCount = 3;
            this.tblOpts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 220F));
            this.tblOpts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.tblOpts.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tblOpts.Controls.Add(this.btnOptsMore, 2, 2);
            this.tblOpts.Controls.Add(this.gbSearchMode, 0, 0);
            this.tblOpts.Controls.Add(this.pnlPlaceHolder, 0, 2);
            this.tblOpts.Controls.Add(this.pnlCol, 0, 1);
            this.tblOpts.Controls.Add(this.pnlOpts, 1, 0);
            this.tblOpts.Controls.Add(this.btnOptsLess, 2, 1);
            this.tblOpts.Location = new System.Drawing.Point(0, 55);
            this.tblOpts.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.tblOpts.Name = "tblOpts";
            this.tblOpts.RowCount = 3;
            this.tblOpts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblOpts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblOpts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblOpts.Size = new System.Drawing.Size(560, 156);
            this.tblOpts.TabIndex = 97;
            // 
            // btnOptsMore
            // 
            this.btnOptsMore.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOptsMore.Location = new System.Drawing.Point(465, 130);
            this.btnOptsMore.Name = "btnOptsMore";
            this.btnOptsMore.Size = new System.Drawing.Size(90, 23);
            this.btnOptsMore.TabIndex = 92;
            this.btnOptsMore.Text = "Options > >";
            this.btnOptsMore.UseVisualStyleBackColor = true;
            this.btnOptsMore.Click += new System.EventHandler(this.btnOptsMore_Click);
            // 
            // pnlPlaceHolder
            // 
            this.tblOpts.SetColumnSpan(this.pnlPlaceHolder, 2);
            this.pnlPlaceHolder.Location = new System.Drawing.Point(0, 127);
            this.pnlPlaceHolder.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.pnlPlaceHolder.Name = "pnlPlaceHolder";
            this.pnlPlaceHolder.Size = new System.Drawing.Size(400, 0);
            this.pnlPlaceHolder.TabIndex = 93;
            // 
            // pnlCol
            // 
            this.tblOpts.SetColumnSpan(this.pnlCol, 2);
            this.pnlCol.Controls.Add(this.lblColumn);
            this.pnlCol.Controls.Add(this.cbCulCol);
            this.pnlCol.Location = new System.Drawing.Point(0, 99);
            this.pnlCol.Margin = new System.Windows.Forms.Padding(0, 1, 0, 1);
            this.pnlCol.Name = "pnlCol";
            this.pnlCol.Size = new System.Drawing.Size(460, 27);
            this.pnlCol.TabIndex = 94;
            // 
            // lblColumn
            // 
            this.lblColumn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblColumn.AutoSize = true;
            this.lblColumn.Location = new System.Drawing.Point(3, 3);
            this.lblColumn.Margin = new System.Windows.Forms.Padding(3);
            this.lblColumn.Name = "lblColumn";
            this.lblColumn.Padding = new System.Windows.Forms.Padding(3);
            this.lblColumn.Size = new System.Drawing.Size(51, 19);
            this.lblColumn.TabIndex = 17;
            this.lblColumn.Text = "Column:";
            // 
            // pnlOpts
            // 
            this.pnlOpts.Controls.Add(this.ucSearchOptions);
            this.pnlOpts.Location = new System.Drawing.Point(223, 3);
            this.pnlOpts.Name = "pnlOpts";
            this.pnlOpts.Size = new System.Drawing.Size(177, 92);
            this.pnlOpts.TabIndex = 95;
            // 
            // ucSearchOptions
            // 
            this.ucSearchOptions.AllowBack = true;
            this.ucSearchOptions.AutoSize = true;
            this.ucSearchOptions.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ucSearchOptions.Location = new System.Drawing.Point(0, 0);
            this.ucSearchOptions.Margin = new System.Windows.Forms.Padding(0);
            this.ucSearchOptions.Name = "ucSearchOptions";
            this.ucSearchOptions.Opts = searchExtraSettings1;
            this.ucSearchOptions.Padding = new System.Windows.Forms.Padding(3);
            this.ucSearchOptions.Size = new System.Drawing.Size(181, 96);
            this.ucSearchOptions.TabIndex = 40;
            // 
            // ucReplace
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.mainTbl);
            this.Margin = new System.Windows.Forms.Padding(0, 0, 0, 0);
            this.Name = "ucReplace";
            this.Size = new System.Drawing.Size(560, 241);
            this.pnlTextEnter.ResumeLayout(false);
            this.pnlTextEnter.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gbSearchMode.ResumeLayout(false);
            this.mainTbl.ResumeLayout(false);
            this.mainTbl.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.tblOpts.ResumeLayout(false);
            this.pnlCol.ResumeLayout(false);
            this.pnlCol.PerformLayout();
            this.pnlOpts.ResumeLayout(false);
            this.pnlOpts.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Designer_added_stuff
    }
}
