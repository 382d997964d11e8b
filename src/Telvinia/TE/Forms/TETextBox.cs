/*
 * Presents a TextArea, hosted in an AreaControl that fills the control, as a text box. Nearly
 * every property and command (document, multiline, read-only, clipboard, undo and redo, key
 * actions, spell check, painting) passes straight through to the TextArea or its document. Parse
 * and GetData turn raw strings into documents and back through the current parser. Caret moves
 * reported by the TextArea's caret are re-raised as CaretChanged, while SelectionChanged is raised
 * by whoever calls OnSelectionChanged. Cut, copy, paste and clear window messages are routed to
 * the TextArea before normal message handling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Telvinia.Data.RalroRix;
using Telvinia.Data.SpellCheck;
using System.Linq;

namespace Telvinia.TE.Forms
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(TETextBox), "xmltextbox.bmp")]
    public class TETextBox : UserControl
    {
#region Members

        /// <summary>
        /// Created once in the constructor and docked to fill the control; it owns the TextArea
        /// that every pass-through member reaches.
        /// </summary>
        internal AreaControl areacontrol;

        private bool noscrolling;
        /// <summary>
        /// Starts as the simple-text parser; Parse and GetData use whichever parser is set.
        /// </summary>
        private TextParserIF parser = Data.RalroRix.ExTEContentType.GetParser(Data.Base.TEContentType.Text);

        #endregion



        #region Constructor

        public TETextBox()
            : base ()
        {
            this.SetStyle(ControlStyles.ContainerControl, true);
            this.SetStyle(ControlStyles.Selectable, true);
            // ResizeRedraw repaints the whole control on every resize.
            this.SetStyle(ControlStyles.ResizeRedraw, true);


            this.areacontrol = new AreaControl(this)
            {
                Dock = DockStyle.Fill
            };
            Controls.Add(areacontrol);
            // Caret moves are forwarded so that CaretChanged fires; this needs the TextArea, which
            // exists once the AreaControl is built.
            TextArea.Caret.PositionChanged += _CaretPositionChanged;
        }

        public TETextBox(DocumentIF doc, Data.RalroRix.IDocumentCallbacks con)
            : this()
        {
            // Document must be set first because the SessionDocFormats setter writes into it.
            Document = doc;
            SessionDocFormats = con;
        }

        #endregion

        #region Events

        public event EventHandler CaretChanged;
        public event EventHandler SelectionChanged;
#endregion

#region Properties

        protected Data.RalroRix.IDocumentCallbacks _sessionDocFormats;

        public virtual Data.RalroRix.IDocumentCallbacks SessionDocFormats {
            get {
                return _sessionDocFormats;
            }
            set {
                // The callbacks are stored here and copied into the current document. A document
                // assigned later through Document does not get them, while Parse copies them into
                // the new one.
                Document.SessionDocumentFormat = _sessionDocFormats = value;
            }
        }

        public Data.Base.TEContentType ContentType { get; set; }

        public Data.Base.LengthInfo LengthInfo { get; set; }

        public override ContextMenuStrip ContextMenuStrip
        {
            get
            {
                // The menu lives on the inner TextArea that fills the control, not on this
                // control.
                return this.TextArea.ContextMenuStrip;
            }
            set
            {
                this.TextArea.ContextMenuStrip = value;
            }
        }

        /// <summary>
        /// DefaultValue only informs the designer and property grid; the real starting value is
        /// whatever the TextArea holds.
        /// </summary>
        [DefaultValue(100000)]
        [Description("Gets or sets the maximum input length for the XmlTextBox.")]
        public int MaximumLength
        {
            get
            {
                return TextArea.MaximumLength;
            }
            set
            {
                TextArea.MaximumLength = value;
            }
        }

        [Browsable(false)]
        public DocumentIF Document
        {
            get
            {
                return TextArea.Doc;
            }
            set
            {
                TextArea.Doc = value;
            }
        }

        [Browsable(false)]
        public DocumentIF Selection
        {
            get
            {
                // Returns null when nothing is selected; otherwise it returns the document that
                // GetSelection builds for the selected range.
                if (!Document.HasSelected)
                {
                    return null;
                }
                return Document.GetSelection(Document.SelectionStart, Document.SelectionEnd);
            }
        }

        [Browsable(false)]
        public bool NoScrolling
        {
            get
            {
                return this.noscrolling;
            }
            set
            {
                // EnableScrolling is called only when the value actually changes, and it receives
                // the opposite flag.
                if (value != this.noscrolling)
                {
                    this.areacontrol.EnableScrolling(!value);
                }
                this.noscrolling = value;
            }
        }

        [DefaultValue(true)]
        [Description("Gets or sets the multiline support.")]
        public bool Multiline
        {
            get
            {
                return TextArea.Multiline;
            }
            set
            {
                TextArea.Multiline = value;
            }
        }

        [DefaultValue(false)]
        [Description("Indicates, whether the deletion or addition of images should be prohibited.")]
        public bool KeepImages
        {
            get
            {
                return TextArea.KeepImages;
            }
            set
            {
                TextArea.KeepImages = value;
            }
        }

        [DefaultValue(false)]
        [Description("Gets or sets the ReadOnly flag for the Document.")]
        public bool ReadOnly
        {
            // The flag is kept by the document itself, which is why Parse carries it over to a new
            // document.
            get { return Document.ReadOnly; }
            set { Document.ReadOnly = value; }
        }

        [Browsable(false)]
        public TextParserIF Parser
        {
            get
            {
                return parser;
            }
            set
            {
                this.parser = value;
                // The Font at the time of assignment becomes the parser's default font.
                this.parser.DefaultFont = this.Font;
            }
        }

        [DefaultValue(0)]
        [Description("Gets or sets the spacing to place between the lines of the textbox.")]
        public int LineSpacing
        {
            get
            {
                return this.TextArea.LineSpacing;
            }
            set
            {
                this.TextArea.LineSpacing = value;
            }
        }

        [DefaultValue(2)]
        [Description("Gets or sets the padding between the borders and the content.")]
        public int Padding
        {
            get
            {
                return this.TextArea.Padding;
            }
            set
            {
                this.TextArea.Padding = value;
            }
        }

        [Browsable(false)]
        public Data.Base.DocPosAbs CaretPosition
        {
            get
            {
                return Data.Base.DocPosFac.Create(this.TextArea.Caret.Line, this.TextArea.Caret.Column);
            }
            set
            {
                this.TextArea.Caret.Position = new Point(value.Column, value.Line);
            }
        }

        [Browsable(false)]
        public SpellCheckIF SpellCheck
        {
            get
            {
                return TextArea.SpellCheck;
            }
            set
            {
                TextArea.SpellCheck = value;
            }
        }

        public override bool Focused
        {
            get
            {
                return TextArea.Focused;
            }
        }

        public TextArea TextArea
        {
            get
            {
                return this.areacontrol.TextArea; 
            }
        }

        public System.Drawing.SolidBrush SelectionBackgroundColor
        {
            get;
            set;
        }
#endregion

#region Interna
        public void Parse(string data)
        {
            // A null string gives a DocumentFactory document of UNDEFINED type instead of parsed
            // content.
            DocumentIF doc = (data != null) ? Parser.RawToDoc(data) : DocumentFactory.Create(Data.Base.TEContentType.Unknown);
            // The new document takes the session callbacks plus this control's font and colours as
            // its default format.
            doc.SessionDocumentFormat = SessionDocFormats;
            doc.DefaultFormat.Format.Font = Font;
            doc.DefaultFormat.Format.FgColor = this.ForeColor;
            doc.DefaultFormat.Format.BgColor = BackColor;
            // ReadOnly lives on the document, so it is read from the old one and reapplied; the
            // old document must therefore not be null.
            bool ro = Document.ReadOnly;
            Document = doc;
            Document.ReadOnly = ro;
        }

        public string GetData()
        {
            return Parser.DocToRaw(Document);
        }

        public void Cut()
        {
            TextArea.Cut();
        }

        public void Copy()
        {
            TextArea.Copy();
        }

        public bool Paste(bool queued)
        {
            return TextArea.Paste(queued);
        }

        public Data.Base.DocPosAbs Undo()
        {
            return TextArea.Undo();
        }
        /// <summary>
        /// Redoes the last executed <see cref="AbstractOperation"/> from the <see cref="DocumentMgrClass"/> reverted 
        /// redo history.
        /// </summary>
        /// <returns>The <see cref="DocPosAbs"/>, which was passed to the <see cref="AbstractOperation._OnRedo"/> method. 
        /// If no such operation is available, the method will return <see langword="null"/>.</returns>
        public Data.Base.DocPosAbs Redo()
        {
            return TextArea.Redo();
        }

        /// <summary>
        /// Sets an <see cref="IKeyAction"/> for the associated <see cref="Keys"/>.
        /// </summary>
        /// <param name="keys"></param>
        /// <param name="action"></param>
        public void SetKeyAction(Keys keys, IKeyAction action)
        {
            // The indexer replaces any action already bound to the same keys.
            TextArea.KeyActions[keys] = action;
        }

        /// <summary>
        /// Removes an <see cref="IKeyAction"/> defined for a specific <see cref="Keys"/>.
        /// </summary>
        /// <param name="keys"></param>
        public void RemoveKeyAction(Keys keys)
        {
            if (TextArea.KeyActions.ContainsKey(keys))
            {
                TextArea.KeyActions.Remove(keys);
            }
        }

        /// <summary>
        /// Selects a range of characters in the <see cref="TETextBox"/>.
        /// </summary>
        /// <param name="start">The zero-based index of the first character in the string to select.</param>
        /// <param name="end">The zero-based index of the last character in the string to select.</param>
        public void Select(Data.Base.DocPosAbs start, Data.Base.DocPosAbs end)
        {
            TextArea.Select(start, end);
            // After selecting, the caret moves to the selection end, and its pixel position from
            // GetCaretPos is remembered in _TmpCaretPosition.
            var cp = Document.SelectionEnd; 
            TextArea.Caret.Position = new Point(cp.Column, cp.Line);
            TextArea._TmpCaretPosition = TextArea.Caret.ScreenPosition;
        }

        public void ResetSelection()
        {
            
            Document.ResetSelection();
            CaretPosition = Data.Base.DocPosFac.Create(0, 0); ;
        }

        public void SelectAll()
        {
            int line = 0, point = 0;
            if (TextArea.Multiline)
            {
                line = TextArea.Doc.LineCount - 1;
            }
            point = TextArea.Doc.GetLineLength(line);
            // The caret is placed before Select and its pixel position is read afterwards, as in
            // Select above.
            TextArea.Caret.Position = new Point(point, line);
            TextArea.Select(Data.Base.DocPosFac.Create(0, 0), Data.Base.DocPosFac.Create(line, point));
            TextArea._TmpCaretPosition = TextArea.Caret.ScreenPosition;
        }

        public void Clear()
        {
            // A read-only box is left unchanged.
            if (Document.ReadOnly)
            {
                return;
            }

            Document.Clear();
            // The line cache is emptied and given a single IntPtr.Zero entry, and the remembered
            // caret pixel position goes back to the origin.
            TextArea.LineCache.Clear();
            TextArea.LineCache.Add(IntPtr.Zero);
            TextArea._TmpCaretPosition = new Point(0, 0);
        }

        /// <summary>
        /// <para>Paints the content of the <see cref="TETextBox"/> on the specified <see cref="Graphics"/> object.</para>
        /// 
        /// <para>The content is clipped and translated as specified.</para>
        /// </summary>
        /// <param name="g"></param>
        /// <param name="clip"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void PaintOnGraphics(Graphics g, Rectangle clip, int x, int y)
        {
            TextArea.PaintDocument(g, clip, x, y);
        }

        public Size GetContentSize()
        {
            return TextArea.GetAbsoluteSize();
        }

        /// <summary>
        /// Suggestions come for the word at the selection start, or at the caret when nothing is
        /// selected, and are inserted in order at the top of the menu. The result is the number
        /// inserted: 0 for an empty list and -1 when no list is returned. For example, three
        /// suggestions occupy items 0 to 2 and 3 is returned.
        /// </summary>
        public int AddSpellCheckEntries(ToolStrip menu, out string word)
        {
            List<string> sug = null;
            int pos = -1;
            if (TextArea.Doc.HasSelected)
            {
                sug = TextArea.GetSpellEntriesAt(TextArea.Doc.SelectionStart, out word);
            }
            else
            {
                sug = TextArea.GetSpellEntriesAt(CaretPosition, out word);
            }
            if (sug != null)
            {
                pos = 0;
                foreach (string s in sug)
                {
                    ToolStripMenuItem tsmns = new ToolStripMenuItem(s);
                    // Each item corrects the word at the same place, so the selection or caret
                    // must not move between building the menu and the click.
                    tsmns.Click += _SpellingButtonClick;
                    menu.Items.Insert(pos, tsmns);
                    pos += 1;
                }
            }
            return pos;
        }
#endregion

#region Event Invokers

        protected virtual void OnCaretChanged()
        {
            CaretChanged?.Invoke(this, EventArgs.Empty);
        }

        protected internal virtual void OnSelectionChanged()
        {
            // It is protected internal so that other types in this assembly can raise
            // SelectionChanged.
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
#endregion

#region Event Handlers

        private void _SpellingButtonClick(object sender, System.EventArgs e)
        {
            ToolStripMenuItem tsmns = sender as ToolStripMenuItem;
            if (tsmns == null)
            {
                return;
            }
            // The clicked item's text replaces the word.
            string s = tsmns.Text;
            if (TextArea.Doc.HasSelected)
            {
                TextArea.CorrectWordAt(TextArea.Doc.SelectionStart, s);
            }
            else
            {
                TextArea.CorrectWordAt(CaretPosition, s);
            }
        }

        private void _CaretPositionChanged()
        {
            // Adapts the caret's parameterless event to the EventHandler signature of
            // CaretChanged.
            OnCaretChanged();
        }
        #endregion

        #region Interface First Class / Third Class Citizens


        public void CheckSpelling()
        {
            TextArea.CheckSpelling();
        }

        public override ContextMenu ContextMenu
        {
            get
            {
                return this.TextArea.ContextMenu;
            }
            set
            {
                // The older ContextMenu is forwarded to the TextArea just like ContextMenuStrip.
                this.TextArea.ContextMenu = value;
            }
        }
        #endregion

        protected override Size DefaultSize
        {
            get
            {
                return new Size(100, 96);
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams p = base.CreateParams;
                // Fixed3D adds the client-edge extended style and FixedSingle adds the plain
                // border style; None adds nothing.
                switch (BorderStyle)
                {
                    case BorderStyle.Fixed3D:
                        p.ExStyle |= Component.ExWindowStyles.toInt(Component.WindowStyles.WS_EX_CLIENTEDGE);
                        break;
                    case BorderStyle.FixedSingle:
                        p.Style |= Component.ExWindowStyles.toInt(Component.WindowStyles.WS_BORDER);
                        break;
                }
                return p;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Clipboard messages sent to the control act on the TextArea, and CLEAR removes the
            // selection. base.WndProc still runs for every message, including these four.
            switch (Component.ExWindowsMessages.toWM(m.Msg))
            {
                case Component.WindowsMessages.CUT:
                    TextArea.Cut();
                    break;
                case Component.WindowsMessages.COPY:
                    TextArea.Copy();
                    break;
                case Component.WindowsMessages.PASTE:
                    TextArea.Paste(false);
                    break;
                case Component.WindowsMessages.CLEAR:
                    TextArea.RemoveSelection(false);
                    break;
            }
            base.WndProc(ref m);
        }
    }
}
