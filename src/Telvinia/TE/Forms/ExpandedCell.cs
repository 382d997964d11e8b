/*
 * A grid-cell editor that shows one row in larger text boxes: read-only English and German comment
 * tabs on the left, and on the right one tab per source column above a single target TETextBox.
 * CreateFromLayout builds the source tabs from an ExpCellSettings and keys each box by its column
 * name. UpdateCell then fills every box from a DataGridViewCell's row and writes length-limit
 * notes into the comment tabs. Entering or validating a box raises an event that carries the
 * mapped column name. Two key actions validate the target and then ask the host for the next or
 * previous record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Data.SpellCheck;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
    public class ExpandedCell : ExpandControl
    {
        /// <summary>
        /// Builds only the fixed controls. Srcs stays null until CreateFromLayout runs, and
        /// UpdateCell and ValidateInput both loop over Srcs, so a cell built with a null layout
        /// needs CreateFromLayout before either is called.
        /// </summary>
        public ExpandedCell(IDocumentCallbacks sessionDocumentFormat, ExpCellSettings lo)
        {
            this._sessionDocumentFormat = sessionDocumentFormat;

            // One shared pair of actions is bound on the target here and on every source box in
            // setTabSrc.
            nextrecord = new RecordChange(this, true);
            prevrecord = new RecordChange(this, false);

            TETBTgt = new TETextBox {
                Dock = DockStyle.Fill,
                SessionDocFormats = sessionDocumentFormat
            };

            TETBTgt.Enter += hTBEnter;
            TETBTgt.Validated += hTETBTgtValidated;
            if (Type.GetType("Mono.Runtime") != null) // Mono validates nothing when the focus goes to another window (a grid row clicked): its text area's LostFocus hands the text on
                TETBTgt.TextArea.LostFocus += hTETBTgtValidated;
            // The key value LButton|Control|Space maps to the previous-record action and
            // RButton|Control|Space to the next-record action.
            TETBTgt.SetKeyAction(Keys.LButton | Keys.Control | Keys.Space, prevrecord);
            TETBTgt.SetKeyAction(Keys.RButton | Keys.Control | Keys.Space, nextrecord);

            TabControl tabTar = new TabControl
            {
                Dock = DockStyle.Fill
            };

            // The target tab starts with an empty title. The TargetTitle setter reaches this tab
            // through splitCell.Panel2.Controls[0], so tabTar must stay the first control in
            // Panel2.
            tabTar.TabPages.Add("");
            tabTar.TabPages[0].Controls.Add(TETBTgt);

            tabSource = new TabControl
            {
                Dock = DockStyle.Fill
            };

            TextBox txtENcomment = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true
                
            };
            // The keys CommentEN and CommentDE match the tab page texts and the grid column names
            // that UpdateCell reads.
            dictTxtComment.Add("CommentEN", txtENcomment);

            TextBox txtDEcomment = new TextBox
            {
                Dock = DockStyle.Fill,
                Multiline = true,
                ReadOnly = true
            };
            dictTxtComment.Add("CommentDE", txtDEcomment);

            tabComment = new TabControl
            {
                Dock = DockStyle.Fill
            };

            this.tabComment.TabPages.Add("CommentEN");
            this.tabComment.TabPages[0].Controls.Add(txtENcomment);
            this.tabComment.TabPages.Add("CommentDE");
            this.tabComment.TabPages[1].Controls.Add(txtDEcomment);

            // The sources go in the top panel and the target in the bottom one, and neither panel
            // may shrink below 50 pixels.
            splitCell = new SplitContainer
            {
                Location = new Point(0, 0),
                Orientation = Orientation.Horizontal,
                Dock = DockStyle.Fill,
                SplitterDistance = 50
            };
            splitCell.Panel1MinSize = 50;
            splitCell.Panel2MinSize = 50;
            splitCell.Panel1.Controls.Add(tabSource);
            splitCell.Panel2.Controls.Add(tabTar);
            splitCell.Panel1.Padding = new Padding(4);
            splitCell.Panel2.Padding = new Padding(4);

            // Comments are on the left and the source/target split is on the right. UpdateCell
            // collapses the left panel when the grid has neither comment column.
            splitMain = new SplitContainer
            {
                Orientation = Orientation.Vertical,
                Dock = DockStyle.Fill,
            };
            splitMain.Panel1.Controls.Add(tabComment);
            splitMain.Panel2.Controls.Add(splitCell);

            this.Controls.Add(splitMain);

            if (lo != null) CreateFromLayout(lo);
        }

        private SplitContainer splitMain { get; }

        private SplitContainer splitCell { get; }

        public TETextBox TETBTgt { get; }

        private TabControl tabComment { get; }

        private TabControl tabSource { get; }

        /// <summary>
        /// Set by setTabSrc from the inverse of SourceTabsReadOnly. When it is false, the ReadOnly
        /// setter leaves the source boxes read-only even while the target becomes editable.
        /// </summary>
        public bool canWriteSrc { get; private set; }

        private readonly RecordChange nextrecord;
        private readonly RecordChange prevrecord;
        /// <summary>
        /// Keyed by ExpCellColSettings.TETBName, which is the same string as the column Name.
        /// </summary>
        private Dictionary<string, TETextBox> TETBSrcs { get; } = new Dictionary<string, TETextBox>();
        private Dictionary<string, TextBox> dictTxtComment { get; } = new Dictionary<string, TextBox>();
        protected IDocumentCallbacks _sessionDocumentFormat;
        /// <summary>
        /// This is the same list object as the layout's Srcs, not a copy.
        /// </summary>
        private List<ExpCellColSettings> Srcs { get; set; }
        private TEContentType ct_;

        public event EventHandler TargetValidated;

        /// <summary>
        /// Write-only: it sets the target tab's caption through the panel lookup described above.
        /// </summary>
        private string TargetTitle
        {
            set
            {
                ((TabControl)splitCell.Panel2.Controls[0]).TabPages[0].Text = value;
            }
        }

        public string TargetNameCol { get; set; }

        /// <summary>
        /// Setting this gets one parser for the type and gives it to the target and to every source
        /// box that exists now. Source boxes created later by setTabSrc get a parser for ct_ as it
        /// is at that moment. KeepImages is set on the target only.
        /// </summary>
        public TEContentType ContentType
        {
            get => ct_;
            set
            {
                ct_ = value;
                TextParserIF parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ct_);
                TETBTgt.ContentType = ct_;
                TETBTgt.Parser = parser;
                TETBTgt.KeepImages = true;
                foreach (TETextBox t in TETBSrcs.Values)
                {
                    t.ContentType = ct_;
                    t.Parser = parser;
                }
            }
        }

        /// <summary>
        /// The getter reports the target box's state only. The setter also greys out or whitens the
        /// background to match.
        /// </summary>
        public override bool ReadOnly
        {
            get => TETBTgt.ReadOnly;
            set
            {
                // First we set the target
                TETBTgt.ReadOnly = value;
                TETBTgt.BackColor = value ? SystemColors.Control : Color.White;

                // Writing to source mode:
                if (canWriteSrc)
                {
                    foreach (TETextBox t in TETBSrcs.Values)
                    {
                        t.ReadOnly = value;
                        t.BackColor = value ? SystemColors.Control : Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the Cut, Copy and Paste menu and stores those three items in all.
        /// </summary>
        private void CreateContextMenu(TETextBox tetb)
        {
            ContextMenuStrip menu = new ContextMenuStrip
            {
                Name = "translationMenu",
                RightToLeft = RightToLeft.No,
            };

            List<ToolStripItem> all = new List<ToolStripItem>();
            menu.Items.Add(new ToolStripMenuItem("&Cut", Properties.Resources.ImageCut16x16, (o, e) => tetb.Cut()) { ImageTransparentColor = Color.Magenta, Name = "Cut" });
            menu.Items.Add(new ToolStripMenuItem("&Copy", Properties.Resources.ImageCopy16x16, (o, e) => tetb.Copy()) { ImageTransparentColor = Color.Magenta, Name = "Copy" });
            menu.Items.Add(new ToolStripMenuItem("&Paste", Properties.Resources.ImagePaste16x16, (o, e) => tetb.Paste(false)) { ImageTransparentColor = Color.Magenta, Name = "Paste" });

            all = new List<ToolStripItem>(menu.Items.Cast<ToolStripItem>());

            menu.Opened += hCtxMenuOpened;
            // Puts back exactly the stored items on close, which drops the spell-check entries
            // added in hCtxMenuOpened so they do not pile up across openings.
            menu.Closed += (o, e) => { menu.Items.Clear(); menu.Items.AddRange(all.ToArray()); };

            tetb.ContextMenuStrip = menu;
        }

        private void hCtxMenuClosed(object sender, EventArgs e)
        {
            if (!(sender is ContextMenuStrip mnu))
                return;

            mnu.Items.Clear();
        }

        private void hCtxMenuOpened(object sender, EventArgs e)
        {
            if (!(sender is ContextMenuStrip mnu))
                return;

            // Localization looks up texts by the menu name, which is translationMenu for every
            // menu built here.
            LanguageTexts.DefaultTexts.LocalizeToolstrip(mnu, mnu.Name);

            // Spell-check entries are added only to the target's menu, and only when a spell
            // checker is set. Source menus are only localized.
            if (mnu != TETBTgt.ContextMenuStrip || TETBTgt.SpellCheck is null)
                return;

            // A return of -1 means no entries are inserted. Otherwise it is the insert index: with
            // 3, the separator goes to 3, Ignore to 4, Add to 5 and the closing separator to 6.
            int tablength = TETBTgt.AddSpellCheckEntries(mnu, out string word);
            if (tablength != -1)
            {
                mnu.Items.Insert(tablength++, new ToolStripSeparator());

                ToolStripMenuItem item = new ToolStripMenuItem(ExLngTxts.ExlngDefTxt("translationMenu.IgnoreSpellCheckEntry"));
                // Both actions run CheckSpelling again so the marks refresh. Each handler captures
                // the word found when this menu opened.
                item.Click += (s, ea) => {
                    TETBTgt.SpellCheck.Ignore(word);
                    TETBTgt.CheckSpelling();
                };
                mnu.Items.Insert(tablength++, item);

                item = new ToolStripMenuItem(ExLngTxts.ExlngDefTxt("translationMenu.AddSpellCheckEntry"));
                item.Click += (s, ea) => {
                    TETBTgt.SpellCheck.Add(word);
                    TETBTgt.CheckSpelling();
                };
                mnu.Items.Insert(tablength++, item);

                mnu.Items.Insert(tablength, new ToolStripSeparator());
            }
        }

        protected virtual void OnTargetValidated(EventArgs e)
        {
            TargetValidated?.Invoke(this, e);
        }

        public event MappedTextBoxValidated TBSrcValidated;

        /// <summary>
        /// The target's Validated raises TargetValidated only while the target is editable.
        /// </summary>
        private void hTETBTgtValidated(object sender, EventArgs e)
        {
            if (!TETBTgt.ReadOnly) this.OnTargetValidated(e);
        }

        /// <summary>
        /// Finds the sender's key by reference, then the first settings entry with that TETBName,
        /// and raises one event for it. Read-only sources and boxes not in the dictionary raise
        /// nothing.
        /// </summary>
        private void hTETBSrcValidated(object sender, EventArgs e)
        {
            if (sender is TETextBox tb && !(tb.ReadOnly))
                foreach (string name in TETBSrcs.Keys)
                    if (TETBSrcs[name] == sender)
                        foreach (ExpCellColSettings scol in Srcs)
                            if (scol.TETBName == name)
                            {
                                this.OnSourceValidated(scol);
                                return;
                            }
        }

        /// <summary>
        /// Passes the box and the column Name as the mapping. The dictionary indexer throws
        /// KeyNotFoundException if no box has that TETBName.
        /// </summary>
        protected virtual void OnSourceValidated(ExpCellColSettings c)
        {
            TBSrcValidated?.Invoke(TETBSrcs[c.TETBName], c.Name);
        }

        public event EventHandler NextRecordWanted;

        protected virtual void OnNextRecordWanted(EventArgs e)
        {
            NextRecordWanted?.Invoke(this, e);
        }

        public event EventHandler PrevRecordWanted;

        protected virtual void onnPrevRecordWanted(EventArgs e)
        {
            PrevRecordWanted?.Invoke(this, e);
        }

        public delegate void ExpandedTextBoxFocused(TETextBox sender, string mapping);
        public delegate void MappedTextBoxValidated(TETextBox sender, string mapping);

        /// <summary>
        /// A key action bound to the text boxes that moves to the next record when Next is true and
        /// to the previous one otherwise.
        /// </summary>
        private class RecordChange : IKeyAction
        {
            public RecordChange(ExpandedCell cell, bool wantnext)
            {
                this.cell = cell;
                this.Next = wantnext;
            }

            public bool Next { get; }

            private ExpandedCell cell { get; }

            public Keys[] Keys { get; set; }

            /// <summary>
            /// Raises TargetValidated directly, which skips the ReadOnly check in
            /// hTETBTgtValidated, and only then asks for the other record. It returns true in every
            /// case.
            /// </summary>
            public bool Run(TETextBox textbox)
            {
                cell.OnTargetValidated(EventArgs.Empty);
                if (Next) cell.OnNextRecordWanted(EventArgs.Empty);
                else cell.onnPrevRecordWanted(EventArgs.Empty);
                return true;
            }
        }

        /// <summary>
        /// For the target, the mapping is TargetNameCol. For a source box, it is its settings Name,
        /// or an empty string if no settings entry matches. A box that is in neither raises
        /// nothing.
        /// </summary>
        private void hTBEnter(object sender, EventArgs e)
        {
            if (!(sender is TETextBox tb))
                return;

            if (tb == TETBTgt)
            {
                RaiseTextBoxFocused(tb, this.TargetNameCol);
                return;
            }

            string tab = null;
            foreach (KeyValuePair<string, TETextBox> kvp in TETBSrcs)
            {
                if (kvp.Value == tb)
                {
                    tab = kvp.Key;
                    break;
                }
            }

            if (tab == null)
                return;

            foreach (ExpCellColSettings sett in Srcs)
                if (sett.TETBName == tab)
                {
                    RaiseTextBoxFocused(tb, sett.Name);
                    return;
                }

            RaiseTextBoxFocused(tb, "");
        }

        public event ExpandedTextBoxFocused TBFocused;

        private void RaiseTextBoxFocused(TETextBox sender, string mapping)
        {
            TBFocused?.Invoke(sender, mapping);
        }

        public override void UpdateCell(DataGridViewCell cell)
        {
            // A null cell empties every source box and the target, and leaves ReadOnly,
            // ContentType, the comments and LengthInfo as they were.
            if (cell == null)
            {
                // Clear everything:
                foreach (ExpCellColSettings sett in Srcs)
                    SetSourceContent(sett.TETBName, null);
                TETBTgt.Parse(null);
                return;
            }

            DataGridViewRow row = cell.OwningRow;
            // ReadOnly follows the target cell only when that cell is a TETextBoxCell. Otherwise
            // the previous state stays.
            if (row.Cells[TargetNameCol] is TETextBoxCell textCell)
                this.ReadOnly = textCell.IsReadOnly;

            TETextBoxColumn lenCol = row.Cells[TargetNameCol].OwningColumn as TETextBoxColumn;
            // The content type comes from the row only when the target column is a
            // TETextBoxColumn. Otherwise it falls back to 0.
            ContentType = lenCol != null ? row.getCT() : 0;

            string commentEN = "";
            string commentDE = "";

            // LengthInfo is replaced only when the column checks length, has a LengthInfo map and
            // holds the row's reference. Otherwise the target keeps the previous row's value. Each
            // positive limit adds one line in both languages: MaxChars 40 with the other limits at
            // 0 gives one line showing 40.
            if (lenCol != null && lenCol.LengthCheck)
                if (lenCol.LengthInfo != null)
                    if (lenCol.LengthInfo.ContainsKey(row.getLenRef()))
                    {
                        TETBTgt.LengthInfo = lenCol.LengthInfo[row.getLenRef()];
                        if (TETBTgt.LengthInfo.MaxWidth > 0)
                        {
                            commentDE += string.Format(ExLngTxts.ExlngDefTxtDE("ExpandedCell.MaxWidth"), TETBTgt.LengthInfo.MaxWidth) + S.ENL;
                            commentEN += string.Format(ExLngTxts.ExlngDefTxtEN("ExpandedCell.MaxWidth"), TETBTgt.LengthInfo.MaxWidth) + S.ENL;
                        }

                        if (TETBTgt.LengthInfo.MaxChars > 0)
                        {
                            commentDE += string.Format(ExLngTxts.ExlngDefTxtDE("ExpandedCell.MaxChars"), TETBTgt.LengthInfo.MaxChars) + S.ENL;
                            commentEN += string.Format(ExLngTxts.ExlngDefTxtEN("ExpandedCell.MaxChars"), TETBTgt.LengthInfo.MaxChars) + S.ENL;
                        }

                        if (TETBTgt.LengthInfo.MaxLines > 0)
                        {
                            commentDE += string.Format(ExLngTxts.ExlngDefTxtDE("ExpandedCell.MaxLines"), TETBTgt.LengthInfo.MaxLines) + S.ENL;
                            commentEN += string.Format(ExLngTxts.ExlngDefTxtEN("ExpandedCell.MaxLines"), TETBTgt.LengthInfo.MaxLines) + S.ENL;
                        }
                    }
            // The comment panel is shown if either column exists. Its text is the limit lines,
            // then a line break, then the row's comment, which adds nothing when the value is
            // null.
            if (cell.DataGridView.Columns.Contains("CommentEN"))
            {
                dictTxtComment["CommentEN"].Text = commentEN + S.ENL + row.Cells["CommentEN"].Value?.ToString();
                splitMain.Panel1Collapsed = false;
            }
            
            if (cell.DataGridView.Columns.Contains("CommentDE"))
            {
                dictTxtComment["CommentDE"].Text = commentDE + S.ENL + row.Cells["CommentDE"].Value?.ToString();
                splitMain.Panel1Collapsed = false;
            }

            if (!cell.DataGridView.Columns.Contains("CommentDE") && !cell.DataGridView.Columns.Contains("CommentEN"))
                splitMain.Panel1Collapsed = true;



            // Each source box is filled from the FormattedValue of its ColName column, and the
            // target is parsed last.
            foreach (ExpCellColSettings sett in Srcs)
            {
                SetSourceContent(sett.TETBName, row.Cells[sett.ColName].FormattedValue.ToString());
            }

            TETBTgt.Parse(row.Cells[TargetNameCol].FormattedValue.ToString());
        }

        /// <summary>
        /// Raises the target event and one event per source, whatever their ReadOnly state, so the
        /// host can collect every value.
        /// </summary>
        public override void ValidateInput()
        {
            this.OnTargetValidated(EventArgs.Empty);
            foreach (ExpCellColSettings sett in Srcs) OnSourceValidated(sett);
        }

        /// <summary>
        /// The order matters. setTabSrc must run before SetSourceFonts, because SetSourceFonts
        /// looks up the new boxes by name and sets their parsers' fonts. The target's old menu is
        /// disposed before a new one is built.
        /// </summary>
        public void CreateFromLayout(ExpCellSettings lo)
        {
            if (lo == null) throw new ArgumentNullException("layout");

            setTabSrc(lo, !lo.SourceTabsReadOnly);
            this.SetSourceFonts(lo);
            this.SetTarget(lo);

            this.TETBTgt.ContextMenuStrip?.Dispose();
            CreateContextMenu(this.TETBTgt);
        }

        private void setTabSrc(ExpCellSettings la, bool canwrite)
        {
            // Detaches the handlers and disposes the old menus and pages, so boxes that have been
            // removed no longer raise focus or validation events.
            foreach (TETextBox old in this.TETBSrcs.Values)
            {
                old.Enter -= hTBEnter;
                old.Validated -= hTETBSrcValidated;
                old.ContextMenuStrip?.Dispose();
            }
            foreach (TabPage oldPage in this.tabSource.TabPages.Cast<TabPage>().ToList())
                oldPage.Dispose();
            this.tabSource.TabPages.Clear();
            this.TETBSrcs.Clear();
            this.tabSource.TabPages.Clear();

            // This is set before the boxes are created because their initial ReadOnly and
            // background depend on it.
            canWriteSrc = canwrite;

            foreach (ExpCellColSettings sett in la.Srcs)
            {
                TabPage p = new TabPage(sett.Name)
                {
                    Text = sett.Title
                };

                TETextBox tb = new TETextBox
                {
                    SessionDocFormats = _sessionDocumentFormat,
                    Dock = DockStyle.Fill,
                    ReadOnly = !canWriteSrc,
                    SelectionBackgroundColor = new SolidBrush(la.SelBG)
                };

                tb.Enter += hTBEnter;
                tb.Validated += hTETBSrcValidated;
                tb.SetKeyAction(Keys.LButton | Keys.Control | Keys.Space, prevrecord);
                tb.SetKeyAction(Keys.RButton | Keys.Control | Keys.Space, nextrecord);

                if (!canWriteSrc) tb.BackColor = SystemColors.Control;

                if (sett.RTL) tb.RightToLeft = RightToLeft.Yes;

                tb.Parser = Telvinia.Data.RalroRix.ExTEContentType.GetParser(ct_);

                CreateContextMenu(tb);

                // If two settings share a TETBName, the later box replaces the earlier one in the
                // dictionary, but both tab pages remain.
                TETBSrcs[sett.TETBName] = tb;
                p.Controls.Add(tb);
                this.tabSource.TabPages.Add(p);
            }

            // Srcs is assigned only after every box exists, so the handlers always find a
            // dictionary entry for each name.
            Srcs = la.Srcs;
        }

        /// <summary>
        /// The dictionary indexer throws KeyNotFoundException for a name that CreateFromLayout did
        /// not build.
        /// </summary>
        public void SetSourceContent(string tetb, string value)
        {
            this.TETBSrcs[tetb].Parse(value);
        }

        public object GetSourceContent(string tab)
        {
            return TETBSrcs[tab].GetData();
        }

        /// <summary>
        /// Sets the font on each box and as its parser's default. Every name in lo.Srcs must
        /// already have a box.
        /// </summary>
        public void SetSourceFonts(ExpCellSettings lo)
        {
            foreach (ExpCellColSettings sett in lo.Srcs)
                TETBSrcs[sett.TETBName].Font =
                    TETBSrcs[sett.TETBName].Parser.DefaultFont = sett.TargetFont;
        }

        /// <summary>
        /// A false RTL flag sets Inherit rather than No, so the target then follows its parent's
        /// direction.
        /// </summary>
        public void SetTarget(ExpCellSettings lo)
        {
            TargetTitle = lo.Tgt.Title;
            TargetNameCol = lo.Tgt.ColName;
            TETBTgt.Font = TETBTgt.Parser.DefaultFont = lo.Tgt.TargetFont;
            TETBTgt.RightToLeft = lo.Tgt.RTL ? RightToLeft.Yes : RightToLeft.Inherit;
            TETBTgt.SpellCheck = lo.TargetSpellCheck;
            TETBTgt.SelectionBackgroundColor = new SolidBrush(lo.SelBG);
        }
    }

    /// <summary>
    /// ColName and TETBName both return Name, so one string identifies the grid column, the
    /// dictionary key and the mapping passed with focus and validation events. Title becomes the
    /// tab caption.
    /// </summary>
    public class ExpCellColSettings
    {
        public ExpCellColSettings(string tgtTitle, string tgtName, bool rtl, Font f)
        {
            Name = tgtName;
            Title = tgtTitle;
            RTL = rtl;
            TargetFont = f;
        }

        public string ColName => Name;
        public string TETBName => Name;

        public string Title { get; }

        public string Name { get; }

        public bool RTL { get; }

        public Font TargetFont { get; }
    }


    /// <summary>
    /// Copies srcs into a new list. Source tabs stay read-only unless SourceTabsReadOnly is cleared
    /// before CreateFromLayout. SelBG, black by default, becomes the selection brush of every box.
    /// </summary>
    public class ExpCellSettings
    {
        public ExpCellSettings(SpellCheckIF tgtspll, Color selBG, ExpCellColSettings tgt, IEnumerable<ExpCellColSettings> srcs)
        {
            TargetSpellCheck = tgtspll;
            SelBG = selBG;
            Srcs = new List<ExpCellColSettings>(srcs);
            Tgt = tgt;
        }

        public List<ExpCellColSettings> Srcs { get; }

        public ExpCellColSettings Tgt { get; }

        public SpellCheckIF TargetSpellCheck;
        public bool SourceTabsReadOnly = true;
        public Color SelBG = Color.Black;
    }


}
