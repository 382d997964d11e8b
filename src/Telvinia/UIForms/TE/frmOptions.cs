/*
 * Shows a tabbed options dialog that copies the session's user settings into its controls and
 * writes the edited values back. The constructor fills the language list, widens the thread
 * limits, loads values with FromSession and then hides or disables sections by edition, data
 * source and terminology state. ToSession is the caller's step for saving the controls' state into
 * the session. Most properties read and write a control directly. The terminology, auto-revision
 * and autocomplete choices are kept in backing values that the property setters and the
 * CheckedChanged handlers both update. The Test button runs a TCP check against each server row on
 * the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Telvinia.AutoTranslation;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.UIForms.TE
{
    public partial class frmOptions : Form
    {
        // backing for properties that track a bit more
        private string _matchTermChoice = null;
        /// <summary>
        /// Holds 1, 2 or 3 once AutorevisionState or a checked auto-revision radio button has set
        /// it, and stays 0 before that.
        /// </summary>
        private int _autoRevState;

        /// <summary>
        /// Copies each user setting into its control through the private setters, so the control
        /// ranges apply here: a row height outside 1..40 or a thread count outside the widened
        /// limits makes NumericUpDown throw.
        /// </summary>
        private void FromSession(SessionIF s)
        {
            //UI
            this.MenuLanguage = CulFac.FromSG(s.UserSettings.UILanguage, false);
            this.EnableRTL = s.UserSettings.EnableRTLInput;
            this.DynamicFilter = s.UserSettings.EditDynFilter;
            //Files
            this.ValidateLanguages = s.UserSettings.ValidateLanguages;
            //Directories
            this.AutoRowHeight = s.UserSettings.AutoRowHeight;
            this.RowHeightLines = s.UserSettings.RowHeightLines;
            this.ShowCompressedNumbers = s.UserSettings.ShowCompressedNumbers;
            this.ActivateTargetHighlight = s.UserSettings.ActivateTargetHighlight;
            this.HighlightColor = s.UserSettings.HighlightColor;
            this.SpellCheckDictionaryPath = s.UserSettings.SpellCheckDictionaryPath;

            // An empty user dictionary path is replaced in the session object itself, so this
            // default persists even if the dialog is later cancelled.
            if (String.IsNullOrEmpty(s.UserSettings.SpellCheckUserDictionaryPath))
                s.UserSettings.SpellCheckUserDictionaryPath = S.FILES.APP_DATA_DIR;

            this.SpellCheckUserDictionaryPath = s.UserSettings.SpellCheckUserDictionaryPath;
            this.ActivateSpellCheck = s.UserSettings.ActivateSpellCheck;
            this.AutosaveInterval = s.UserSettings.AutosaveInterval;
            this.CheckForUpdates = s.UserSettings.CheckForUpdates;
            this.PGDumpPath = s.UserSettings.PGDumpPath;
            this.BackupFiles = s.UserSettings.BackupFiles;
            this.BackupFileFormat = s.UserSettings.BackupFilesFormat;
            this.CloseOnExitButton = s.UserSettings.CloseOnExitButton;
            GoogleAPIkey = s.UserSettings.GoogleAPIkey;
            DeeplAPIkey = s.UserSettings.DeeplAPIkey;
            this.matchTermChoice = s.UserSettings.TermMatchOption;
            // AutoRevision is stored as text, so a non-numeric value makes int.Parse throw, and a
            // number other than 1, 2 or 3 makes the setter throw ArgumentException.
            this.AutorevisionState = int.Parse(s.UserSettings.AutoRevision);
            // Setting Checked raises chkboxAutoCompletion_CheckChanged only when the value
            // changes. A stored "False" leaves AutoCompletionEnabled at its default false, which
            // still matches.
            chkAutoCompleteEnable.Checked = bool.Parse(s.UserSettings.AutoCompletionEnabled);
            cbTermMatchEdit.Checked = s.UserSettings.TermMatchEdit;
            cbThreadFilterEnable.Checked = s.UserSettings.UseMultiThreading;
            numThreadFilterThreadCnt.Value = s.UserSettings.ThreadCount;
            numThreadFilterChunkCnt.Value = s.UserSettings.ThreadChunkCount;
            TrmMarkInvalidateAuto = s.UserSettings.AutoInvalidateTermi;
        }

        /// <summary>
        /// Runs only when the caller asks. Most values come from the properties, but some read
        /// controls directly, and the three terminology and revision values come from the backing
        /// fields the radio handlers keep in sync.
        /// </summary>
        public void ToSession(SessionIF s)
        {
            //UI
            s.UserSettings.EnableRTLInput = this.EnableRTL;
            s.UserSettings.ActivateIME = chkDynFilter.Checked;
            // A null selection or the same language leaves the stored UI language unchanged (setting
            // it re-localises the windows). Otherwise a fresh CultureInfo is built from the selected
            // entry's LCID.
            if (this.MenuLanguage != null && this.MenuLanguage.LCID != s.UserSettings.UILanguage.LCID)
                s.UserSettings.UILanguage = new CultureInfo(this.MenuLanguage.LCID);
            //Files
            s.UserSettings.ValidateLanguages = this.chkValidLanguages.Checked;
            //Directories
            s.UserSettings.AutoRowHeight = this.chkAutoRowHeight.Checked;
            s.UserSettings.RowHeightLines = Convert.ToInt32(this.numRowHeight.Value);
            s.UserSettings.ShowCompressedNumbers = this.ShowCompressedNumbers;
            s.UserSettings.ActivateTargetHighlight = this.ActivateTargetHighlight;
            s.UserSettings.HighlightColor = this.HighlightColor;
            s.UserSettings.SpellCheckDictionaryPath = this.SpellCheckDictionaryPath;
            s.UserSettings.SpellCheckUserDictionaryPath = this.SpellCheckUserDictionaryPath;
            s.UserSettings.ActivateSpellCheck = this.ActivateSpellCheck;
            s.UserSettings.AutosaveInterval = this.AutosaveInterval;
            s.UserSettings.CheckForUpdates = this.chkUpdates.Checked;
            s.UserSettings.PGDumpPath = this.PGDumpPath;
            s.UserSettings.BackupFiles = this.BackupFiles;
            s.UserSettings.BackupFilesFormat = this.BackupFileFormat;
            s.UserSettings.CloseOnExitButton = CloseOnExitButton;
            s.UserSettings.GoogleAPIkey = GoogleAPIkey;
            s.UserSettings.DeeplAPIkey = DeeplAPIkey;
            // If the session held no valid 1, 2 or 3 and no radio button was checked since, this
            // writes null back.
            s.UserSettings.TermMatchOption = matchTermChoice;
            // The int and bool values are written with ToString, giving "2" or "True", which
            // int.Parse and bool.Parse in FromSession read back.
            s.UserSettings.AutoRevision = AutorevisionState.ToString();
            s.UserSettings.AutoCompletionEnabled = AutoCompletionEnabled.ToString();
            s.UserSettings.TermMatchEdit = TermMatchEdit;
            // The chained assignment stores the same filter flag in both EditDynFilter and
            // AddAutoFilterBase. FromSession reads only EditDynFilter.
            s.UserSettings.AddAutoFilterBase = s.UserSettings.EditDynFilter = this.DynamicFilter;

            s.UserSettings.UseMultiThreading = this.cbThreadFilterEnable.Checked;
            s.UserSettings.ThreadCount = Convert.ToInt32(this.numThreadFilterThreadCnt.Value);
            s.UserSettings.ThreadChunkCount = Convert.ToInt32(this.numThreadFilterChunkCnt.Value);

            s.UserSettings.AutoInvalidateTermi = this.TrmMarkInvalidateAuto;
        }

        /// <summary>
        /// Controls are created and localized first, then limited and filled, and only then loaded
        /// from the session. Edition-specific hiding and state-based disabling come last, so they
        /// override whatever FromSession left enabled.
        /// </summary>
        public frmOptions(Cul[] languages, bool isnetversion, SessionIF s)
        {
            InitializeComponent();
            Telvinia.Resources.ExLngTxts.LocalizeControl(this);


            // These limits replace the designer's 1..1000 before FromSession runs. A stored thread
            // count up to 128 or chunk count up to 2048 is accepted. A chunk count of 1500 would
            // throw under the designer's limit but fits here.
            this.numThreadFilterThreadCnt.Maximum = 128;
            this.numThreadFilterThreadCnt.Minimum = 1;

            this.numThreadFilterChunkCnt.Maximum = 2048;
            this.numThreadFilterChunkCnt.Minimum = 1;

            //fill UI menu language combo box
            cbxMenuLanguage.DataSource = languages;
            // DataSource has to be set before FromSession, or the MenuLanguage setter would have
            // no items to select from.
            cbxMenuLanguage.DisplayMember = "NativeName";

            FromSession(s);

            // Loading a false value into the unchanged checkbox raises no CheckedChanged, so the
            // numeric fields' enabled state is set explicitly here.
            UpdateThreadingControls();

            //server tab
            if (isnetversion)
            {
                dgServers.Columns.Add("Server", "Server");
                dgServers.Columns.Add("Master", "Master");
                // Each session server pair becomes one grid row, with the key in Server and the
                // value in Master.
                dgServers.SetData(s.UserSettings.Servers.Select(p => new ServerMaster()
                {
                    Server = p.Key,
                    Master = p.Value,
                }).ToList());
            }
            else
            {
                //hide server tab
                tabOptions.TabPages.Remove(tbpgServers);
                // Without the network edition the servers and threading tabs are removed, not
                // hidden, so their controls keep whatever FromSession loaded and ToSession still
                // reads them.
                tabOptions.TabPages.Remove(tbpgThreading);
                //hide compressed number option
                gbxView.Controls.Remove(chkCompressedNumber);
                //shrink form
                Height -= gbxTerm.Height;
                // With the designer sizes the form shrinks by 136 + 45 + 51 = 232 pixels in total,
                // matching the three hidden groups.
                Height -= gbxAutoComplete.Height;
                grpExternalPrograms.Visible = false;
                gbxAutoComplete.Hide();
                gbxTerm.Hide();
                gbxUpdates.Hide();
                gbxFilter.Hide();
                // Moves the General group up by the filter group's height, from Y 270 to 219, into
                // the space the hidden filter group leaves.
                gbxUpdates.Location = new System.Drawing.Point(gbxUpdates.Location.X, gbxUpdates.Location.Y - gbxFilter.Height);
                Height -= gbxFilter.Height;
            }

            // Auto-revision choices only stay editable when the session's data source is a DSDBIF.
            // The children are disabled as well as the group box.
            if ((s.DS == null) || (!(s.DS is DSDBIF)))
            {
                this.gbxAutoRevision.Enabled = false;
                foreach (Control c in this.gbxAutoRevision.Controls)
                    c.Enabled = false;
            }

            //Term
            if ((s.DS == null) || (s.Terminologies == null) || (s.Terminologies.Count == 0) || (s.Terminologies.Selected == null))
            {
                gbxTerm.Enabled = false;
                foreach (Control c in gbxTerm.Controls)
                    c.Enabled = false;
            }
        }

        /// <summary>
        /// Builds a fresh dictionary on every read from the grid's ValidList. For a duplicate
        /// server the first row wins, so rows A→m1 then A→m2 give {A: m1}.
        /// </summary>
        public Dictionary<string, string> Servers
        {
            get
            {
                Dictionary<string, string> ret = new Dictionary<string, string>();
                foreach (var p in dgServers.ValidList)
                {
                    if (!ret.ContainsKey(p.Server))
                        ret.Add(p.Server,p.Master);
                }
                return ret;
            }
        }

        #region UI specific

        public bool ActivateTargetHighlight
        {
            get { return chkHighlightLength.Checked; }
            private set { chkHighlightLength.Checked = value; }
        }

        public Color HighlightColor
        {
            get { return colorHighlightLength.Color; }
            private set { colorHighlightLength.Color = value; }
        }

        public bool EnableRTL
        {
            get { return chkEnableRTL.Checked; }
            private set { chkEnableRTL.Checked = value; }
        }

        public bool DynamicFilter
        {
            get { return chkDynFilter.Checked; }
            private set { chkDynFilter.Checked = value; }
        }

        /// <summary>
        /// SelectedValue is read with an as-cast, so any selection that is not a Cul yields null,
        /// and ToSession then skips the language.
        /// </summary>
        public Cul MenuLanguage
        {
            get { return cbxMenuLanguage.SelectedValue as Cul; }
            private set { cbxMenuLanguage.SelectedItem = value; }
        }

        #endregion

        #region Files specific

        public bool ValidateLanguages
        {
            get { return chkValidLanguages.Checked; }
            private set { chkValidLanguages.Checked = value; }
        }

        #endregion

        #region Directory specific

        public bool ShowCompressedNumbers
        {
            get { return chkCompressedNumber.Checked; }
            private set { chkCompressedNumber.Checked = value; }
        }

        public bool AutoRowHeight
        {
            get { return chkAutoRowHeight.Checked; }
            private set
            {
                chkAutoRowHeight.Checked = value;
                // The handler is called directly because assigning the same Checked value raises
                // no event, and the row-height controls' enabled state would otherwise stay out of
                // sync.
                chkAutoRowHeight_CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Reads and writes the numeric field within its 1..40 range. A stored value outside that
        /// range throws from the setter.
        /// </summary>
        public int RowHeightLines
        {
            get { return Convert.ToInt32(numRowHeight.Value); }
            private set { numRowHeight.Value = value; }
        }

        /// <summary>
        /// Path to the SpellCheck dictionaries (default dictionary for all users)
        /// </summary>
        public string SpellCheckDictionaryPath
        {
            get { return txtDictionaryPath.Text; }
            private set { txtDictionaryPath.Text = value; }
        }

        /// <summary>
        /// Path to the SpellCheck dictionaries (additional user dictionary only for the current user)
        /// </summary>
        public string SpellCheckUserDictionaryPath
        {
            get { return txtUserDictionaryPath.Text; }
            private set { txtUserDictionaryPath.Text = value; }
        }

        public bool ActivateSpellCheck
        {
            get { return this.chkActivateSpellCheck.Checked; }
            private set { this.chkActivateSpellCheck.Checked = value; }
        }

        /// <summary>
        /// Uses -1 to mean autosave is off. With the box unchecked the getter returns -1 whatever
        /// the numeric shows. The setter with -1 unchecks the box and parks the numeric at 1, its
        /// minimum.
        /// </summary>
        public int AutosaveInterval
        {
            get { return chkAutosave.Checked ? (int)numAutosaveInterval.Value : -1; }
            private set
            {
                if (value == -1)
                {
                    chkAutosave.Checked = false;
                    numAutosaveInterval.Value = 1;
                }
                else
                {
                    chkAutosave.Checked = true;
                    // Any value other than -1 must lie within 1..1000, the numeric's range, or the
                    // assignment throws.
                    numAutosaveInterval.Value = value;
                }
            }
        }

        public string GoogleAPIkey
        {
            get { return this.txtGoogleAPIkey.Text; }
            private set { this.txtGoogleAPIkey.Text = value; }
        }

        public string DeeplAPIkey
        {
            get { return this.txtDeeplAPIkey.Text; }
            private set { this.txtDeeplAPIkey.Text = value; }
        }

        public bool BackupFiles
        {
            get { return chkBackup.Checked; }
            private set
            {
                chkBackup.Checked = value;
                // Called directly for the same reason as in AutoRowHeight, so the format label and
                // combo follow the loaded value.
                chkBackup_CheckedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps combo index 0 and 1 to the two backup formats. SelectedIndex -1 (nothing chosen)
        /// reads as NONE.
        /// </summary>
        public BackupFileFormat BackupFileFormat
        {
            get
            {
                switch (brabevioBackupFormat.SelectedIndex)
                {
                    case 0:
                        return BackupFileFormat.BakCsv;

                    case 1:
                        return BackupFileFormat.CsvBak;

                    default:
                        return BackupFileFormat.Unknown;
                }
            }
            private set
            {
                switch (value)
                {
                    case BackupFileFormat.BakCsv:
                        brabevioBackupFormat.SelectedIndex = 0;
                        break;

                    case BackupFileFormat.CsvBak:
                        brabevioBackupFormat.SelectedIndex = 1;
                        break;

                    default:
                        // NONE and any other value select index 0, so a stored NONE is saved back
                        // as DOT_NUM_DOT_BAK.
                        brabevioBackupFormat.SelectedIndex = 0;
                        break;
                }
            }
        }

        public bool CheckForUpdates
        {
            get { return chkUpdates.Checked; }
            private set { chkUpdates.Checked = value; }
        }

        public bool CloseOnExitButton
        {
            get { return chkCloseOnExitButton.Checked; }
            private set { chkCloseOnExitButton.Checked = value; }
        }

        public string PGDumpPath
        {
            get { return txtPGDump.Text; }
            private set { txtPGDump.Text = value; }
        }

        #endregion

        #region Form events/functions

        private void btnAdd_Click(object sender, EventArgs e)
        {
            dgServers.Add();
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            dgServers.Rem();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // At the top row (index 0) nothing happens. Otherwise switchS gets the row above and
            // the current row.
            if (dgServers.CurrentCell != null)
                if (dgServers.CurrentCell.RowIndex > 0)
                    dgServers.switchS(dgServers.CurrentCell.RowIndex - 1, dgServers.CurrentCell.RowIndex);
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // The last row, RowCount - 1, has no row below, so the call is skipped there.
            if (dgServers.CurrentCell != null)
                if (dgServers.CurrentCell.RowIndex < dgServers.RowCount - 1)
                    dgServers.switchS(dgServers.CurrentCell.RowIndex + 1, dgServers.CurrentCell.RowIndex);
        }

        /// <summary>
        /// Tests every row in order on the UI thread. Turning MultiSelect off makes each new
        /// selection clear the previous one, so only the row under test is highlighted. DoEvents
        /// lets that repaint show before the blocking connect.
        /// </summary>
        private void btnTest_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            dgServers.MultiSelect = false;
            foreach (DataGridViewRow r in dgServers.Rows)
            {
                r.Selected = true;
                (dgServers as Control).Invalidate();
                Application.DoEvents();       
                // The ErrorText assignment and the local get the same text. A null result from
                // getHostStateError counts as success and colours the cell light green, anything
                // else dark red.
                String rslt = r.Cells[0].ErrorText = exHostState.getHostStateError(CheckHostAvailabilty((string)r.Cells[0].Value));
                r.Cells[0].Style.BackColor = rslt == null ? Color.LightGreen : Color.DarkRed;
            }
            dgServers.MultiSelect = true;
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Maps the outcome of one TCP connect to a HostState. The address parsing and the connect
        /// sit in one try block, so their listed exceptions become states, and any exception type
        /// not caught below propagates to btnTest_Click.
        /// </summary>
        private HostState CheckHostAvailabilty(string server)
        {
            HostState state;
            TcpClient client = null;

            try
            {
                // GetServerAndPort splits the cell text into host and port. HostArgumentException
                // from it becomes WRONG_FORMAT.
                var s = ExtFullDBAddress.GetServerAndPort(server);
                string Server = s.Item1;
                int Port = s.Item2;

                // Create a TCP/IP  client socket.
                client = new TcpClient();

                // Set send and receive timeouts
                client.SendTimeout = 5;
                client.ReceiveTimeout = 5;

                // Connect to the server.
                client.Connect(Server, Port);

                if (client.Connected == false)
                {
                    state = HostState.TIMEOUT;
                }
                else
                {
                    state = HostState.VALID;
                }
            }
            catch (HostArgumentException)
            {
                state = HostState.WRONG_FORMAT;
            }
            catch (ObjectDisposedException)
            {
                state = HostState.NOT_EXISTENT;
            }
            catch (InvalidOperationException)
            {
                state = HostState.OTHER_ERROR;
            }
            catch (ArgumentOutOfRangeException)
            {
                state = HostState.OTHER_ERROR;
            }
            catch (SocketException)
            {
                // Socket-level failures, such as an unresolvable host or a refused connection,
                // both become NOT_EXISTENT.
                state = HostState.NOT_EXISTENT;
            }
            catch (System.Security.SecurityException)
            {
                state = HostState.REFUSED;
            }
            finally
            {
                // Release the socket.
                if (client != null)
                    client.Close();
            }
            return state;
        }

        /// <summary>
        /// The row-height label, unit label and numeric are enabled exactly while the checkbox is
        /// checked.
        /// </summary>
        private void chkAutoRowHeight_CheckedChanged(object sender, EventArgs e)
        {
            lblNumRowHeight.Enabled = chkAutoRowHeight.Checked;
            lblLines.Enabled = chkAutoRowHeight.Checked;
            numRowHeight.Enabled = chkAutoRowHeight.Checked;
        }

        private void btnDictionaryPath_Click(object sender, EventArgs e)
        {
            // A null result means no folder was chosen, and the text box keeps its value.
            var d = ExFolderDialog.I.ShowFldDscKey("frmOptions.msgChooseSpellCheckFolder");

            if (d != null)
            {
                txtDictionaryPath.Text = d;
            }
        }

        private void btnUserDictionaryPath_Click(object sender, EventArgs e)
        {
            var d = ExFolderDialog.I.ShowFldDscKey("frmOptions.msgChooseSpellCheckFolder");

            if (d != null)
            {
                txtUserDictionaryPath.Text = d;
            }
        }


        /// <summary>
        /// The interval label and numeric are enabled exactly while autosave is checked.
        /// </summary>
        private void chkAutosave_CheckedChanged(object sender, EventArgs e)
        {
            lblAutosaveInterval.Enabled = chkAutosave.Checked;
            numAutosaveInterval.Enabled = chkAutosave.Checked;
        }

        private void btnSelectPath_Click(object sender, EventArgs e)
        {
            // The file dialog opens in the "pg" folder under the application's startup directory.
            string startupPath = Path.Combine(Application.StartupPath, "pg");

            OpenFileDialog ofd = new OpenFileDialog
            {
                FileName = "pg_dump.exe",
                AutoUpgradeEnabled = true,
                Filter = "pg_dump.exe|pg_dump.exe",
                InitialDirectory = startupPath,
                Multiselect = false,
                Title = "pg_dump.exe",
                CheckFileExists = true
            };

            var dr = ofd.ShowDialog();

            // Any result other than Cancel goes on to store the path.
            if (dr == DialogResult.Cancel)
                return;

            // Stores the folder, not the file. Picking pg_dump.exe inside a folder named tools
            // stores the tools folder path.
            txtPGDump.Text = Path.GetDirectoryName(ofd.FileName);
        }

        private void chkBackup_CheckedChanged(object sender, EventArgs e)
        {
            lblBackupFormat.Enabled = chkBackup.Checked;
            brabevioBackupFormat.Enabled = chkBackup.Checked;
        }

        /// <summary>
        /// Public but otherwise not read by callers of this class. FromSession sets it and
        /// ToSession writes it back.
        /// </summary>
        public string matchTermChoice
        {
            get
            {
                return _matchTermChoice;
            }
            set
            {
                // The choice is applied only for exactly "1", "2" or "3". Values such as "4", "12"
                // or " 2" leave both the radio buttons and the stored choice as they were.
                if (value != null && new Regex("^[123]$").IsMatch(value))
                {
                    // Checking a radio button here also raises
                    // terminologyMarkModeButtongroup_CheckedChanged, which stores the same digit
                    // first.
                    switch (Convert.ToInt32(value))
                    {
                        case 1:
                            rbTermNone.Checked = true;
                            break;

                        case 2:
                            rbTermSingle.Checked = true;
                            break;

                        case 3:
                            rbTermAll.Checked = true;
                            break;
                    }
                    _matchTermChoice = value;
                }
                // no else, ignore bogus settings values silently
            }
        }

        /// <summary>
        /// Handles all three terminology radio buttons. Only the newly checked one updates the
        /// choice, because the unchecked button's event is skipped. The buttons are recognised by
        /// Name, so renaming one in the designer would stop its choice being stored.
        /// </summary>
        private void terminologyMarkModeButtongroup_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton r = sender as RadioButton;
            if (r == null)
                return;

            if (r.Checked)
            {
                if (r.Name.Equals("rbTermNone"))
                {
                    _matchTermChoice = "1"; //no match
                }

                if (r.Name.Equals("rbTermSingle"))
                {
                    _matchTermChoice = "2";//single match for current row
                }

                if (r.Name.Equals("rbTermAll"))
                {
                    _matchTermChoice = "3"; // terminology available for all rows and matches the terminology to the rows
                }
            }
        }

        /// <summary>
        /// The setter accepts only 1, 2 or 3 and throws ArgumentException for anything else, before
        /// changing either the radio buttons or the stored state.
        /// </summary>
        public int AutorevisionState
        {
            get
            {
                return _autoRevState;
            }

            set
            {
                switch (value)
                {
                    case 1:
                        rbAutoRevNever.Checked = true;
                        break;
                    case 2:
                        rbAutoRevDialog.Checked = true;
                        break;
                    case 3:
                        rbAutoRevAlways.Checked = true;
                        break;
                    default:
                        throw new ArgumentException("frmOpt: accepting value range 1, 2, 3", "Autorevisionstate");
                }
                _autoRevState = value;
            }
        }

        /// <summary>
        /// Shared by the three auto-revision buttons. It compares references rather than names and
        /// ignores the event from the button being unchecked.
        /// </summary>
        private void RBtnAutoRevGrp_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton r = sender as RadioButton;
            if (r == null)
                return;
            if (r.Checked == false)
                return;

            if (r == rbAutoRevNever)
            {
                _autoRevState = 1; //never
            }
            if (r == rbAutoRevDialog)
            {
                _autoRevState = 2; //dialog show always revisions 
            }
            if (r == rbAutoRevAlways)
            {
                _autoRevState = 3; //automatic without dialog
            }
        }

        /// <summary>
        /// Only chkboxAutoCompletion_CheckChanged sets this. Its value follows the checkbox just as
        /// the CheckedChanged events report it.
        /// </summary>
        public bool AutoCompletionEnabled { get; private set; }
        private void chkboxAutoCompletion_CheckChanged(object sender, EventArgs e)
        {
            this.AutoCompletionEnabled = chkAutoCompleteEnable.Checked;
        }

        /// <summary>
        /// Kept in step with cbTermMatchEdit by cbTermmatchEditChg. FromSession sets the checkbox,
        /// and an unchanged false leaves this at its default false.
        /// </summary>
        public bool TermMatchEdit { get; private set; }

        private void cbTermmatchEditChg(object sender, EventArgs e)
        {
            this.TermMatchEdit = cbTermMatchEdit.Checked;
        }

        public bool TrmMarkInvalidateAuto
        {
            get { return chkTrmMarkInvAuto.Checked; }
            private set { chkTrmMarkInvAuto.Checked = value; }
        }

        private void hTrhreadCountChanged(object sender, EventArgs e)
        {
        }

        private void hChunkCountChanged(object sender, EventArgs e)
        {
        }

        private void hThreadEnableChg(object sender, EventArgs e)
        {
            UpdateThreadingControls();
        }

        /// <summary>
        /// Both numeric fields share one enabled state, taken from the multithreading checkbox. The
        /// constructor and the checkbox's CheckedChanged handler both call this.
        /// </summary>
        private void UpdateThreadingControls()
        {
            this.numThreadFilterThreadCnt.Enabled = this.numThreadFilterChunkCnt.Enabled = this.cbThreadFilterEnable.Checked;
        }


        #endregion

        #region Dispose

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then lets the
        /// base form release its controls and handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
