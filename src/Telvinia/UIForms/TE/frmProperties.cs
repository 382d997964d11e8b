/*
 * Runs a tabbed settings dialog and copies its values to and from an IniObject. The constructor
 * fills the source 1, source 2 and target combo boxes from the session's cultures, wires their
 * change events, fires one change by hand, and then loads the ini values through iniToFrm. While
 * the dialog is open, SelectedValueChanged and UpdateLists keep the three language choices apart
 * and reload the column fonts from the data source's ini after each change. The Locked flag stops
 * the handlers from running again while the lists are rebound. The public properties each wrap one
 * control, and FrmToIni writes their values back into a given IniObject.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.LicenseCheck;
using Telvinia.TE.Ops;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using static Telvinia.Resources.ExLngTxts;

namespace Telvinia.UIForms.TE
{
    /// <summary> Formular für den Eigenschaften Dialog </summary>
    public class frmProperties : Form
    {

        /// <summary> default constructor </summary>
        public frmProperties() : this(null, true, null) { }

        /// <summary> <see cref="frmProperties()"/>: Create new frmProperties - object </summary>
        /// <param name="ini">to read initialisation and write final setting</param>
        /// <param name="session"> for new LngTxt</param>
        /// <param name="fixedsource"> distinct Culture columns</param>
        /// <seealso cref="btnFont_Click(object, EventArgs)"/>
        public frmProperties(SessionIF session, bool fixedsource, IniObject ini)
        {
            //Deklarationsteil
            s = session;
            // Every control used below is created here, so this call has to come before any of
            // them is touched.
            InitializeComponent();
            this.LocalizeControl();
            // The target culture in effect when the dialog opens; btnOK_Click compares it with the
            // final choice to decide whether saving is needed.
            PrevTgt = s?.DS.EffTgtCul;
            FixedSrcLng = fixedsource;
            Culs = new();
            // Without a session (default constructor, designer) the dialog stays as designed.
            if (s == null) return;
            // Culs is the master list of effective cultures, and every combo box list is a copy of
            // it.
            if (s != null) foreach (CultureEntry ce in s.DS.CulCol.getAllCuls())
                    Culs.Add(ce.Eff);
            // Each combo box gets its own list object, because WinForms combo boxes bound to the
            // same list share one currency manager and would follow each other's selection.
            List<Cul> src2Culs = new(Culs);
            List<Cul> tgtCuls = new(Culs);

            //Eigenschaftsteil
            cbxSourceLanguage1.DataSource = Culs;
            cbxSourceLanguage1.DisplayMember = "DisplayName";
            cbxSourceLanguage1.SelectedItem = source1;
            // A fixed first source can't be changed, so its culture is removed from the source 2
            // and target lists and can't be chosen there.
            cbxSourceLanguage1.Enabled = !FixedSrcLng;
            if (FixedSrcLng) // Kultur1 ist fix
            {
                src2Culs.Remove(source1);
                tgtCuls.Remove(source1);
            }

            // The data holds no second source, so every source 2 control starts disabled.
            if (source2 == null) // Keine Kultur2 -> deaktiviert
            {
                cbxSourceLanguage2.Enabled = false;
                chkSource2Visible.Checked = false;
                txtFontSource2.Enabled = false;
                btnFont2.Enabled = false;
            }
            else
            {
                cbxSourceLanguage2.DataSource = src2Culs;
                cbxSourceLanguage2.DisplayMember = "DisplayName";
                cbxSourceLanguage2.SelectedItem = source2;
                // Without the lock, checking the box would run the show branch of
                // chkSource2Visible_CheckedChanged, which rebinds the list and moves the selection
                // just made.
                Locked = true; //! to not trigger changes
                chkSource2Visible.Checked = true;
                Locked = false; //! reset
            }
            // With two cultures, source 1 and the target use both and no third language remains
            // for source 2. For example, with de and en only, source 1 de and target en leave
            // nothing.
            if (Culs.Count <= 2) //Wenn maximal noch eine Kultur -> gar nicht erst anbieten
                chkSource2Visible.Enabled = false;

            cbxTargetLanguage.DataSource = tgtCuls;
            cbxTargetLanguage.DisplayMember = "DisplayName";
            // The target is selected from the data source's effective target culture, not from the
            // ini.
            cbxTargetLanguage.SelectedItem = s?.DS?.EffTgtCul;

            //Ereignisse assoziieren
            cbxSourceLanguage1.SelectedValueChanged += SelectedValueChanged;
            // The handlers are attached only after all three lists are bound, so the DataSource
            // assignments above don't trigger them on half-filled combos.
            cbxSourceLanguage2.SelectedValueChanged += SelectedValueChanged;
            cbxTargetLanguage.SelectedValueChanged += SelectedValueChanged;
            // A hand-made change on source 1 runs hValChgS1 once, which separates clashing
            // selections and sets the three column fonts from the data source's ini before
            // iniToFrm can replace them.
            SelectedValueChanged(cbxSourceLanguage1, EventArgs.Empty);

            //Eigenschaftsteil Teil 2
            btnFont1.Click += btnFont_Click;
            // All three font buttons share one handler, which tells them apart by sender.
            btnFont2.Click += btnFont_Click;
            btnFont3.Click += btnFont_Click;

            //Edit hidden is just for extended and enterprise.
            if (!ExPrgStyle.isExtNetExtOrEnt(LicData.I.ProgramStyle))
                chkEditHidden.Visible = false;

            //Wörterbücher
            dgvSpellCheck.init(new TblSpellCheck(Culs.Select(p => new RowSpellCheck(p.DisplayName, null)).ToList()),
                s.SpellDicManager, Culs);

            // When an ini is passed in, its values replace the fonts and designer defaults set so
            // far.
            if (ini != null) //Settings über die .ini-Datei?
                iniToFrm(ini);

            //nur assoziierte Textdatenbank kann zeilenabhängige Sprachsteuerung wie notwendig
            if( LicData.I.ProgramStyle != EnumPrgStyle.ASSO )
                tabProperties.Controls.Remove(this.tbpgContextLng);
        }

        /// <summary> übertragen der inhalte aus der INI Datei </summary>
        private void iniToFrm(IniObject ini)
        {
            //Plugins
            Dictionary<Cul, String> dicti = new();
            // Dictionary names are keyed by effective culture, and Dictionary.Add throws if two
            // entries share one.
            foreach (var ce in s.DS.CulCol.getAllCuls())
            {
                // A null result means no dictionary is stored for that culture, so the culture is
                // left out of the map given to the grid.
                String dict = ini.Language.getDICT(ce.Eff);
                if (dict != null)
                    dicti.Add(ce.Eff, dict);
            }
            dgvSpellCheck.Dictionaries = dicti;

            //Source/Target Culture Spalten
            SourceFont1 = ini.Cols.BuildIniFont(source1);
            if (source2 != null)
                SourceFont2 = ini.Cols.BuildIniFont(source2);

            TargetFont = ini.Cols.BuildIniFont(s.DS.EffTgtCul);

            //Anzeigeeinstellungen
            SingleFont = ini.Display.SINGLEFONT;
            EditHiddenRecords = ini.Display.EDITHIDDEN;
            // The highlight mode is read as text and turned into the enum on the next line.
            String wrd = ini.Display.getHLM1(s.DS);

            // The HighlightMode setter checks the matching radio button; a value that matches none
            // of its three cases leaves the radio buttons as they are.
            HighlightMode = ExHighlightMode.toHighlightMode(wrd, HighlightMode.Comparative);
            // Both numeric setters clamp the stored value into the spin box's range, for example a
            // stored percent of 700 becomes 500.
            HighlightPercent = ini.Display.HIGHLIGHTPERCENT;
            HighlightAbsolute = ini.Display.HIGHLIGHTABSOLUTE;
            CompareByLines = ini.Display.COMPAREBYLINES;
            EnableSpellCheck = ini.Language.SPELLCHECK;
            // The setter also calls the enable handler directly, because setting Checked to the
            // value it already has raises no CheckedChanged.
            EnableTargetHighlighting = ini.Display.HIGHLIGHT;
            ShowDirectionalChars = ini.Display.showDirectional;
            ShowBlanks = ini.Display.showBlanks;
            ShowLineFeed = ini.Display.showLineFeeds;
            ShowTabulator = ini.Display.showTabs;

            //Context Language
            UseCulOnlyContext = ini.ContextWins.USECULONLY;
        }

        /// <summary>Übernahme der Einstellungen in die ini-Datei</summary>
        /// <seealso cref="IniObject.Cols"/>
        /// <seealso cref="IniObject.Display"/>
        public void FrmToIni(IniObject ini)
        {
            //Columns and fonts:
            List<Cul> culs = new();
            // The fonts are collected per culture and written in the order source 1, source 2,
            // target. Dictionary.Add throws if two columns hold the same culture, which
            // UpdateLists works to prevent.
            Dictionary<Cul, Font> fonts = new();

            //source1
            culs.Add(SrcCul1);
            // SrcCul1 is the combo's current selection, which can differ from the data source's
            // source culture.
            fonts.Add(SrcCul1, SourceFont1);

            //source2
            if (SrcCul2 != null)
            {
                // SrcCul2 is null whenever the visibility box is unchecked, so a hidden second
                // source gets neither a font entry nor a language entry.
                culs.Add(SrcCul2);
                fonts.Add(SrcCul2, SourceFont2);
            }

            //target
            culs.Add(TgtCul);
            fonts.Add(TgtCul, TargetFont);

            //now save fonts
            foreach (var cul in culs)
                ini.Cols.setFont(cul, fonts[cul]);

            // Only the single-font flag is stored; the per-column fonts above are still written.
            ini.Display.SINGLEFONT = SingleFont;

            //save ini language
            if (SrcCul2 != null)
                ini.Language.setLngSrc(SrcCul1, SrcCul2);
            else
                ini.Language.setLngSrc(SrcCul1);
            // The target language is saved on its own, apart from the source languages.
            ini.Language.setLngTgt(TgtCul);

            //Spellchecker
            foreach (var c in dgvSpellCheck.Dictionaries)
                ini.Language.setDICT(c.Key, c.Value);

            //other Settings:
            ini.Language.SPELLCHECK = EnableSpellCheck;
            // These ini fields mirror the ones iniToFrm reads, so a load followed by a save
            // round-trips them unchanged.
            ini.Display.EDITHIDDEN = EditHiddenRecords;
            ini.Display.HIGHLIGHT = EnableTargetHighlighting;
            ini.Display.HIGHLIGHTPERCENT = HighlightPercent;
            ini.Display.HIGHLIGHTABSOLUTE = HighlightAbsolute;
            ini.Display.COMPAREBYLINES = CompareByLines;
            ini.Display.HIGHLIGHTMODE = HighlightMode;

            ini.Display.showBlanks = ShowBlanks;
            ini.Display.showLineFeeds = ShowLineFeed;
            ini.Display.showDirectional = ShowDirectionalChars;
            ini.Display.showTabs = ShowTabulator;
        }

        #region Properties

        /// <summary> erste Quellkultur des Datenbestands </summary>
        private Cul source1 { get { return s.DS.EffSrcCul; } }

        /// <summary> zweite Quellkultur des Datenbestands oder <code>null</code> </summary>
        private Cul source2 { get { return s.DS.CulCol.SecondSourceCulture; } }

        /// <summary>Ob das Ini-File gespeichert werden muss</summary>
        public bool SaveNeeded { get; private set; }

        public int HighlightPercent
        {
            // The spin box holds a decimal; the cast drops any fraction, though the controls here
            // only hold whole numbers.
            get { return (int)numHighlightPercent.Value; }
            // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, so
            // the value is clamped first. With the range 10..500, 0 becomes 10 and 700 becomes
            // 500.
            set { numHighlightPercent.Value = Math.Min(numHighlightPercent.Maximum, Math.Max(numHighlightPercent.Minimum, value)); }
        }
        public int HighlightAbsolute
        {
            get { return (int)numHighlightAbsolute.Value; }
            // This is clamped to the absolute spin box's range of 1..9999, so 0 becomes 1 and
            // 12000 becomes 9999.
            set { numHighlightAbsolute.Value = Math.Min(numHighlightAbsolute.Maximum, Math.Max(numHighlightAbsolute.Minimum, value)); }
        }
        /// <summary>Which Mode should be used to compare Length of Target to Source</summary>
        public HighlightMode HighlightMode
        {
            get
            {
                // Absolute is tested first and then threshold; if neither radio is checked, the
                // result falls through to DSLENGTH.
                if (radioHighlightAbsolute.Checked)
                    return HighlightMode.Absolute;
                else if (radioHighlightThreshold.Checked)
                    return HighlightMode.Comparative;
                return HighlightMode.LengthInfo;
            }
            set
            {
                // Radio buttons on one page exclude each other, so checking one clears the other
                // two.
                switch (value)
                {
                    case HighlightMode.Comparative:
                        radioHighlightThreshold.Checked = true;
                        break;
                    case HighlightMode.Absolute:
                        radioHighlightAbsolute.Checked = true;
                        break;
                    case HighlightMode.LengthInfo:
                        radioHighlightLengthInfo.Checked = true;
                        break;
                }
            }
        }
        /// <summary>Compare rows by lines</summary>
        public bool CompareByLines
        {
            get { return chkCompareByLines.Checked; }
            set { chkCompareByLines.Checked = value; }
        }

        /// <summary>
        /// The result is null when nothing is selected.
        /// </summary>
        public Cul SrcCul1 { get { return cbxSourceLanguage1.SelectedItem as Cul; } }
        /// <summary> source2 Kultur oder <code>null</code>, wenn nicht sichtbar </summary>
        public Cul SrcCul2 { get { return chkSource2Visible.Checked ? cbxSourceLanguage2.SelectedItem as Cul : null; } }
        /// <summary>
        /// The result is null when nothing is selected.
        /// </summary>
        public Cul TgtCul { get { return cbxTargetLanguage.SelectedItem as Cul; } }

        public Font SourceFont1
        {
            get { return fntSrc1; }
            // The full font is stored, but the text box shows only its family at the box's own
            // size so its height stays fixed; the size and style appear in the text instead. The
            // value must not be null.
            set { fntSrc1 = value; txtFontSource1.Font = new Font(value.FontFamily, txtFontSource1.Font.Size); txtFontSource1.Text = GetFontInfo(value); }
        }

        public Font SourceFont2
        {
            get { return fntSrc2; }
            set
            {
                // The setter stores and shows the font the same way as SourceFont1.
                fntSrc2 = value; txtFontSource2.Font = new Font(value.FontFamily,
                txtFontSource2.Font.Size);
                txtFontSource2.Text = GetFontInfo(value);
            }
        }
        public Font TargetFont
        {
            get { return fntTgt; }
            // The setter stores and shows the font the same way as SourceFont1.
            set { fntTgt = value; txtFontTarget.Font = new Font(value.FontFamily, txtFontTarget.Font.Size); txtFontTarget.Text = GetFontInfo(value); }
        }

        /// <summary> Previous target Culture </summary>
        public Cul PrevTgt { get; }

        /// <summary> Session </summary>
        public SessionIF s { get; }

        /// <summary> Alle Culturen, die dem Programm bekannt sind </summary>
        public List<Cul> Culs { get; }

        /// <summary> Quellkultur ist fixiert </summary>
        public bool FixedSrcLng { get; }

        /// <summary>
        /// These are backing fields; btnFont_Click writes them directly and updates the text boxes
        /// itself, with the same effect as the setters.
        /// </summary>
        private Font fntSrc1;
        private Font fntSrc2;
        private Font fntTgt;

        /// <summary> Prevents switching back and forth of the altering languages</summary>
        public bool Locked { get; private set; }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.SINGLEFONT"/></summary>
        public bool SingleFont { get { return chkSingleFont.Checked; } set { chkSingleFont.Checked = value; } }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.EDITHIDDEN"/> </summary>
        public bool EditHiddenRecords { get { return chkEditHidden.Checked; } set { chkEditHidden.Checked = value; } }
        /// <summary> use <see cref="IniObject.Language"/> . <see cref="IniLanguage.SPELLCHECK"/> </summary>
        public bool EnableSpellCheck { get { return chkEnableSpellCheck.Checked; } set { chkEnableSpellCheck.Checked = value; } }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.HIGHLIGHT"/> </summary>
        public bool EnableTargetHighlighting
        {
            get { return chkHighlightLength.Checked; }
            set { chkHighlightLength.Checked = value; chkHighlightLength_CheckedChanged(this, EventArgs.Empty); }
        }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.showBlanks"/> </summary>
        public bool ShowBlanks { get { return cbBlank.Checked; } set { cbBlank.Checked = value; } }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.showLineFeeds"/> </summary>
        public bool ShowLineFeed { get { return cbLineFeed.Checked; } set { cbLineFeed.Checked = value; } }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.showDirectional"/> </summary>
        public bool ShowDirectionalChars { get { return cbDirectional.Checked; } set { cbDirectional.Checked = value; } }
        /// <summary> use <see cref="IniObject.Display"/> . <see cref="IniDisplay.showTabs"/> </summary>
        public bool ShowTabulator { get { return cbTabulator.Checked; } set { cbTabulator.Checked = value; } }

        /// <summary> use <see cref="IniObject.ContextWins"/> . <see cref="IniContextWins.USECULONLY"/> </summary>
        public bool UseCulOnlyContext { get { return chkCulOnly.Checked; } set { chkCulOnly.Checked = value; } }

        #endregion

        #region Methods

        /** <summary> Eigenschaft Source 1 geändert </summary> */
        private void hValChgS1()
        {
            // An enabled source 2 combo means a second source is in use. In that case source 2
            // must avoid source 1, and the target must avoid both.
            if (cbxSourceLanguage2.Enabled) // Kultur2 wenn unterstützt
                UpdateLists(cbxSourceLanguage1, cbxSourceLanguage2, cbxTargetLanguage);
            else
                UpdateLists(cbxSourceLanguage1, null, cbxTargetLanguage);

            // After any language change all three fonts are reloaded from the data source's ini,
            // so a font picked earlier in the dialog is replaced.
            SourceFont1 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage1.SelectedItem);
            if (chkSource2Visible.Checked)
                SourceFont2 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage2.SelectedItem);
            TargetFont = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxTargetLanguage.SelectedItem);
        }
        
        /** <summary> Eigenschaft Source 2 geändert </summary> */
        private void hValChgS2()
        {
            // Source 1 moves away from the new source 2 choice if they clash, and the target then
            // avoids both.
            UpdateLists(cbxSourceLanguage2, cbxSourceLanguage1, cbxTargetLanguage);

            SourceFont1 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage1.SelectedItem);
            if (chkSource2Visible.Checked)
                SourceFont2 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage2.SelectedItem);
            TargetFont = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxTargetLanguage.SelectedItem);
        }

        /** <summary> Eigenschaft Zielkultur geändert </summary> */
        private void hValChgT()
        {
            // Both sources are checked against the new target: source 1 first, then source 2
            // against the target and source 1.
            if (cbxSourceLanguage2.Enabled) // Kultur2 wenn unterstüzt
                UpdateLists(cbxTargetLanguage, cbxSourceLanguage1, cbxSourceLanguage2);
            else
                UpdateLists(cbxTargetLanguage, cbxSourceLanguage1, null);

            SourceFont1 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage1.SelectedItem);
            if (chkSource2Visible.Checked)
                SourceFont2 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage2.SelectedItem);
            TargetFont = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxTargetLanguage.SelectedItem);
        }
        
        /** <summary>EventHandler: one entry of the Culture Language is edited and mirrored in the others</summary> */
        private void SelectedValueChanged(Object sender, EventArgs e)
        {
            // Rebinding DataSource and setting SelectedIndex in UpdateLists raise this event on
            // the other combos, and the guard keeps them from starting further updates.
            if (Locked) return;
            Locked = true;

            if (sender == cbxSourceLanguage1)
                hValChgS1();
            else if (sender == cbxSourceLanguage2)
                hValChgS2();
            else if (sender == cbxTargetLanguage)
                hValChgT();
            Locked = false;
        }

        /// <summary> Aktualisierung der Auswahlen in ComboBoxes </summary>
        /// <param name="changed">Changed ComboBox</param>
        /// <param name="cb1">die Source-ComboBox</param>
        /// <param name="cb2">die Target-ComboBox</param>
        private void UpdateLists(ComboBox changed, ComboBox cb1, ComboBox cb2)
        {
            // No ValueMember is set, so SelectedValue is the bound Cul item itself.
            Cul chgCul = changed.SelectedValue as Cul; // geänderter 

            if (cb1 != null)
            {
                // A fresh copy is made each time. With a fixed source the changed culture is
                // dropped from the list outright; otherwise the list stays full and only the
                // selection is moved.
                List<Cul> Culslst = new(Culs);
                if (FixedSrcLng)
                    Culslst.Remove(chgCul);

                // The old selection is read before rebinding, because rebinding resets the
                // selection. Both combos must hold a selection here, or the Name comparison
                // throws.
                Cul tmpcul = cb1.SelectedValue as Cul;// temp. Kultur
                cb1.DataSource = Culslst; // Alle Einträge der ComboBox neu setzen

                // Clashes are compared by Name. Example: Culs [de, en, fr], the target changes to
                // de while source 1 is de; source 1 then moves to the first other entry, en.
                if (tmpcul.Name == chgCul.Name)
                {
                    for (int i = 0; i < Culslst.Count; i++)
                    {
                        if (Culslst[i].Name != tmpcul.Name)
                        {
                            cb1.SelectedIndex = i;
                            break;
                        }
                    }
                }
                else
                    cb1.SelectedItem = tmpcul;
            }

            if (cb2 != null)
            {
                List<Cul> Culslst = new(Culs);
                if (FixedSrcLng) //Eintrag sofort löschen, weil die Source Culture fixiert ist
                    Culslst.Remove(chgCul);

                Cul tmpcul = cb2.SelectedValue as Cul;// temp. Kultur
                cb2.DataSource = Culslst; // Alle Einträge der ComboBox neu setzen

                // cb1 is settled first, because cb2 must avoid both the changed culture and cb1's
                // possibly new value.
                if (cb1 != null)
                {
                    Cul cb1cul = cb1.SelectedValue as Cul;

                    // Example: Culs [de, en, fr], source 1 changes to en, source 2 was en and
                    // moves to de. The target was de, which clashes with cb1, so it takes the
                    // first entry that is neither en nor de, fr. If no entry fits, no index is set
                    // and the rebinding's selection stays.
                    if (tmpcul.Name == chgCul.Name || cb1cul.Name == tmpcul.Name)
                    {
                        for (int i = 0; i < Culslst.Count; i++)
                        {
                            if (Culslst[i].Name != chgCul.Name && Culslst[i].Name != cb1cul.Name)
                            {
                                cb2.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                        cb2.SelectedItem = tmpcul;
                }
                else
                {
                    // With no second combo to respect, cb2 only has to avoid the changed culture.
                    if (tmpcul.Name == chgCul.Name)
                    {
                        for (int i = 0; i < Culslst.Count; i++)
                        {
                            if (Culslst[i].Name != chgCul.Name)
                            {
                                cb2.SelectedIndex = i;
                                break;
                            }
                        }
                    }
                    else
                        cb2.SelectedItem = tmpcul;
                }
            }
        }

        /// <summary> EventHandler: Buttons for font selection clicked - new font dialogue box opened
        /// <see cref="frmProperties(SessionIF, bool, IniObject)"/></summary>
        private void btnFont_Click(object sender, EventArgs e)
        {
            // Vector fonts are allowed and vertical fonts are not; the dialog opens with the
            // column's current font.
            FontDialog dlg = new()
            {
                AllowVerticalFonts = false,
                AllowVectorFonts = true
            };

            //init
            if (sender == btnFont1)
                dlg.Font = fntSrc1; // Schriftart für Text der Original-Sprache 1
            else if (sender == btnFont2)
                dlg.Font = fntSrc2; // Schriftart für Text der Original-Sprache 2
            else if (sender == btnFont3)
                dlg.Font = fntTgt; // Schriftart für Text der Übersetzungs-Sprache

            //open
            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            //include new font
            if (sender == btnFont1)
            {
                // On OK the text box takes only the new family at its own size, while the stored
                // font keeps the chosen size and style. Cancel leaves everything unchanged.
                txtFontSource1.Font = new Font(dlg.Font.FontFamily, txtFontSource1.Font.Size);
                txtFontSource1.Text = GetFontInfo(dlg.Font);
                fntSrc1 = dlg.Font;
            }
            else if (sender == btnFont2)
            {
                txtFontSource2.Font = new Font(dlg.Font.FontFamily, txtFontSource2.Font.Size);
                txtFontSource2.Text = GetFontInfo(dlg.Font);
                fntSrc2 = dlg.Font;
            }
            else if (sender == btnFont3)
            {
                txtFontTarget.Font = new Font(dlg.Font.FontFamily, txtFontTarget.Font.Size);
                txtFontTarget.Text = GetFontInfo(dlg.Font);
                fntTgt = dlg.Font;
            }
        }

        /// <summary> get information of font for controls which uses the font in onPaint </summary>
        private String GetFontInfo(Font font)
        {
            // The size is rounded with Math.Round's default round-to-even, so 10.5 gives 10 and
            // 11.5 gives 12. Example: Arial 9.75 bold gives "[Name=Arial, Size=10, Bold=true]".
            String fontInfo = @"[Name={0}, Size={1}";
            if (font.Bold) fontInfo += ", Bold=true";
            if (font.Italic) fontInfo += ", Italic=true";
            if (font.Underline) fontInfo += ", Underline=true";
            fontInfo += @"]";
            return String.Format(fontInfo, font.Name, (int)Math.Round(font.Size));
        }

        /// <summary> EventHandler:use of Source Language 2 is set visible or not </summary>
        private void chkSource2Visible_CheckedChanged(object sender, EventArgs e)
        {
            // Returns when the box is set during a rebind: from the constructor under Locked, or
            // from this handler's own Checked assignment.
            if (Locked) return;

            if (chkSource2Visible.Checked) //Source 2 einblenden
            {
                Locked = true;
                cbxSourceLanguage2.Enabled = true;

                //Ausgang
                List<Cul> src2Culs = new(Culs);
                // A fixed source 1 can't also be the second source.
                if (FixedSrcLng)
                    src2Culs.Remove(cbxSourceLanguage1.SelectedItem as Cul);

                cbxSourceLanguage2.DataSource = src2Culs;
                cbxSourceLanguage2.DisplayMember = "DisplayName";

                // The box is enabled only with three or more cultures, so index 1 exists here.
                // Example: Culs [de, en, fr] with source 1 de at index 0 gives source 2 en; when
                // source 1 is elsewhere, source 2 keeps the rebinding's selection.
                if (cbxSourceLanguage1.SelectedIndex == 0)
                    cbxSourceLanguage2.SelectedIndex = 1;

                chkSource2Visible.Checked = true;

                // The second source's font is loaded from the data source's ini for whichever
                // culture is now selected.
                SourceFont2 = s.DS.IniObject.Cols.BuildIniFont((Cul)cbxSourceLanguage2.SelectedItem);
                txtFontSource2.Enabled = true;
                btnFont2.Enabled = true;
                // The target is checked against both sources, which may now clash with the newly
                // shown source 2.
                UpdateLists(cbxTargetLanguage, cbxSourceLanguage1, cbxSourceLanguage2);
                Locked = false;
            }
            else
            {
                cbxSourceLanguage2.Enabled = false; //Auswahl deaktivieren
                btnFont2.Enabled = false;
                txtFontSource2.Enabled = true;//muß hier explizit gesetzt werden, sonst wird der Text nicht gelöscht
                // fntSrc2 keeps its last font, but FrmToIni ignores it while SrcCul2 is null.
                txtFontSource2.Text = "";
            }
        }

        /// <summary> EventHandler: change behaviour of enabling Target Highlighting </summary>
        private void chkHighlightLength_CheckedChanged(object sender, EventArgs e)
        {

            if (chkHighlightLength.Checked)
            {
                radioHighlightAbsolute.Enabled = true;
                radioHighlightThreshold.Enabled = true;
                // The length-info mode can only be chosen when the data source carries length
                // information.
                radioHighlightLengthInfo.Enabled = s.DS.HasLengthInfo;

                numHighlightAbsolute.Enabled = true;
                numHighlightPercent.Enabled = true;
                lblPercent.Enabled = true;
                lblCharacters.Enabled = true;
            }
            else
            {
                // Turning highlighting off disables every mode and threshold control, but their
                // values stay and are still saved.
                radioHighlightAbsolute.Enabled = false;
                radioHighlightThreshold.Enabled = false;
                radioHighlightLengthInfo.Enabled = false;

                numHighlightAbsolute.Enabled = false;
                numHighlightPercent.Enabled = false;
                lblPercent.Enabled = false;
                lblCharacters.Enabled = false;
            }
        }

        /// <summary> EventHandler: change use of font for all columns </summary>
        private void chkSingleFont_CheckedChanged(object sender, EventArgs e)
        {
            // Only the source font controls are switched; the target font stays editable because
            // it is the font that applies to every column.
            if (chkSingleFont.Checked)
            {
                btnFont1.Enabled = false;
                btnFont2.Enabled = false;
                txtFontSource1.Enabled = false;
                txtFontSource2.Enabled = false;
            }
            else
            {
                btnFont1.Enabled = true;
                btnFont2.Enabled = true;
                txtFontSource1.Enabled = true;
                txtFontSource2.Enabled = true;
            }
        }

        /// <summary> EventHandler: Properties dialogue box saved
        /// <see cref="frmProperties(SessionIF, bool, IniObject)"/></summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // The prompt appears only for data sources that aren't DSDBIF, hold unsaved changes,
            // and have had their target culture changed.
            if (!(s.DS is DSDBIF) && s.DS.HasChanged && PrevTgt != TgtCul) // not database since not to reload
            {
                if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("", "frmProperties.SaveNeeded"))
                {
                    // btnOK has DialogResult OK, so setting None here cancels the close and leaves
                    // the dialog open.
                    DialogResult = DialogResult.None; //not ending by OK
                    return;
                }
                // SaveNeeded tells the caller that the user agreed to save before the target
                // language changes.
                SaveNeeded = true;
            }
            else
                SaveNeeded = false;
        }

        #endregion Methods

        #region Dispose

        /// <summary> Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Dispose

        #region Windows Form Designer generated code

        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> Required method for Designer support - do not modify the contents of this method with the
        /// code editor. </summary>
        private void InitializeComponent()
        {
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.tabProperties = new System.Windows.Forms.TabControl();
            this.tbpgColumns = new System.Windows.Forms.TabPage();
            this.chkSource2Visible = new System.Windows.Forms.CheckBox();
            this.lblTargetLanguage = new System.Windows.Forms.Label();
            this.cbxTargetLanguage = new System.Windows.Forms.ComboBox();
            this.lblSourceLanguage2 = new System.Windows.Forms.Label();
            this.cbxSourceLanguage2 = new System.Windows.Forms.ComboBox();
            this.lblSourceLanguage1 = new System.Windows.Forms.Label();
            this.cbxSourceLanguage1 = new System.Windows.Forms.ComboBox();
            this.tbpgFont = new System.Windows.Forms.TabPage();
            this.chkSingleFont = new System.Windows.Forms.CheckBox();
            this.btnFont3 = new System.Windows.Forms.Button();
            this.txtFontTarget = new System.Windows.Forms.TextBox();
            this.btnFont2 = new System.Windows.Forms.Button();
            this.txtFontSource2 = new System.Windows.Forms.TextBox();
            this.btnFont1 = new System.Windows.Forms.Button();
            this.txtFontSource1 = new System.Windows.Forms.TextBox();
            this.lblFontTarget = new System.Windows.Forms.Label();
            this.lblFontSource2 = new System.Windows.Forms.Label();
            this.lblFontSource1 = new System.Windows.Forms.Label();
            this.radioAsian = new System.Windows.Forms.RadioButton();
            this.radioASCII = new System.Windows.Forms.RadioButton();
            this.tbpgDisplay = new System.Windows.Forms.TabPage();
            this.radioHighlightLengthInfo = new System.Windows.Forms.RadioButton();
            this.lblCharacters = new System.Windows.Forms.Label();
            this.numHighlightAbsolute = new System.Windows.Forms.NumericUpDown();
            this.radioHighlightAbsolute = new System.Windows.Forms.RadioButton();
            this.radioHighlightThreshold = new System.Windows.Forms.RadioButton();
            this.chkHighlightLength = new System.Windows.Forms.CheckBox();
            this.chkCompareByLines = new System.Windows.Forms.CheckBox();
            this.lblPercent = new System.Windows.Forms.Label();
            this.numHighlightPercent = new System.Windows.Forms.NumericUpDown();
            this.chkEditHidden = new System.Windows.Forms.CheckBox();
            this.tbpgSpellCheck = new System.Windows.Forms.TabPage();
            this.chkEnableSpellCheck = new System.Windows.Forms.CheckBox();
            this.dgvSpellCheck = new Telvinia.UIForms.TE.DGVSimpleSpellCheck();
            this.tbpgControlChars = new System.Windows.Forms.TabPage();
            this.cbTabulator = new System.Windows.Forms.CheckBox();
            this.cbDirectional = new System.Windows.Forms.CheckBox();
            this.cbBlank = new System.Windows.Forms.CheckBox();
            this.cbLineFeed = new System.Windows.Forms.CheckBox();
            this.tbpgContextLng = new System.Windows.Forms.TabPage();
            this.chkCulOnly = new System.Windows.Forms.CheckBox();
            this.tabProperties.SuspendLayout();
            this.tbpgColumns.SuspendLayout();
            this.tbpgFont.SuspendLayout();
            this.tbpgDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHighlightAbsolute)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighlightPercent)).BeginInit();
            this.tbpgSpellCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpellCheck)).BeginInit();
            this.tbpgControlChars.SuspendLayout();
            this.tbpgContextLng.SuspendLayout();
            this.SuspendLayout();
            //
            // btnCancel
            //
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(403, 248);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(90, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "&Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            //
            // btnOK
            //
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(307, 248);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(90, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "&OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            //
            // tabProperties
            //
            this.tabProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabProperties.Controls.Add(this.tbpgColumns);
            this.tabProperties.Controls.Add(this.tbpgFont);
            this.tabProperties.Controls.Add(this.tbpgDisplay);
            this.tabProperties.Controls.Add(this.tbpgSpellCheck);
            this.tabProperties.Controls.Add(this.tbpgControlChars);
            this.tabProperties.Controls.Add(this.tbpgContextLng);
            this.tabProperties.Location = new System.Drawing.Point(12, 12);
            this.tabProperties.Name = "tabProperties";
            this.tabProperties.SelectedIndex = 0;
            this.tabProperties.Size = new System.Drawing.Size(481, 230);
            this.tabProperties.TabIndex = 0;
            //
            // tbpgColumns
            //
            this.tbpgColumns.Controls.Add(this.chkSource2Visible);
            this.tbpgColumns.Controls.Add(this.lblTargetLanguage);
            this.tbpgColumns.Controls.Add(this.cbxTargetLanguage);
            this.tbpgColumns.Controls.Add(this.lblSourceLanguage2);
            this.tbpgColumns.Controls.Add(this.cbxSourceLanguage2);
            this.tbpgColumns.Controls.Add(this.lblSourceLanguage1);
            this.tbpgColumns.Controls.Add(this.cbxSourceLanguage1);
            this.tbpgColumns.Location = new System.Drawing.Point(4, 22);
            this.tbpgColumns.Name = "tbpgColumns";
            this.tbpgColumns.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgColumns.Size = new System.Drawing.Size(473, 204);
            this.tbpgColumns.TabIndex = 0;
            this.tbpgColumns.Text = "Columns";
            this.tbpgColumns.UseVisualStyleBackColor = true;
            //
            // chkSource2Visible
            //
            this.chkSource2Visible.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSource2Visible.Location = new System.Drawing.Point(387, 59);
            this.chkSource2Visible.Name = "chkSource2Visible";
            this.chkSource2Visible.Size = new System.Drawing.Size(80, 21);
            this.chkSource2Visible.TabIndex = 6;
            this.chkSource2Visible.Text = "Visible";
            this.chkSource2Visible.UseVisualStyleBackColor = true;
            this.chkSource2Visible.CheckedChanged += new System.EventHandler(this.chkSource2Visible_CheckedChanged);
            //
            // lblTargetLanguage
            //
            this.lblTargetLanguage.AutoSize = true;
            this.lblTargetLanguage.Location = new System.Drawing.Point(3, 83);
            this.lblTargetLanguage.Name = "lblTargetLanguage";
            this.lblTargetLanguage.Size = new System.Drawing.Size(92, 13);
            this.lblTargetLanguage.TabIndex = 4;
            this.lblTargetLanguage.Text = "&Target Language:";
            //
            // cbxTargetLanguage
            //
            this.cbxTargetLanguage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxTargetLanguage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxTargetLanguage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxTargetLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxTargetLanguage.FormattingEnabled = true;
            this.cbxTargetLanguage.Location = new System.Drawing.Point(6, 99);
            this.cbxTargetLanguage.Name = "cbxTargetLanguage";
            this.cbxTargetLanguage.Size = new System.Drawing.Size(375, 21);
            this.cbxTargetLanguage.TabIndex = 5;
            //
            // lblSourceLanguage2
            //
            this.lblSourceLanguage2.AutoSize = true;
            this.lblSourceLanguage2.Location = new System.Drawing.Point(3, 43);
            this.lblSourceLanguage2.Name = "lblSourceLanguage2";
            this.lblSourceLanguage2.Size = new System.Drawing.Size(104, 13);
            this.lblSourceLanguage2.TabIndex = 2;
            this.lblSourceLanguage2.Text = "Source Language &2:";
            //
            // cbxSourceLanguage2
            //
            this.cbxSourceLanguage2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSourceLanguage2.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxSourceLanguage2.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxSourceLanguage2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLanguage2.FormattingEnabled = true;
            this.cbxSourceLanguage2.Location = new System.Drawing.Point(6, 59);
            this.cbxSourceLanguage2.Name = "cbxSourceLanguage2";
            this.cbxSourceLanguage2.Size = new System.Drawing.Size(375, 21);
            this.cbxSourceLanguage2.TabIndex = 3;
            //
            // lblSourceLanguage1
            //
            this.lblSourceLanguage1.AutoSize = true;
            this.lblSourceLanguage1.Location = new System.Drawing.Point(3, 3);
            this.lblSourceLanguage1.Name = "lblSourceLanguage1";
            this.lblSourceLanguage1.Size = new System.Drawing.Size(104, 13);
            this.lblSourceLanguage1.TabIndex = 0;
            this.lblSourceLanguage1.Text = "Source Language &1:";
            //
            // cbxSourceLanguage1
            //
            this.cbxSourceLanguage1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cbxSourceLanguage1.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cbxSourceLanguage1.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbxSourceLanguage1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxSourceLanguage1.FormattingEnabled = true;
            this.cbxSourceLanguage1.Location = new System.Drawing.Point(6, 19);
            this.cbxSourceLanguage1.Name = "cbxSourceLanguage1";
            this.cbxSourceLanguage1.Size = new System.Drawing.Size(375, 21);
            this.cbxSourceLanguage1.TabIndex = 1;
            //
            // tbpgFont
            //
            this.tbpgFont.Controls.Add(this.chkSingleFont);
            this.tbpgFont.Controls.Add(this.btnFont3);
            this.tbpgFont.Controls.Add(this.txtFontTarget);
            this.tbpgFont.Controls.Add(this.btnFont2);
            this.tbpgFont.Controls.Add(this.txtFontSource2);
            this.tbpgFont.Controls.Add(this.btnFont1);
            this.tbpgFont.Controls.Add(this.txtFontSource1);
            this.tbpgFont.Controls.Add(this.lblFontTarget);
            this.tbpgFont.Controls.Add(this.lblFontSource2);
            this.tbpgFont.Controls.Add(this.lblFontSource1);
            this.tbpgFont.Location = new System.Drawing.Point(4, 22);
            this.tbpgFont.Name = "tbpgFont";
            this.tbpgFont.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgFont.Size = new System.Drawing.Size(473, 204);
            this.tbpgFont.TabIndex = 1;
            this.tbpgFont.Text = "Fonts";
            this.tbpgFont.UseVisualStyleBackColor = true;
            //
            // chkSingleFont
            //
            this.chkSingleFont.AutoSize = true;
            this.chkSingleFont.Location = new System.Drawing.Point(6, 124);
            this.chkSingleFont.Name = "chkSingleFont";
            this.chkSingleFont.Size = new System.Drawing.Size(213, 17);
            this.chkSingleFont.TabIndex = 9;
            this.chkSingleFont.Text = "Use target language font for all columns";
            this.chkSingleFont.UseVisualStyleBackColor = true;
            this.chkSingleFont.CheckedChanged += new System.EventHandler(this.chkSingleFont_CheckedChanged);
            //
            // btnFont3
            //
            this.btnFont3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFont3.Location = new System.Drawing.Point(418, 98);
            this.btnFont3.Name = "btnFont3";
            this.btnFont3.Size = new System.Drawing.Size(34, 20);
            this.btnFont3.TabIndex = 8;
            this.btnFont3.Text = "...";
            this.btnFont3.UseVisualStyleBackColor = true;
            //
            // txtFontTarget
            //
            this.txtFontTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFontTarget.Location = new System.Drawing.Point(6, 98);
            this.txtFontTarget.Name = "txtFontTarget";
            this.txtFontTarget.ReadOnly = true;
            this.txtFontTarget.Size = new System.Drawing.Size(406, 20);
            this.txtFontTarget.TabIndex = 7;
            //
            // btnFont2
            //
            this.btnFont2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFont2.Location = new System.Drawing.Point(418, 59);
            this.btnFont2.Name = "btnFont2";
            this.btnFont2.Size = new System.Drawing.Size(34, 20);
            this.btnFont2.TabIndex = 5;
            this.btnFont2.Text = "...";
            this.btnFont2.UseVisualStyleBackColor = true;
            //
            // txtFontSource2
            //
            this.txtFontSource2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFontSource2.Location = new System.Drawing.Point(6, 59);
            this.txtFontSource2.Name = "txtFontSource2";
            this.txtFontSource2.ReadOnly = true;
            this.txtFontSource2.Size = new System.Drawing.Size(406, 20);
            this.txtFontSource2.TabIndex = 4;
            //
            // btnFont1
            //
            this.btnFont1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnFont1.Location = new System.Drawing.Point(418, 19);
            this.btnFont1.Name = "btnFont1";
            this.btnFont1.Size = new System.Drawing.Size(34, 20);
            this.btnFont1.TabIndex = 2;
            this.btnFont1.Text = "...";
            this.btnFont1.UseVisualStyleBackColor = true;
            //
            // txtFontSource1
            //
            this.txtFontSource1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFontSource1.Location = new System.Drawing.Point(6, 19);
            this.txtFontSource1.Name = "txtFontSource1";
            this.txtFontSource1.ReadOnly = true;
            this.txtFontSource1.Size = new System.Drawing.Size(406, 20);
            this.txtFontSource1.TabIndex = 1;
            //
            // lblFontTarget
            //
            this.lblFontTarget.AutoSize = true;
            this.lblFontTarget.Location = new System.Drawing.Point(3, 82);
            this.lblFontTarget.Name = "lblFontTarget";
            this.lblFontTarget.Size = new System.Drawing.Size(92, 13);
            this.lblFontTarget.TabIndex = 6;
            this.lblFontTarget.Text = "&Target Language:";
            //
            // lblFontSource2
            //
            this.lblFontSource2.AutoSize = true;
            this.lblFontSource2.Location = new System.Drawing.Point(3, 43);
            this.lblFontSource2.Name = "lblFontSource2";
            this.lblFontSource2.Size = new System.Drawing.Size(104, 13);
            this.lblFontSource2.TabIndex = 3;
            this.lblFontSource2.Text = "Source Language &2:";
            //
            // lblFontSource1
            //
            this.lblFontSource1.AutoSize = true;
            this.lblFontSource1.Location = new System.Drawing.Point(3, 3);
            this.lblFontSource1.Name = "lblFontSource1";
            this.lblFontSource1.Size = new System.Drawing.Size(104, 13);
            this.lblFontSource1.TabIndex = 0;
            this.lblFontSource1.Text = "Source Language &1:";
            //
            // radioAsian
            //
            this.radioAsian.AutoSize = true;
            this.radioAsian.Location = new System.Drawing.Point(24, 52);
            this.radioAsian.Name = "radioAsian";
            this.radioAsian.Size = new System.Drawing.Size(81, 17);
            this.radioAsian.TabIndex = 2;
            this.radioAsian.TabStop = true;
            this.radioAsian.Text = "&Asian Mode";
            this.radioAsian.UseVisualStyleBackColor = true;
            //
            // radioASCII
            //
            this.radioASCII.AutoSize = true;
            this.radioASCII.Location = new System.Drawing.Point(24, 29);
            this.radioASCII.Name = "radioASCII";
            this.radioASCII.Size = new System.Drawing.Size(82, 17);
            this.radioASCII.TabIndex = 1;
            this.radioASCII.TabStop = true;
            this.radioASCII.Text = "A&SCII Mode";
            this.radioASCII.UseVisualStyleBackColor = true;
            //
            // tbpgDisplay
            //
            this.tbpgDisplay.Controls.Add(this.radioHighlightLengthInfo);
            this.tbpgDisplay.Controls.Add(this.lblCharacters);
            this.tbpgDisplay.Controls.Add(this.numHighlightAbsolute);
            this.tbpgDisplay.Controls.Add(this.radioHighlightAbsolute);
            this.tbpgDisplay.Controls.Add(this.radioHighlightThreshold);
            this.tbpgDisplay.Controls.Add(this.chkHighlightLength);
            this.tbpgDisplay.Controls.Add(this.chkCompareByLines);
            this.tbpgDisplay.Controls.Add(this.lblPercent);
            this.tbpgDisplay.Controls.Add(this.numHighlightPercent);
            this.tbpgDisplay.Controls.Add(this.chkEditHidden);
            this.tbpgDisplay.Location = new System.Drawing.Point(4, 22);
            this.tbpgDisplay.Name = "tbpgDisplay";
            this.tbpgDisplay.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgDisplay.Size = new System.Drawing.Size(473, 204);
            this.tbpgDisplay.TabIndex = 3;
            this.tbpgDisplay.Text = "Display";
            this.tbpgDisplay.UseVisualStyleBackColor = true;
            //
            // radioHighlightLengthInfo
            //
            this.radioHighlightLengthInfo.AutoSize = true;
            this.radioHighlightLengthInfo.Location = new System.Drawing.Point(23, 127);
            this.radioHighlightLengthInfo.Name = "radioHighlightLengthInfo";
            this.radioHighlightLengthInfo.Size = new System.Drawing.Size(209, 17);
            this.radioHighlightLengthInfo.TabIndex = 11;
            this.radioHighlightLengthInfo.TabStop = true;
            this.radioHighlightLengthInfo.Text = "Use length information from datasource";
            this.radioHighlightLengthInfo.UseVisualStyleBackColor = true;
            //
            // lblCharacters
            //
            this.lblCharacters.AutoSize = true;
            this.lblCharacters.Location = new System.Drawing.Point(97, 103);
            this.lblCharacters.Name = "lblCharacters";
            this.lblCharacters.Size = new System.Drawing.Size(58, 13);
            this.lblCharacters.TabIndex = 9;
            this.lblCharacters.Text = "Characters";
            //
            // numHighlightAbsolute
            //
            this.numHighlightAbsolute.Location = new System.Drawing.Point(41, 101);
            this.numHighlightAbsolute.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.numHighlightAbsolute.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numHighlightAbsolute.Name = "numHighlightAbsolute";
            this.numHighlightAbsolute.Size = new System.Drawing.Size(50, 20);
            this.numHighlightAbsolute.TabIndex = 8;
            this.numHighlightAbsolute.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            //
            // radioHighlightAbsolute
            //
            this.radioHighlightAbsolute.AutoSize = true;
            this.radioHighlightAbsolute.Location = new System.Drawing.Point(23, 78);
            this.radioHighlightAbsolute.Name = "radioHighlightAbsolute";
            this.radioHighlightAbsolute.Size = new System.Drawing.Size(211, 17);
            this.radioHighlightAbsolute.TabIndex = 7;
            this.radioHighlightAbsolute.TabStop = true;
            this.radioHighlightAbsolute.Text = "T&hreshold for absolute character count:";
            this.radioHighlightAbsolute.UseVisualStyleBackColor = true;
            //
            // radioHighlightThreshold
            //
            this.radioHighlightThreshold.AutoSize = true;
            this.radioHighlightThreshold.Location = new System.Drawing.Point(23, 29);
            this.radioHighlightThreshold.Name = "radioHighlightThreshold";
            this.radioHighlightThreshold.Size = new System.Drawing.Size(231, 17);
            this.radioHighlightThreshold.TabIndex = 6;
            this.radioHighlightThreshold.TabStop = true;
            this.radioHighlightThreshold.Text = "&Threshold from target to source language 1:";
            this.radioHighlightThreshold.UseVisualStyleBackColor = true;
            //
            // chkHighlightLength
            //
            this.chkHighlightLength.AutoSize = true;
            this.chkHighlightLength.Location = new System.Drawing.Point(6, 6);
            this.chkHighlightLength.Name = "chkHighlightLength";
            this.chkHighlightLength.Size = new System.Drawing.Size(192, 17);
            this.chkHighlightLength.TabIndex = 0;
            this.chkHighlightLength.Text = "E&nable target language highlighting";
            this.chkHighlightLength.UseVisualStyleBackColor = true;
            this.chkHighlightLength.CheckedChanged += new System.EventHandler(this.chkHighlightLength_CheckedChanged);
            //
            // chkCompareByLines
            //
            this.chkCompareByLines.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkCompareByLines.AutoSize = true;
            this.chkCompareByLines.Location = new System.Drawing.Point(6, 156);
            this.chkCompareByLines.Name = "chkCompareByLines";
            this.chkCompareByLines.Size = new System.Drawing.Size(138, 17);
            this.chkCompareByLines.TabIndex = 4;
            this.chkCompareByLines.Text = "Co&mpare lengths by line";
            this.chkCompareByLines.UseVisualStyleBackColor = true;
            //
            // lblPercent
            //
            this.lblPercent.AutoSize = true;
            this.lblPercent.Location = new System.Drawing.Point(95, 54);
            this.lblPercent.Name = "lblPercent";
            this.lblPercent.Size = new System.Drawing.Size(44, 13);
            this.lblPercent.TabIndex = 3;
            this.lblPercent.Text = "Percent";
            //
            // numHighlightPercent
            //
            this.numHighlightPercent.Location = new System.Drawing.Point(41, 52);
            this.numHighlightPercent.Maximum = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.numHighlightPercent.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.numHighlightPercent.Name = "numHighlightPercent";
            this.numHighlightPercent.Size = new System.Drawing.Size(50, 20);
            this.numHighlightPercent.TabIndex = 2;
            this.numHighlightPercent.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            //
            // chkEditHidden
            //
            this.chkEditHidden.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkEditHidden.AutoSize = true;
            this.chkEditHidden.Location = new System.Drawing.Point(6, 179);
            this.chkEditHidden.Name = "chkEditHidden";
            this.chkEditHidden.Size = new System.Drawing.Size(122, 17);
            this.chkEditHidden.TabIndex = 5;
            this.chkEditHidden.Text = "&Edit hidden Records";
            this.chkEditHidden.UseVisualStyleBackColor = true;
            //
            // tbpgSpellCheck
            //
            this.tbpgSpellCheck.Controls.Add(this.chkEnableSpellCheck);
            this.tbpgSpellCheck.Controls.Add(this.dgvSpellCheck);
            this.tbpgSpellCheck.Location = new System.Drawing.Point(4, 22);
            this.tbpgSpellCheck.Name = "tbpgSpellCheck";
            this.tbpgSpellCheck.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgSpellCheck.Size = new System.Drawing.Size(473, 204);
            this.tbpgSpellCheck.TabIndex = 4;
            this.tbpgSpellCheck.Text = "Spell Check";
            this.tbpgSpellCheck.UseVisualStyleBackColor = true;
            //
            // chkEnableSpellCheck
            //
            this.chkEnableSpellCheck.AutoSize = true;
            this.chkEnableSpellCheck.Location = new System.Drawing.Point(6, 6);
            this.chkEnableSpellCheck.Name = "chkEnableSpellCheck";
            this.chkEnableSpellCheck.Size = new System.Drawing.Size(119, 17);
            this.chkEnableSpellCheck.TabIndex = 0;
            this.chkEnableSpellCheck.Text = "&Enable Spell Check";
            this.chkEnableSpellCheck.UseVisualStyleBackColor = true;
            //
            // dgvSpellCheck
            //
            this.dgvSpellCheck.AllowUserToAddRows = false;
            this.dgvSpellCheck.AllowUserToDeleteRows = false;
            this.dgvSpellCheck.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvSpellCheck.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvSpellCheck.Location = new System.Drawing.Point(6, 29);
            this.dgvSpellCheck.Name = "dgvSpellCheck";
            this.dgvSpellCheck.RowHeadersVisible = false;
            this.dgvSpellCheck.Size = new System.Drawing.Size(450, 195);
            this.dgvSpellCheck.TabIndex = 2;
            //
            // tbpgControlChars
            //
            this.tbpgControlChars.Controls.Add(this.cbTabulator);
            this.tbpgControlChars.Controls.Add(this.cbDirectional);
            this.tbpgControlChars.Controls.Add(this.cbBlank);
            this.tbpgControlChars.Controls.Add(this.cbLineFeed);
            this.tbpgControlChars.Location = new System.Drawing.Point(4, 22);
            this.tbpgControlChars.Name = "tbpgControlChars";
            this.tbpgControlChars.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgControlChars.Size = new System.Drawing.Size(473, 204);
            this.tbpgControlChars.TabIndex = 5;
            this.tbpgControlChars.Text = "Control Chars";
            this.tbpgControlChars.UseVisualStyleBackColor = true;
            //
            // cbTabulator
            //
            this.cbTabulator.AutoSize = true;
            this.cbTabulator.Location = new System.Drawing.Point(6, 52);
            this.cbTabulator.Name = "cbTabulator";
            this.cbTabulator.Size = new System.Drawing.Size(71, 17);
            this.cbTabulator.TabIndex = 4;
            this.cbTabulator.Text = "&Tabulator";
            this.cbTabulator.UseVisualStyleBackColor = true;
            //
            // cbDirectional
            //
            this.cbDirectional.AutoSize = true;
            this.cbDirectional.Location = new System.Drawing.Point(6, 75);
            this.cbDirectional.Name = "cbDirectional";
            this.cbDirectional.Size = new System.Drawing.Size(76, 17);
            this.cbDirectional.TabIndex = 3;
            this.cbDirectional.Text = "&Directional";
            this.cbDirectional.UseVisualStyleBackColor = true;
            this.cbDirectional.Visible = false;
            //
            // cbBlank
            //
            this.cbBlank.AutoSize = true;
            this.cbBlank.Location = new System.Drawing.Point(6, 29);
            this.cbBlank.Name = "cbBlank";
            this.cbBlank.Size = new System.Drawing.Size(53, 17);
            this.cbBlank.TabIndex = 2;
            this.cbBlank.Text = "&Blank";
            this.cbBlank.UseVisualStyleBackColor = true;
            //
            // cbLineFeed
            //
            this.cbLineFeed.AutoSize = true;
            this.cbLineFeed.Location = new System.Drawing.Point(6, 6);
            this.cbLineFeed.Name = "cbLineFeed";
            this.cbLineFeed.Size = new System.Drawing.Size(73, 17);
            this.cbLineFeed.TabIndex = 1;
            this.cbLineFeed.Text = "&Line Feed";
            this.cbLineFeed.UseVisualStyleBackColor = true;
            //
            // tbpgContextLng
            //
            this.tbpgContextLng.Controls.Add(this.chkCulOnly);
            this.tbpgContextLng.Location = new System.Drawing.Point(4, 22);
            this.tbpgContextLng.Name = "tbpgLanguage";
            this.tbpgContextLng.Padding = new System.Windows.Forms.Padding(3);
            this.tbpgContextLng.Size = new System.Drawing.Size(473, 204);
            this.tbpgContextLng.TabIndex = 6;
            this.tbpgContextLng.Text = "Language";
            this.tbpgContextLng.UseVisualStyleBackColor = true;
            //
            // chkCulOnly
            //
            this.chkCulOnly.AutoSize = true;
            this.chkCulOnly.Location = new System.Drawing.Point(6, 6);
            this.chkCulOnly.Name = "chkCulOnly";
            this.chkCulOnly.Size = new System.Drawing.Size(176, 17);
            this.chkCulOnly.TabIndex = 2;
            this.chkCulOnly.Text = "Im Kontext nur Culture anzeigen";
            this.chkCulOnly.UseVisualStyleBackColor = true;
            //
            // frmProperties
            //
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(505, 283);
            this.Controls.Add(this.tabProperties);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmProperties";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Properties";
            this.tabProperties.ResumeLayout(false);
            this.tbpgColumns.ResumeLayout(false);
            this.tbpgColumns.PerformLayout();
            this.tbpgFont.ResumeLayout(false);
            this.tbpgFont.PerformLayout();
            this.tbpgDisplay.ResumeLayout(false);
            this.tbpgDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numHighlightAbsolute)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHighlightPercent)).EndInit();
            this.tbpgSpellCheck.ResumeLayout(false);
            this.tbpgSpellCheck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvSpellCheck)).EndInit();
            this.tbpgControlChars.ResumeLayout(false);
            this.tbpgControlChars.PerformLayout();
            this.tbpgContextLng.ResumeLayout(false);
            this.tbpgContextLng.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TabControl tabProperties;
        private System.Windows.Forms.TabPage tbpgColumns;
        private System.Windows.Forms.TabPage tbpgFont;
        private System.Windows.Forms.Label lblSourceLanguage1;
        private System.Windows.Forms.ComboBox cbxSourceLanguage1;
        private System.Windows.Forms.Label lblTargetLanguage;
        private System.Windows.Forms.ComboBox cbxTargetLanguage;
        private System.Windows.Forms.Label lblSourceLanguage2;
        private System.Windows.Forms.ComboBox cbxSourceLanguage2;
        private System.Windows.Forms.Label lblFontTarget;
        private System.Windows.Forms.Label lblFontSource2;
        private System.Windows.Forms.Label lblFontSource1;
        private System.Windows.Forms.Button btnFont2;
        private System.Windows.Forms.TextBox txtFontSource2;
        private System.Windows.Forms.Button btnFont1;
        private System.Windows.Forms.TextBox txtFontSource1;
        private System.Windows.Forms.Button btnFont3;
        private System.Windows.Forms.TextBox txtFontTarget;
        private System.Windows.Forms.RadioButton radioAsian;
        private System.Windows.Forms.RadioButton radioASCII;
        private System.Windows.Forms.TabPage tbpgDisplay;
        private System.Windows.Forms.CheckBox chkEditHidden;
        private System.Windows.Forms.CheckBox chkSource2Visible;
        /// <summary>
        /// Ranges from 10 to 500 with a default of 50; the HighlightPercent setter clamps to these
        /// limits.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numHighlightPercent;
        private System.Windows.Forms.Label lblPercent;
        private System.Windows.Forms.CheckBox chkCompareByLines;
        private System.Windows.Forms.TabPage tbpgSpellCheck;
        /// <summary>
        /// A spell-check grid filled in the constructor with one row per culture, and its
        /// Dictionaries map is read and written through iniToFrm and FrmToIni.
        /// </summary>
        private DGVSimpleSpellCheck dgvSpellCheck;
        private System.Windows.Forms.CheckBox chkEnableSpellCheck;
        private System.Windows.Forms.CheckBox chkHighlightLength;
        private System.Windows.Forms.Label lblCharacters;
        /// <summary>
        /// Ranges from 1 to 9999 with a default of 20.
        /// </summary>
        private System.Windows.Forms.NumericUpDown numHighlightAbsolute;
        private System.Windows.Forms.RadioButton radioHighlightAbsolute;
        private System.Windows.Forms.RadioButton radioHighlightThreshold;
        private System.Windows.Forms.CheckBox chkSingleFont;
        private System.Windows.Forms.RadioButton radioHighlightLengthInfo;
        private System.Windows.Forms.TabPage tbpgControlChars;
        private System.Windows.Forms.CheckBox cbTabulator;
        /// <summary>
        /// The designer hides this box, but ShowDirectionalChars still loads and saves its checked
        /// state.
        /// </summary>
        private System.Windows.Forms.CheckBox cbDirectional;
        private System.Windows.Forms.CheckBox cbBlank;
        private System.Windows.Forms.CheckBox cbLineFeed;
        /// <summary>
        /// Removed from the tab control in the constructor unless the program style is ASSO.
        /// </summary>
        private System.Windows.Forms.TabPage tbpgContextLng;
        private System.Windows.Forms.CheckBox chkCulOnly;

        #endregion

    }
}
