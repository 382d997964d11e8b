/*
 * Shows a docked grid with one row per machine-translation service (DeepL, Google, Microsoft) and
 * their translations of the cell currently selected in the translation grid or the terminology
 * grid. Window notifications in Update record which cell and which window are current, then
 * restart a 200 ms timer, so quick changes lead to a single lookup. When the timer fires, hElapsed
 * reads the source text, fills the source columns, and starts one background thread with a remote
 * request. AddTranslatedText writes each service's result or error into the row whose index
 * matches that service's position in Bases. Double-clicking a target cell sends its text back as a
 * substitution.
 */
using Telvinia.AutoTranslation;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.Forms;
using Telvinia.UIForms.TE;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Telvinia.TE.Client
{
    /// <summary>
    /// Informational window - shows the translation sources for a particular anchor string (term or entire-string translation).
    /// </summary>
    public partial class WindowAutoTranslationContext : Telvinia.UIForms.TE.Window
    {
        /// <summary>
        /// Set once the translation window is activated with a selected cell; the terminology
        /// branch of WindowActivated rebuilds the grid only after that.
        /// </summary>
        bool m_windowOpened;
        List<BaseTranslater> Bases { get; set; }
        /// <summary>
        /// Last cell reported from the grid named "dgvTranslation"; hElapsed reads its row when
        /// termwnd is false.
        /// </summary>
        System.Windows.Forms.DataGridViewCell DSCell;
        /// <summary>
        /// Last cell reported from the grid named "dgvTerms"; hElapsed reads column 0 of its row
        /// when termwnd is true.
        /// </summary>
        System.Windows.Forms.DataGridViewCell TermCell;
        /// <summary>
        /// Culture pair set by SetCultureColumns; its culture names are also the names of the
        /// source and target columns.
        /// </summary>
        CulPair cp;
        readonly CnPDataGridView dgv_;
        readonly updaterManager<object, object> m_timer;
        /// <summary>
        /// Counts timer ticks in a row that found the previous lookup still running; reset when a
        /// new lookup starts.
        /// </summary>
        int m_timertries;
        /// <summary>
        /// Chooses the source of the lookup: true reads TermCell, false reads DSCell.
        /// </summary>
        bool termwnd;
        Thread m_starter;
        bool m_canceledTranslation;
        /// <summary>
        /// One slot per translator, matching Bases by index; any live thread here is aborted when a
        /// lookup times out.
        /// </summary>
        readonly Thread[] threads;
        /// <summary>
        /// Content type and raw source text of the latest lookup, kept so AddTranslatedText can
        /// format results and move tags back in.
        /// </summary>
        TEContentType ct__;
        string m_rawsource;

        /// <summary>
        /// Create a new IDE window displaying informative text about terms and translation.
        /// </summary>
        public WindowAutoTranslationContext(SessionIF session) : base(session, "WindowAutoTranslationContext")
        {
            
            // The order here sets the row order. Index 0 is DeepL, 1 is Google and 2 is Microsoft;
            // AddRow calls in SetCultureColumns and UpdateAPIkeys depend on it.
            Bases = new List<BaseTranslater>() { 
                new DeepLTranslater(UserSet.DeeplAPIkey),
                new GoogleTranslater(UserSet.GoogleAPIkey),
                new MicrosoftTranslater()
            };
            
            // Sized after Bases is filled, so there is one slot per service.
            threads = new Thread[Bases.Count];
            m_canceledTranslation = false;

            // dgv_
            dgv_ = new CnPDataGridView()
            {
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize,
                ReadOnly = true,
                Dock = DockStyle.Fill,
                RowHeadersVisible = false,
                TabIndex = 0,
            };
            dgv_.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            dgv_.AlternatingRowsDefaultCellStyle.BackColor = SystemColors.Control;
            dgv_.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dgv_.DataError += new DataGridViewDataErrorEventHandler(Statics.HandleDataError);
            dgv_.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dgv_.DoubleClick += HandleDoubleClick;
            dgv_.ShowCellToolTips = false;

            // this
            DockAreas = DockAreas.DockBottom | DockAreas.DockTop | DockAreas.Float | DockAreas.DockRight | DockAreas.DockLeft;
            Icon = Resources.Resources.IconWindowTerminology;
            Name = "WindowAutoTranslationContext";
            TabText = ExLngTxts.ExlngDefTxt("WindowAutoTranslationContext.WindowAutoTranslationContext");
            Text = ExLngTxts.ExlngDefTxt("WindowAutoTranslationContext.WindowAutoTranslationContext");
            ClientSize = new Size(292, 271);
            Controls.Add(dgv_);

            // variables
            m_windowOpened = false;

            // timer
            m_timer = new updaterManager<object, object>(this,
                    hElapsed, //timer event
                    noDockPanel, //shut timer off if no window
                    () => true //no lock
            );
            // The interval sets both the pause after the last change before a lookup and the retry
            // pace while a lookup is still running.
            m_timer.timer.Interval = 200;


        }
        
        /// <summary>
        /// Activatable by User
        /// </summary>
        public override bool CanActivate => false;

        /// <summary>
        /// Willl not register for updates
        /// </summary>
        public override ContextTypes ContextTypes => ContextTypes.None;
        
        /// <summary>
        /// Current window only set if doc or term window
        /// </summary>
        public Window Currentwindow { get; set; }

        /// <summary>
        /// Update language
        /// </summary>
        protected override void UpdateLanguage()
        {

        }

        private void HandleDoubleClick(object sender, EventArgs e)
        {
            // The hit test uses the current mouse position, because the DoubleClick event
            // arguments carry no cell.
            System.Drawing.Point pt = dgv_.PointToClient(System.Windows.Forms.Control.MousePosition);
            DataGridView.HitTestInfo hit = dgv_.HitTest(pt.X, pt.Y);
            // Only a real cell in the target-culture column counts, and not one that still shows
            // the fixed "no translation found" text.
            if (hit.Type == DataGridViewHitTestType.Cell && !"Keine Übersetzung gefunden".Equals(dgv_.CurrentCell.Value.ToString()) && dgv_.Columns[hit.ColumnIndex].Name.Equals(cp.Tgt.Name))
            {
                // The row's content type goes with the text, so the receiver can handle tagged
                // content.
                TEContentType ct_ = dgv_.getCT(dgv_.CurrentCell.RowIndex);
                Notify(WindowInfo.substitute, dgv_.CurrentCell.Value.ToString(), ct_);
            }
        }
        /// <summary>
        /// Rebuilds the grid as six columns: 0 service, 1 source flag, 2 source text, 3 target
        /// flag, 4 target text, 5 content type. hElapsed and AddTranslatedText write to these
        /// indices.
        /// </summary>
        private void SetCultureColumns(CulPair cp2)
        {
            cp = cp2;
            // Rows are cleared before columns, because rows cannot outlive the column layout they
            // were added for.
            dgv_.Rows.Clear();
            dgv_.Columns.Clear();
            dgv_.AddTMCCol("service", ExLngTxts.ExlngDefTxt("WindowAutoTranslationContext.ServiceColumn"), 60, DataGridViewTriState.NotSet, true);
            
            dgv_.AddImgCol("culture");

            var caPS = Ini_.Cols.BuildIniFontPair(cp);
            var col__ = new TETextBoxColumn(cp.Src.Name, cp.Src.DisplayName, true, true);
            col__.DefaultCellStyle.Font = caPS.Src;
            dgv_.Columns.Add(col__);

            dgv_.AddImgCol("culture");
            
            col__ = new TETextBoxColumn(cp.Tgt.Name, cp.Tgt.DisplayName, true, true);
            col__.DefaultCellStyle.Font = caPS.Tgt;
            dgv_.Columns.Add(col__);
            dgv_.AddTMCCol("contenttype", "contenttype", 60, DataGridViewTriState.NotSet, false);
            // Same order as Bases, so row i shows the result of Bases[i].
            AddRow("DeepL");
            AddRow("Google");
            AddRow("Microsoft");
        }

        private void AddRow(string name)
        {
            // The text cells start empty and the content type starts as plain text, until hElapsed
            // fills them.
            object[] data = { name, SrcCul.FlagStr2.GetNationalFlag(), "", TgtCul.FlagStr2.GetNationalFlag(), "", TEContentType.Text.ToString() };
            dgv_.Rows.Add(data);
        }

        //Timer zum Lookup
        private void hElapsed()
        {
            // RowCount greater than 1 means the service rows from SetCultureColumns exist; before
            // that, or with no culture pair, a tick does nothing.
            if (dgv_ != null && dgv_.RowCount > 1 && cp != null && cp.Src != null)
            {
                // Quelltext holen
                if (!termwnd)
                {
                    if (DSCell != null && DSCell.DataGridView != null)
                    {
                        // The source is read by the culture's text column name, not by index,
                        // because the translation grid's layout can change.
                        m_rawsource = DSCell.DataGridView[cp.Src.ColNameText, DSCell.RowIndex].FormattedValue.ToString();
                        ct__ = DSCell.DataGridView["contenttype", DSCell.RowIndex].Value.toContentType();
                    } else
                    {
                        return;
                    }
                }
                else
                {
                    if (TermCell != null && TermCell.DataGridView != null)
                    {
                        m_rawsource = TermCell.DataGridView[0, TermCell.RowIndex].Value.ToString();
                        ct__ = TEContentType.Text;
                    } else
                    {
                        return;
                    }
                    
                }
                // The converted empty string becomes the placeholder that clears each target cell
                // while the new translations are pending.
                string strn = StringOpsXML.ConvertText(ct__, string.Empty);
                // The request is sent this converted text, while m_rawsource stays unchanged for
                // display and for moving tags back in.
                string cleanedtext = StringOpsXML.TagXMLToTelviniaFT(ct__, m_rawsource);
                for (int i = 0; i < dgv_.RowCount; i++)
                {
                    dgv_[2, i].Value = m_rawsource;
                    dgv_[4, i].Value = strn;
                    dgv_[5, i].Value = ct__.ToString();
                }
                //Übersetzungen hinzufügen
                
                TrnReqRemote req = new TrnReqRemote(cleanedtext, cp.Unreferd);
                // If the previous lookup is still running, the tick retries later instead of
                // starting a second one. Once m_timertries passes 50, about ten seconds at 200 ms,
                // all worker threads are aborted, so a later tick can start a fresh lookup.
                if (m_starter != null && m_starter.IsAlive)
                {
                    if (m_timertries > 50)
                    {
                        for (int i = 0; i < threads.Length; i++)
                        {
                            Thread thread = threads[i];
                            if (thread != null && thread.IsAlive) thread.Abort();
                        }
                        if (m_starter != null && m_starter.IsAlive) m_starter.Abort();
                    }
                    m_canceledTranslation = true;
                    m_timer.Start();
                    m_timertries++;
                    return;
                }
                // A new lookup resets the retry count; IsBackground keeps the thread from holding
                // the process open at exit.
                m_timertries = 0;
                m_starter = new Thread(StartTranslations) { IsBackground = true };
                m_starter.Start(req);
            
            }
        }

        

        private void m_timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // A tick with no dock panel does nothing.
            if (noDockPanel()) return;
            hElapsed();
        }

        private void AddTranslatedText(BaseTranslater t, int index)
        {
            // On failure, column 4 shows the service's error text, converted for the current
            // content type and grayed out.
            if (t.Query.Result.Code != TranlateResultEnum.__OK__)
            {
                dgv_[4, index].Value = StringOpsXML.ConvertText(ct__, t.Query.Result.ErrorTxt());
                dgv_[4, index].Style.ForeColor = Color.DarkGray;
                return;
            }
            else
            {

                // For tagged content, the tags from the raw source are moved into the translated
                // text, which is stored back into the result before it is shown.
                if (ct__.hasTags()) t.Query.Result.translatedText = StringOpsXML.XFerTags(ct__, m_rawsource, t.Query.Result.translatedText);
                dgv_[4, index].Value = t.Query.Result.translatedText;
                dgv_[4, index].Style.ForeColor = Color.Black;
            }
        }


        private void AddTranslatedTexts()
        {
            // Index i is used both for Bases and for the grid row; this works only while both keep
            // the constructor order.
            for (int i = 0; i < Bases.Count; i++)
            {
                AddTranslatedText(Bases[i], i);
            }
        }
        private void StartTMUpdateTimer()
        {
            // A hidden window never starts a lookup. Stopping before starting restarts the
            // countdown, so a burst of changes ends in one lookup 200 ms after the last one.
            if (DockState != WeifenLuo.WinFormsUI.Docking.DockState.Hidden)
            {
                m_timer.Stop();
                m_timer.Start();
            }
        }
        /// <summary>
        /// Stops Timer triggering the Window
        /// </summary>
        public void StopTimer()
        {
            m_timer.Stop();
        }

        /// <summary>
        /// Set the API keys from the UserSettings
        /// </summary>
        public void UpdateAPIkeys()
        {
            ((Bases[1] as GoogleTranslater)).ApiKey = UserSet.GoogleAPIkey;
            ((Bases[0] as DeepLTranslater)).ApiKey = UserSet.DeeplAPIkey;
        }

        /// <summary>
        /// Update the information window.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="data"></param>
        public override void Update(string name, WindowInfo info, params object[] data)
        {
            switch (info)
            {
                // A new or reshaped data set switches the lookup to the translation grid and
                // rebuilds the columns for the effective cultures. Without a data set, the grid is
                // hidden.
                case WindowInfo.DataContentsChanged: // Load File , new Shape, Cleared
                case WindowInfo.DataColsChanged:
                    if (hasDS)
                    {
                        termwnd = false;
                        StartTMUpdateTimer();
                        SetCultureColumns(EffCuls);
                    }
                    else
                    {
                        dgv_.Visible = false;
                    }
                    break;
                case WindowInfo.TermsContentsChanged: // load Term()
                    // Handled only while a terminology window is current; the grid is shown only
                    // when at least one terminology exists.
                    if (Currentwindow is WindowTerminologyBase)
                    {
                        
                        if (Trms.Count > 0) SetCultureColumns( EffCuls);
                        dgv_.Visible = Trms.Count > 0;
                    }
                    break;
                case WindowInfo.DataCellChanged: //cell value changed

                    // The cell comes in data[1]. A null cell restarts the lookup for whichever
                    // window type is current, without changing the stored cells.
                    DataGridViewCell cell_ = data[1] as DataGridViewCell;
                    if (cell_ == null)
                    {
                        if (Currentwindow is WindowTranslation)
                        {
                            termwnd = false;
                            StartTMUpdateTimer();
                        }
                        else if (Currentwindow is WindowTerminologyBase)
                        {
                            termwnd = true;
                            StartTMUpdateTimer();
                        }
                    }
                    else
                        if (cell_.DataGridView.Name == "dgvTranslation" && cell_ != DSCell)
                    {
                        if (DSCell == null)
                        {
                            DSCell = cell_;
                            if (Currentwindow is WindowTranslation)
                            {
                                termwnd = false;
                                StartTMUpdateTimer();
                            }
                        }
                        else
                        {
                            
                            if (DSCell.ColumnIndex != cell_.ColumnIndex || DSCell.RowIndex != cell_.RowIndex)
                            {
                                DSCell = cell_;
                                if (Currentwindow is WindowTranslation)
                                {
                                    termwnd = false;
                                    StartTMUpdateTimer();
                                }
                            } else
                            {
                                DSCell = cell_;
                            }
                        }
                    }
                    else if (cell_.DataGridView.Name == "dgvTerms" && cell_ != TermCell)
                    {
                        TermCell = cell_;
                        if (Currentwindow is WindowTerminologyBase)
                        {
                            termwnd = true;
                            StartTMUpdateTimer();
                        }
                    }
                    break;
                case WindowInfo.WindowActivated: // window created or focused
                    dgv_.Visible = true;

                    // Null data means no window is current, so later cell changes can pick no
                    // lookup source.
                    if (data == null)
                    {
                        Currentwindow = null;
                        break;
                    }
                    Currentwindow = data[0] as Window;
                    if (Currentwindow is WindowTranslation)
                    {
                        // Activating the translation window does nothing until a cell has been
                        // seen. The columns are built only if the grid has no rows.
                        if (DSCell != null)
                        {
                            m_windowOpened = true;

                            if (dgv_.RowCount == 0) SetCultureColumns( EffCuls);
                            termwnd = false;
                            StartTMUpdateTimer();
                        }
                    }
                    else if (Currentwindow is WindowTerminologyBase)
                    {

                        // The first activation of a terminology window before any translation
                        // window was opened is ignored. Otherwise the pending lookup is stopped
                        // and the grid is rebuilt before the terms lookup is scheduled.
                        if (m_windowOpened)
                        {
                            m_timer.Stop();
                            m_canceledTranslation = true;
                            dgv_.Rows.Clear();
                            SetCultureColumns(EffCuls);
                            termwnd = true;
                            StartTMUpdateTimer();

                        }
                    }
                    break;
                case WindowInfo.UserSettingsChanged: // keys entered in Options
                    // New keys are copied into the DeepL and Google translators; the Microsoft
                    // translator takes no key here.
                    UpdateAPIkeys();
                    break;
            }
        }
    }
}
