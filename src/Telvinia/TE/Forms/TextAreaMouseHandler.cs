/*
 * Turns a text area's mouse, drag-and-drop, focus, key and context-menu events into caret moves,
 * selections, drags and image tooltips. Mouse down records the button and position, and whether
 * the press landed inside the current selection. Mouse move then either extends the selection, or,
 * once the pointer has moved far enough, starts a drag. The drag carries the selection in the
 * editor's own format plus Unicode and ANSI text. On the target side, a drop adjusts the drop
 * position for a move's removed selection and then pastes. On the source side, query-continue-drag
 * restores the caret. The boolean flags are shared by all handlers, and ResetStates clears them
 * together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telvinia.Data.Base;
using System.Text;
using Telvinia.Drawing.Text;
using Telvinia.Data.RalroRix.Properties;
using Telvinia.Data.RalroRix;

namespace Telvinia.TE.Forms
{
	/// <summary>
	/// Summary description for TextAreaMouseHandler.
	/// </summary>
	internal class TextAreaMouseHandler
	{
		/// <summary>
		/// Set once in the constructor; every handler reads or changes this area's caret, selection
		/// and document.
		/// </summary>
		private TextArea area_ { get; }
		/// <summary>
		/// True while a shift-click or left-button drag is extending the selection; hMouseClick
		/// then leaves the caret where the drag put it.
		/// </summary>
		private Boolean doingselection = false;
		/// <summary>
		/// True when a press landed on content inside the current selection; moving past the drag
		/// threshold then starts a drag instead of a new selection.
		/// </summary>
		private Boolean clickselection = false;
        /// <summary>
        /// Passed by reference to GetPositionFromPoint on press and caret moves.
        /// </summary>
        private CaretImagePos imagepos = CaretImagePos.None;
        private MouseButtons lastBtn = MouseButtons.None;
        /// <summary>
        /// Set when a drag starts. The next mouse move clears it and is otherwise ignored; clicks
        /// are ignored while it is set.
        /// </summary>
        private Boolean doingDragDrop = false;
        /// <summary>
        /// Marks a drag that started in this area, so a drop back onto it is treated as moving the
        /// selection.
        /// </summary>
        private Boolean initiateddnd = false;

        /// <summary>
        /// The tooltip now shown and the image it describes; a new one opens only when none is open
        /// and the hovered image differs.
        /// </summary>
        private ToolTipWindow popup;
        private Point lastmousepos = Point.Empty;
        private FieldImageIF curimage;

        /// <summary>
        /// True from DragEnter until DragLeave or the end of the drag; hQueryContinueDrag uses it
        /// to tell whether the drop is over this area.
        /// </summary>
        private Boolean dragover;
        /// <summary>
        /// Document position under the pointer during a drag, and the paste target on drop.
        /// </summary>
        public DocPosAbs DropPosition { get; private set; } = DocPosFac.Create(0, 0);
        /// <summary>
        /// True while the context menu is open, so a click then does not move the caret or reset
        /// the selection.
        /// </summary>
        private Boolean contextmenu = false;
        /// <summary>
        /// Set after a double click so the next move is skipped and does not turn the new word
        /// selection into a drag selection.
        /// </summary>
        protected bool eatSingleMouseMove;

		public TextAreaMouseHandler(TextArea area)
		{
			this.area_ = area;
			this.area_.MouseDown += new System.Windows.Forms.MouseEventHandler(this.hMouseDown);
			this.area_.MouseMove += new System.Windows.Forms.MouseEventHandler(this.hMouseMove);
            this.area_.MouseLeave += new EventHandler(this.hMouseLeave);
			this.area_.MouseUp += new System.Windows.Forms.MouseEventHandler(this.hMouseUp);
            this.area_.MouseClick += new System.Windows.Forms.MouseEventHandler(this.hMouseClick);
			this.area_.DragEnter += new System.Windows.Forms.DragEventHandler(this.hDragEnter);
			this.area_.DragOver += new System.Windows.Forms.DragEventHandler(this.hDragOver);
			this.area_.DragDrop += new System.Windows.Forms.DragEventHandler(this.hDragDrop);
            this.area_.DragLeave += new EventHandler(this.hDragLeave);
            this.area_.QueryContinueDrag +=new QueryContinueDragEventHandler(this.hQueryContinueDrag);
			this.area_.Leave += new EventHandler(this.hLeave);
			this.area_.KeyDown += new System.Windows.Forms.KeyEventHandler(this.hKeyDown);
            // Watching ContextMenuStripChanged lets the menu handlers attach whenever a strip is
            // assigned later.
            this.area_.ContextMenuStripChanged += new EventHandler(this.hContextMenuChanged);
 		}

        #region Properties
        public bool DoingDragDrop
        {
            get
            {
                return this.doingDragDrop;
            }
        }
        public bool DragOver
        {
            get
            {
                return this.dragover;
            }
        }
        #endregion

        #region Methodes
        public void RemovePopup()
        {
            if (this.popup != null)
            {
                if (Type.GetType("Mono.Runtime") != null) // Mono's Close selects the active form's active control (the dock window), taking the focus from the text
                    this.popup.Dispose();
                else
                    this.popup.Close();
                this.popup = null;
            }
            // Invalidates the area even when no popup was open.
            this.area_.Invalidate();
        }
        /// <summary>
        /// Clears every interaction flag, sets DropPosition to EmptyPosition and closes any popup.
        /// </summary>
        internal void ResetStates()
        {
            this.clickselection = false;
            this.doingselection = false;
            this.dragover = false;
            this.DropPosition = EmptyPosition.Instance;
            this.doingDragDrop = false;
            this.initiateddnd = false;
            this.lastBtn = MouseButtons.None;
            this.lastmousepos = Point.Empty;
            this.RemovePopup();
        }
        #endregion


        #region EventHandlers
        private void hMouseDown(object sender, MouseEventArgs e)
        {
            // The caret position before the click, which a shift-click extends the selection from.
            DocPosAbs oldcaretpos = DocPosFac.Create(area_.Caret.Line, area_.Caret.Column);
            Point caretpoint = new Point(e.X, e.Y);
            lastBtn = e.Button;
            this.RemovePopup();

            // get clicked position
            DocPosAbs pos = this.area_.GetPositionFromPoint(caretpoint, ref imagepos);
            // A point that maps to no document position falls back to (0, 0).
            if (pos.Equals(EmptyPosition.Instance))
            {
                pos = DocPosFac.Create(0, 0);
            }

            // if content is at position and HasSelected looking on clicked pos
            if (area_.HasContentAtPoint(caretpoint) == true && area_.Doc.HasSelected == true)
            {
                DocPosAbs selstart = area_.Doc.SelectionStart;
                DocPosAbs selend = area_.Doc.SelectionEnd;
                clickselection = ((DocPosAbsRO)selstart <= (DocPosAbsRO)pos && (DocPosAbsRO)selend >= (DocPosAbsRO)pos);
            }

            // The second press of a double click selects a word and returns before lastmousepos is
            // updated. hDoubleClick therefore uses the position recorded by the previous press or
            // move.
            if (e.Clicks == 2)
            {
                this.hDoubleClick();
                this.eatSingleMouseMove = true;
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    this._SetCaretToNewPosition(caretpoint);
                    DocPosAbs newpos = DocPosFac.Create(area_.Caret.Line, area_.Caret.Column);
                    area_.ExtendSelection(oldcaretpos, newpos);
                    doingselection = true;
                }
                else if (!clickselection)
                {
                    area_.Caret.Position = new Point(pos.Column, pos.Line);
                    area_._TmpCaretPosition = area_.Caret.ScreenPosition;

                    area_.ResetSelection();
                }
            }

            // Any button, not only the left one, gives the area focus.
            if (!area_.Focused)
            {
                area_.Focus();
            }

            lastmousepos.X = caretpoint.X;
            lastmousepos.Y = caretpoint.Y;
        }

        private void hMouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button ends both the selection drag and the press-inside-selection
            // state.
            doingselection = false;
            clickselection = false;
        }

        private void hMouseMove(object sender, MouseEventArgs e)
        {
            if (this.eatSingleMouseMove == true)
            {
                this.eatSingleMouseMove = false;
                return;
            }

            if (this.doingDragDrop == true)
            {
                this.doingDragDrop = false;
                return;
            }

            Point pos = new Point(e.X, e.Y);

            // set mouse cursor
            if (area_.HitTest(area_.PointToScreen(e.Location)) == NCHit.Client)
            {
                area_.Cursor = Cursors.IBeam;
            } else
            {
                area_.Cursor = Cursors.Arrow;
            }

            // check for doing selection
            if (e.Button == MouseButtons.Left && lastBtn == MouseButtons.Left && clickselection == false)
            {
                DocPosAbs oldcaretpos = DocPosFac.Create(area_.Caret.Line, area_.Caret.Column);

                this._SetCaretToNewPosition(pos);

                area_.ExtendSelection(oldcaretpos, DocPosFac.Create(area_.Caret.Line, area_.Caret.Column));
                doingselection = true;

            }
            else if (clickselection == true)
            {
                // Drag threshold: with a DragSize of 4x4, movement under 2 pixels on both axes is
                // ignored. These early returns skip the lastmousepos update, so distance is
                // measured from the last accepted position.
                System.Int32 diffX = Math.Abs(e.X - lastmousepos.X);
                System.Int32 diffY = Math.Abs(e.Y - lastmousepos.Y);

                if (diffX < SystemInformation.DragSize.Width / 2)
                {
                    if (diffY < SystemInformation.DragSize.Height / 2)
                    {
                        return;
                    }
                }

                DocPosAbs selstart = area_.Doc.SelectionStart;
                DocPosAbs selend = area_.Doc.SelectionEnd;
                // Without a selection document no drag is started.
                DocumentIF selDoc = area_.Doc.GetSelection(selstart, selend);

                if (selDoc != null)
                {
                    DataFormats.Format dataFormat = DataFormats.GetFormat(Data.RalroRix.Properties.Resources.DATAFORMAT);
                    String text = area_.Doc.GetText(selstart, selend);
                    // The ANSI copy is the text converted to the system default code page.
                    Byte[] data = Encoding.Convert(Encoding.Unicode, Encoding.Default, Encoding.Unicode.GetBytes(text));

                    DataObject dataObj = new DataObject();
                    // autoConvert false offers the document object only under the editor's own
                    // format name.
                    dataObj.SetData(dataFormat.Name, false, selDoc);
                    dataObj.SetData(DataFormats.UnicodeText, text);
                    dataObj.SetData(DataFormats.Text, data);

                    // The flags are set before DoDragDrop, which blocks until the drag ends, while
                    // this object's drop and query handlers run.
                    this.doingDragDrop = true;
                    clickselection = false;
                    initiateddnd = true;

                    // The caret stays hidden during the drag; the drop, query-continue and click
                    // handlers show it again.
                    area_.Caret.Visible = false;
                    area_.DoDragDrop(dataObj, DragDropEffects.Copy | DragDropEffects.Move);
                }
            }
            else if (area_.Focused == true)
            {
                FieldImageIF img = area_.GetImageAt(pos);

                // Leaving an image closes its popup and forgets it, so hovering the same image
                // again reopens the tooltip.
                if (img == null)
                {
                    this.RemovePopup();
                    this.curimage = null;
                } else if (this.popup == null && img != this.curimage)
                {
                    this.displayImagePopup(img, pos);
                }
            }
            // Records the pointer for the next drag-threshold test and for click and double-click
            // handling.
            lastmousepos = pos;
        }

        private void hMouseClick(Object sender, MouseEventArgs e)
        {
            // The click that ends a drag does nothing, and does not clear the flags here.
            if (this.doingDragDrop == true)
            {
                return;
            }
            if (this.doingselection == false && this.contextmenu == false)
            {
                // Uses the last recorded pointer position, mapped to (0, 0) when it hits no text.
                DocPosAbs oldpos = this.area_.GetPositionFromPoint(this.lastmousepos);
                if (oldpos.Equals(EmptyPosition.Instance))
                {
                    oldpos = DocPosFac.Create(0, 0);
                }
                // A right click inside the selection keeps it; every other click collapses it at
                // the pointer.
                if ((clickselection == false || e.Button != MouseButtons.Right))
                {
                    this.area_.ResetSelection();
                    this.area_.Caret.Position = new Point(oldpos.Column, oldpos.Line);
                }
            }
            this.doingselection = false;
            this.clickselection = false;
            this.area_.Caret.Visible = true;
        }
        

        private void hMouseLeave(object sender, EventArgs e)
        {
            this.RemovePopup();
        }
       

        /// <summary>
        /// KeyState bit 8 is the Ctrl key. In a read-only document the result is None. When both
        /// effects are allowed, Ctrl chooses Copy and otherwise Move; when only one is allowed, it
        /// is used.
        /// </summary>
        private DragDropEffects getDragDropEffect(DragEventArgs e)
        {
            if (this.area_.Doc.ReadOnly == true)
            {
                return DragDropEffects.None;
            } else if ((e.AllowedEffect & DragDropEffects.Move) > 0 && (e.AllowedEffect & DragDropEffects.Copy) > 0)
            {
                if ((e.KeyState & 8) > 0)
                {
                    return DragDropEffects.Copy;
                } else
                {
                    return DragDropEffects.Move;
                }
            } else if ((e.AllowedEffect & DragDropEffects.Move) > 0)
            {
                return DragDropEffects.Move;
            } else if ((e.AllowedEffect & DragDropEffects.Copy) > 0)
            {
                return DragDropEffects.Copy;
            }
            return DragDropEffects.None;
        }

        private void hDragEnter(object sender, DragEventArgs e)
        {
            // The effect is set only for the two text formats or the editor's format, but dragover
            // becomes true for any data.
            if (e.Data.GetDataPresent(DataFormats.UnicodeText) ||
                e.Data.GetDataPresent(DataFormats.Text) ||
                e.Data.GetDataPresent(DataFormats.GetFormat(Data.RalroRix.Properties.Resources.DATAFORMAT).Name))
            {
                e.Effect = this.getDragDropEffect(e);
            }
            this.dragover = true;
        }

        private void hDragOver(object sender, DragEventArgs e)
        {
            if (this.area_.Doc.ReadOnly == true || (e.Data.GetDataPresent(DataFormats.UnicodeText) == false && e.Data.GetDataPresent(DataFormats.Text) == false))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            // Copy needs Ctrl held and Copy allowed; every other accepted case is Move.
            e.Effect = (((e.KeyState & 8) == 8) && ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy) ? DragDropEffects.Copy : DragDropEffects.Move);

            // e.X and e.Y are screen coordinates, so they are converted to client coordinates
            // first. A miss maps to (0, 0), and the area is invalidated to repaint for the new
            // DropPosition.
            this.DropPosition = this.area_.GetPositionFromPoint(this.area_.PointToClient(new Point(e.X, e.Y)));
            if (this.DropPosition.Equals(EmptyPosition.Instance))
            {
                this.DropPosition = DocPosFac.Create(0, 0);
            }
            this.area_.Invalidate();
        }

        private void hDragDrop(object sender, DragEventArgs e)
        {
            DocPosAbs selstart = this.area_.Doc.SelectionStart;
            DocPosAbs selend = this.area_.Doc.SelectionEnd;
            Boolean queued = false;

            // Dropping exactly at the selection start is not caught here and goes on to a normal
            // paste.
            if (selstart < DropPosition && selend >= DropPosition && this.initiateddnd == true)   // no drag with move but to the same place
            {
                this.area_.Caret.Position = new Point(selend.Column, selend.Line);
                this.area_.Caret.Visible = true;
                return;
            }

            // For a move from this area, DropPosition is shifted before the selection is removed.
            // Selection (2,3)-(2,8) with drop (2,12) gives (2,7). Selection (1,4)-(3,2) with drop
            // (5,6) gives (3,6).
            if ((this.getDragDropEffect(e) & DragDropEffects.Move) == DragDropEffects.Move && this.initiateddnd == true)
            {
                if (selend < DropPosition)
                {
                    if (selend.Line == DropPosition.Line)
                    {
                        DropPosition.Column -= (selend.Column - selstart.Column);
                    }
                    DropPosition.Line -= (selend.Line - selstart.Line);
                }
                this.initiateddnd = false;
                // queued records that the selection was removed and is passed on to Merge.
                this.area_.RemoveSelection(true);
                queued = true;
            }
            this.doingDragDrop = false;

            this.pasteData(this.DropPosition, e, queued);

            this.area_.Caret.Visible = true;
        }

        /// <summary>
        /// Pastes the editor's format if present and otherwise plain text, checking MaximumLength
        /// first. hDragDrop does not catch the exception thrown when the limit is exceeded.
        /// </summary>
        private void pasteData(DocPosAbs pos, DragEventArgs e, Boolean queued)
        {
            // A copy of the start, because pos is advanced to the end of the inserted content
            // below.
            DocPosAbs oldpos = DocPosFac.Create(pos.Line, pos.Column);

            DataFormats.Format format = DataFormats.GetFormat(Data.RalroRix.Properties.Resources.DATAFORMAT);

            if (e.Data.GetDataPresent(format.Name) == true)
            {
                DocumentIF doc = (DocumentIF)e.Data.GetData(format.Name);

                if (doc != null)
                {
                    if (doc.Size + this.area_.Doc.Size > this.area_.MaximumLength)
                    {
                        throw new ArgumentOutOfRangeException("Document", "Document size exceeds allowed size");
                    }
                    this.area_.Doc.Merge(doc, pos, queued);

                    // Finds the end of the merged content. Inserting 3 lines at (2,5) whose last
                    // line is 4 long ends at (4,4); one line of length 6 ends at (2,11). The range
                    // is then selected with the caret at its end.
                    if (doc.LineCount > 1)
                    {
                        pos.Line += doc.LineCount - 1;
                        pos.Column = ExDocumentIFLine.GetLineLength(doc, doc.LineCount - 1);
                    }
                    else
                    {
                        pos.Column += ExDocumentIFLine.GetLineLength(doc, 0);
                    }

                    this.area_.Caret.Position = new Point(pos.Column, pos.Line);
                    this.area_.Select(oldpos, pos);
                    this.area_._TmpCaretPosition = this.area_.Caret.ScreenPosition;
                }

            }
            else
            {
                // Falls back through Unicode text, string format, then ANSI text. Plain text is
                // inserted without moving the caret or selecting it, and its limit check uses the
                // string length.
                String tmpstr = null;
                if (e.Data.GetDataPresent(DataFormats.UnicodeText) == true)
                {
                    tmpstr = (String)e.Data.GetData(DataFormats.UnicodeText);
                }
                else if (e.Data.GetDataPresent(DataFormats.StringFormat) == true)
                {
                    tmpstr = (String)e.Data.GetData(DataFormats.StringFormat);
                }
                else if (e.Data.GetDataPresent(DataFormats.Text) == true)
                {
                    tmpstr = (String)e.Data.GetData(DataFormats.Text);
                }
                if (tmpstr != null)
                {
                    if (tmpstr.Length + this.area_.Doc.Size > this.area_.MaximumLength)
                    {
                        throw new ArgumentOutOfRangeException("Document", "Document size exceeds allowed size");
                    }
                    ExDocumentIFTxt.Insert(this.area_.Doc, pos, tmpstr);
                }
            }
        }

        private void hDragLeave(object sender, EventArgs e)
        {
            this.dragover = false;
            this.area_.Invalidate();
        }

        private void hQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            // Runs on the drag source; only a finished drag (cancel or drop) needs handling.
            if (e.Action != DragAction.Cancel && e.Action != DragAction.Drop)
            {
                return;
            }
            DocPosAbs selend = this.area_.Doc.SelectionEnd;

            // A drop that ended outside this area, on a drag begun here, removes the selection
            // when KeyState bit 4 (Shift) is set.
            if (e.Action == DragAction.Drop && this.initiateddnd == true && this.DragOver == false)
            {
                if ((e.KeyState & 4) == 4)
                {
                    this.area_.RemoveSelection(false);
                }
            }

            this.doingDragDrop = false;
            this.dragover = false;
            // The caret goes to the selection end as read before any removal.
            this.area_.Caret.Position = new Point(selend.Column, selend.Line);
            this.area_.Caret.Visible = true;
            this.area_.Invalidate();
            // Only a cancel clears initiateddnd here; after a drop it is left as hDragDrop set it.
            if (e.Action == DragAction.Cancel)
            {
                this.initiateddnd = false;
            }
        }

        private void hLeave(object sender, EventArgs e)
        {
            this.RemovePopup();
        }

        private void hKeyDown(object sender, KeyEventArgs e)
        {
            this.RemovePopup();
        }

        #region EventHandlers for ContextMenu
        private void hContextMenuChanged(object sender, EventArgs e)
        {
            // Handlers are attached to whichever strip is assigned at the time of the change.
            if (this.area_.ContextMenuStrip != null)
            {
                this.area_.ContextMenuStrip.Opened += new EventHandler(this.hContextMenuPopup);
                this.area_.ContextMenuStrip.Disposed += new EventHandler(this.hContextMenuDisposed);
                this.area_.ContextMenuStrip.Closed += new ToolStripDropDownClosedEventHandler(this.hContextMenuClosed);
            }
        }
        private void hContextMenuPopup(object sender, EventArgs e)
        {
            this.contextmenu = true;
        }
        private void hContextMenuDisposed(object sender, EventArgs e)
        {
            this.contextmenu = false;
        }
        private void hContextMenuClosed(object sender, ToolStripDropDownClosedEventArgs e)
        {
            this.contextmenu = false;
        }
        #endregion
        #endregion

        #region ImagePopup
        /// <summary>
        /// Uses the image's own tooltip control if it supplies one, otherwise a label with its
        /// text. The window is fixed to the content size and shown 3 pixels right of and below the
        /// pointer, in screen coordinates.
        /// </summary>
        private void displayImagePopup(FieldImageIF image, Point pos)
        {
            // The ToolTip does not work if the owner is for example a textbox
            // so here I create my own ToolTip

            ToolTipWindow tooltip = new ToolTipWindow();

            Control ctrl = ExFieldImageIF.getToolTip(image);
            if (ctrl == null)
            {
                String text = ExFieldImageIF.getText(image);

                Label label = new Label();
                label.AutoSize = true;
                label.Text = text;
                label.Location = new Point(0, 0);

                tooltip.Controls.Add(label);
                tooltip.MaximumSize = new Size(label.Width, label.Height);
                tooltip.MinimumSize = new Size(label.Width, label.Height);
            } else
            {
                tooltip.Controls.Add(ctrl);
                tooltip.MaximumSize = new Size(ctrl.Width, ctrl.Height);
                tooltip.MinimumSize = new Size(ctrl.Width, ctrl.Height);
            }
            


            tooltip.Display(this.area_.PointToScreen(new Point(pos.X + 3, pos.Y + 3)));

            // Remembering the popup and image keeps hMouseMove from reopening a tooltip for the
            // same image.
            this.popup = tooltip;
            this.curimage = image;
        }
        #endregion

        #region private methodes
        /// <summary>
        /// Clamps y just inside the client rectangle so dragging above or below still maps to a
        /// text row. With Top 0 and Bottom 200, y -15 becomes 1 and y 230 becomes 199. A point that
        /// maps to nothing leaves the caret unchanged.
        /// </summary>
        private void _SetCaretToNewPosition(Point p)
        {
            if (p.Y < this.area_.ClientRectangle.Top)
            {
                p.Y = this.area_.ClientRectangle.Top + 1;
            }
            else if (p.Y > this.area_.ClientRectangle.Bottom)
            {
                p.Y = this.area_.ClientRectangle.Bottom - 1;
            }
            DocPosAbs caretpos = area_.GetPositionFromPoint(p, ref imagepos);
            if (caretpos.Equals(EmptyPosition.Instance) == false)
            {
                area_.Caret.Position = new Point(caretpos.Column, caretpos.Line);
                area_._TmpCaretPosition = area_.Caret.ScreenPosition;
            }
        }

        /// <summary>
        /// Selects the word at the last recorded pointer position, treating an image as a single
        /// column. An empty line selects nothing. An image at or just before the pointer is
        /// selected alone. A break lookup result of -1 falls back to the line start or end.
        /// </summary>
        private void hDoubleClick()
        {
            if (this.doingDragDrop == true)
            {
                return;
            }
            this.clickselection = false;
            DocPosAbs pos = this.area_.GetPositionFromPoint(this.lastmousepos);

            if (pos.Equals(EmptyPosition.Instance))
            {
                return;
            }
            DocPosAbs posEnd;

            Int32 lineLength = ExDocumentIFLine.GetLineLength(this.area_.Doc, pos.Line);
            if (lineLength == 0 && pos.Column == 0)
            {
                return;
            }
            else if (ExDocumentIFImg.HasImageAt(this.area_.Doc, pos, 1) == true)
            {
                this.area_.Select(pos, DocPosFac.Create(pos.Line, pos.Column + 1));
                this.area_.SelectionOffset = this.area_.Doc.SelectionStart;
                return;
            }
            else if (ExDocumentIFImg.HasImageAt(this.area_.Doc, pos.Line, pos.Column-1, 1) == true)
            {
                this.area_.Select(pos, DocPosFac.Create(pos.Line, pos.Column -1));
                this.area_.SelectionOffset = this.area_.Doc.SelectionStart;
                return;
            }
            else if (pos.Column == lineLength)
            {
                // At line end, the word before the end is selected. One column is subtracted per
                // image left of the end before the break lookup, then added back to both ends.
                List<DocPosAbs> imgpos = ExDocumentIFImg.GetImagePositions(this.area_.Doc, pos.Line);
                Int32 correction = 0;
                posEnd = pos;
                pos = DocPosFac.Create(posEnd.Line, 0);

                foreach (DocPosAbs imgp in imgpos)
                {
                    if (imgp.Column < posEnd.Column)
                    {
                        posEnd.Column -= 1;
                        correction++;
                    }
                }
                pos.Column = this.area_.LineCache[posEnd.Line].UniscribeGetPrevBreak(posEnd.Column - 1);
                if (pos.Column == -1)
                {
                    pos.Column = 0;
                }

                pos.Column += correction;
                posEnd.Column += correction;
            }
            else if (pos.Column == 0)
            {
                posEnd = DocPosFac.Create(pos.Line, 0);
                posEnd.Column = this.area_.LineCache[pos.Line].UniscribeGetNextBreak(0);
                if (posEnd.Column == -1)
                {
                    posEnd.Column = lineLength;
                }
            }
            else
            {
                // Image columns left of the pointer are removed before the line cache is asked for
                // breaks, and added back afterwards. With images at columns 1 and 4 and a click at
                // column 6, the lookup uses column 4; a next break of 7 becomes 9.
                Int32 start = 0;
                List<DocPosAbs> imgpos = ExDocumentIFImg.GetImagePositions(this.area_.Doc, pos.Line);

                foreach (DocPosAbs imgp in imgpos)
                {
                    if (imgp.Column < pos.Column)
                    {
                        pos.Column -= 1;
                        start++;
                    }

                }
                posEnd = DocPosFac.Create(pos.Line, 0);
                posEnd.Column = this.area_.LineCache[pos.Line].UniscribeGetNextBreak(pos.Column);
                if (posEnd.Column == -1)
                {
                    posEnd.Column = lineLength;
                }

                foreach (DocPosAbs imgp in imgpos)
                {
                    if (imgp.Column < posEnd.Column)
                    {
                        posEnd.Column += 1;
                    }
                }

                pos.Column = this.area_.LineCache[pos.Line].UniscribeGetPrevBreak(pos.Column);
                if (pos.Column == -1)
                {
                    pos.Column = 0;
                }

                foreach (DocPosAbs imgp in imgpos)
                {
                    if (imgp.Column < pos.Column)
                    {
                        pos.Column += 1;
                    }
                }
            }
            this.area_.Select(pos, posEnd);

            // If a selection resulted, its start becomes SelectionOffset and the caret moves to
            // its end.
            if (this.area_.Doc.HasSelected == true)
            {
                this.area_.SelectionOffset = this.area_.Doc.SelectionStart;

                posEnd = this.area_.Doc.SelectionEnd;
                this.area_.Caret.Position = new Point(posEnd.Column, posEnd.Line);
            }
        }
        #endregion
    }

    #region Extended ITextControl class
    /// <summary>
    /// Abstract Control base whose subclasses supply the mapping from document line and column to
    /// client pixels and line size.
    /// </summary>
    public abstract class ITextControl : System.Windows.Forms.Control
    {
        #region Extended methods

        /// <summary>
        /// returns the ClientPoint relativ to the Control
        /// </summary>
        /// <param name="line">line number starting with 0</param>
        /// <param name="column">column number starting with 0</param>
        public abstract Point GetPointFromLineColumn(Int32 line, Int32 column);

        /// <summary>
        /// returns the absolut size of the content in pixel
        /// </summary>
        /// <param name="line">line number starting with 0</param>
        public abstract Size GetLineSize(Int32 line);
        #endregion
    }
    #endregion
}
