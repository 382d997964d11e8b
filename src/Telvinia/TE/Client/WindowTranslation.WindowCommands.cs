/*
 * Implements the translation window's clipboard, delete, undo/redo, filter, print and
 * expanded-cell commands on the grid dgv_. The clipboard and delete commands follow a similar
 * order. With no data source they do nothing. If the grid lacks focus, the control focused in the
 * main form handles the command, and if the current cell is being edited, its editing control
 * does. Only otherwise is the cell value changed directly, with rich cells parsed through their
 * row's content-type parser. Undo, redo, filter and remove-filter map stable row IDs to indices in
 * the filtered cache ChcTrn_, then restore the current cell and notify the app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Data.RalroRix;
using Telvinia.Data.Base;
using System.Data;
using System.Windows.Forms;
using Telvinia.Component;
using System.Drawing;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;
using Telvinia.TE.Components;
using Telvinia.TE.Forms;
using System.Diagnostics.CodeAnalysis;
using Telvinia.TE.ApplicationSettings;
using Telvinia.TE.DataSource;


namespace Telvinia.TE.Client
{
  // ----------------------------------------------------------------------------
  public partial class WindowTranslation : WinTrnTMBase, IDocumentCallbacks, IBulkDelegateCallbackSource
  {
    #region IEdit Members

    /// <summary>
    /// Cut
    /// </summary>
    public override void Cut()
    {
      if (!hasDS)
      {
        return;
      }

      if (dgv_.CurrentCell == null)
      {
        return;
      }
      if (!dgv_.Focused)
      {
        // Cursor ist nicht im Grid nur in einem eincheckbaren Fenster
        TEHelpers.CutFromControl(TEHelpers.GetActiveControl(TEHelpers.GetMainForm(this)));
        return;
      }
      else
      {
        if (dgv_.CurrentCell.IsInEditMode)
        {
          //Cursor im Grid, aber die Zelle ist noch im "Edit"-Mode. -> trotzdem ein Editierfeld?
          // Sicherstellen, dass der Cursor nicht direkt im Grid arbeitet
          TEHelpers.CutFromControl(TEHelpers.GetActiveControl(this));
          return;
        }
      }

      // hier ist Cursor im Grid, nicht im Edit-Mode da geht Grid ueber sein Clipboard
      string oldText = "";
      // Rich cells store a raw serialized document, so the visible text is taken from the parsed
      // document. The cleared document is then written back through DocToRaw so the column keeps
      // its raw format instead of holding plain text.
      TETextBoxCell tetbc = dgv_.CurrentCell as TETextBoxCell;
      if (tetbc != null)
      {
        if (!tetbc.IsReadOnly)
        {
          TextParserIF   tp = Telvinia.Data.RalroRix.ExTEContentType.GetParser(Telvinia.Data.Base.ExTEContentType.toContentType(dgv_["contenttype", dgv_.CurrentCell.RowIndex].Value));
          // The parser is chosen per row from that row's "contenttype" column, so two rows in the
          // same column may be parsed differently.
          DocumentIF     adoc = tp.RawToDoc(dgv_.CurrentCell.FormattedValue.ToString());

          oldText = adoc.GetText();

          adoc.ClearText();
          dgv_.CurrentCell.Value = tp.DocToRaw(adoc);
        }
        // else -> nichts machen
      }
      else
      {
        // Plain cells are emptied directly, and read-only plain cells keep their value.
        if (false == dgv_.CurrentCell.ReadOnly)
        {
          oldText = dgv_.CurrentCell.FormattedValue.ToString();
          dgv_.CurrentCell.Value = "";
        }
      }
      

      // An empty or read-only cell leaves oldText empty, so the clipboard is not overwritten with
      // nothing.
      if (!string.IsNullOrEmpty(oldText))
      {
        Clipboard.SetText(oldText);
      }
    }

    /// <summary>
    /// Copy
    /// </summary>
    public override void Copy()
    {
      if (!hasDS)
      {
        return;
      }

      if (!dgv_.Focused)
      {
        // Cursor ist im z.B. Regexp -> Regexp hat das KeyboardFocus
        TEHelpers.CopyFromControl(
          TEHelpers.GetActiveControl(TEHelpers.GetMainForm(this)));
        return;
      }
      else
      {
        // A selection of two or more cells goes to the clipboard as one data object built from the
        // whole grid selection. This check comes before the CurrentCell null check, so a
        // multi-cell copy still works when there is no current cell.
        if (1 < dgv_.SelectedCells.Count)
        {
          // kopieren geht auch -ueber das Clipboard-
          Clipboard.SetDataObject(ExDataObject.exCreateDO(dgv_));
          return;
        }
        if (dgv_.CurrentCell == null)
        {
          return;
        }
        else
        {
          if (dgv_.CurrentCell.IsInEditMode)
          {
            // Cursor ist im Edit-Feld -> Kopieren aus dem Edit-Feld
            TEHelpers.CopyFromControl(
              TEHelpers.GetActiveControl(this));
            return;
          }
        }
      }

      // hier ist Cursor im Grid, nicht im Edit-Mode da geht Grid ueber sein Clipboard 
      if (dgv_.CurrentCell is TETextBoxCell)
      {
        TextParserIF tp = Telvinia.Data.RalroRix.ExTEContentType.GetParser(Telvinia.Data.Base.ExTEContentType.toContentType(dgv_["contenttype", dgv_.CurrentCell.RowIndex].Value));
        DocumentIF adoc = tp.RawToDoc(dgv_.CurrentCell.FormattedValue.ToString());
        string atxt = adoc.GetText();
        DataObject adob = new DataObject();
        // The document is offered in three formats: the application's own format, which keeps the
        // full document for Paste, plus UnicodeText and Text for other programs. Passing false to
        // SetData prevents conversion of the custom format.
        DataFormats.Format aFormat = DataFormats.GetFormat(Telvinia.Data.RalroRix.Properties.Resources.DATAFORMAT);

        adob.SetData(aFormat.Name, false, adoc);
        adob.SetData(DataFormats.UnicodeText, atxt);
        adob.SetData(DataFormats.Text, atxt);
        try
        {
          // Passing true keeps the data on the clipboard after the application exits. Failures,
          // such as the clipboard being held by another process, are only logged, so Copy never
          // throws here.
          Clipboard.SetDataObject(adob, true);
        }
        catch (Exception aEx)
        {
          ErrorManager.Write(aEx);
        }
      }
      else
      {
        // Plain cells put Value.ToString() on the clipboard, and an empty string leaves the
        // clipboard unchanged.
        string atxt = dgv_.CurrentCell.Value.ToString();
        if (!string.IsNullOrEmpty(atxt))
        {
          Clipboard.SetText(atxt);
        }
      }
    }

    /// <summary>
    /// Paste
    /// </summary>
    public override void Paste()
    {
      // Read-only is checked first and in two ways, through the grid's ReadOnly flag and through
      // TETextBoxCell.IsReadOnly. A read-only current cell blocks even pasting into a control
      // outside the grid.
      if (dgv_.CurrentCell != null && (dgv_.CurrentCell.ReadOnly || (dgv_.CurrentCell as TETextBoxCell)?.IsReadOnly == true))
      {
        // -> TETextBoxCell
        return;
      }
      if (!hasDS)
      {
        return;
      }

      if (!dgv_.Focused)
      {
        // Cursor ist im z.B. Regexp -> Regexp hat das KeyboardFocus
        TEHelpers.PasteToControl(
          TEHelpers.GetActiveControl(TEHelpers.GetMainForm(this)));
        return;
      }
      else
      {
        if (dgv_.CurrentCell == null)
        {
          return;
        }
        else
        {
          if (dgv_.CurrentCell.IsInEditMode)
          {
            // Cursor ist im Edit-Feld -> Eingeben ins Edit-Feld
            TEHelpers.PasteToControl(
              TEHelpers.GetActiveControl(this));
            return;
          }
        }
      }

      // hier ist Cursor im Grid, nicht im Edit-Mode da geht Grid ueber sein Clipboard
      DataFormats.Format aFormat = DataFormats.GetFormat(Telvinia.Data.RalroRix.Properties.Resources.DATAFORMAT);
      // Liefert: <undefined> oder 0:doc
      IDataObject iData = Clipboard.GetDataObject();
      DocumentIF adoc = null;
      // The application's document format is preferred over plain text. When present, it replaces
      // the cell's whole content in both branches below.
      if (iData.GetDataPresent(aFormat.Name))
      {
        adoc = (DocumentIF)iData.GetData(aFormat.Name);

        // kritzel den Text ab wo Bilder waren
        if (null != adoc && adoc.ImgColl.hasImgs)
        {
          adoc = DocumentFactory.Create(adoc);
          // Each image position is removed as a range one column wide, (Line, Column) to (Line,
          // Column + 1), which removes only text, not images, from the pasted document.
          foreach (DocPosAbs aImgPos in adoc.GetImagePositions())
          {
            adoc.Remove(aImgPos, DocPosFac.Create(aImgPos.Line, aImgPos.Column + 1));
          }
        }
      }

      // 0:txt
      string txt = iData.exGetText();

      // For rich cells, the existing cell document is parsed, its text cleared, and the pasted
      // document merged at (0, 0) or the plain text inserted there. The result is written back as
      // raw.
      if (dgv_.CurrentCell is TETextBoxCell)
      {
        TextParserIF t = Telvinia.Data.RalroRix.ExTEContentType.GetParser(Telvinia.Data.Base.ExTEContentType.toContentType(dgv_["contenttype", dgv_.CurrentCell.RowIndex].Value));
        DocumentIF doc = t.RawToDoc(dgv_.CurrentCell.FormattedValue.ToString());

        if (null != adoc)
        {
          doc.ClearText();
          doc.Merge(adoc, DocPosFac.Create(0, 0), false);
          dgv_.CurrentCell.Value = t.DocToRaw(doc);
        }
        else if (null != txt)
        {
          doc.ClearText();
          doc.Insert(0, 0, txt);
          dgv_.CurrentCell.Value = t.DocToRaw(doc);
        }
      }
      else //dgv_.CurrentCell is DataGridViewTextBoxCell or (readonly) anything else.
      {
        // Plain cells take only the text. A pasted document is reduced with GetText, and with
        // neither a document nor text the value is left as it was.
        if (null != adoc)
        {
          txt = adoc.GetText ();
        }
        if (null != txt)
        {
          dgv_.CurrentCell.Value = txt;
        }
      }

      // Invalidation forces a repaint because the value was set programmatically while the cell
      // was not being edited.
      dgv_.InvalidateCell(dgv_.CurrentCell);
    }

    /// <summary>
    /// Delete
    /// </summary>
    public override void Delete()
    {
      if (!hasDS)
      {
        return;
      }

      if (dgv_.CurrentCell == null)
      {
        return;
      }
      if (!dgv_.Focused)
      {
        // Cursor ist nicht im Grid
        TEHelpers.ClearControl(
            TEHelpers.GetActiveControl(TEHelpers.GetMainForm(this)));
        return;
      }
      else
      {
        if (dgv_.CurrentCell.IsInEditMode)
        {
          //Cursor im Grid, aber die Zelle ist noch im "Edit"-Mode. -> trotzdem ein Editierfeld?
          TEHelpers.ClearControl(
              TEHelpers.GetActiveControl(this));
          return;
        }
      }

      // hier ist Cursor im Grid, nicht im Edit-Mode da geht Grid ueber sein Clipboard 
      if (dgv_.CurrentCell.Value is string)
      {
        // Die Zelle darf nicht ReadOnly sein
        if (dgv_.BeginEdit(true))
        {
          dgv_.CurrentCell.InitializeEditingControl(dgv_.CurrentCell.RowIndex, "", dgv_.CurrentCell.Style);
        }
      }
    }
    #endregion

    #region IUndoRedo Members

    /// <summary>
    /// Undo
    /// </summary>
    public override void Undo()
    {
      if (History.CanUndo)
      {
        // The next entry is peeked before undoing so that the row can be checked first. An index
        // of -1 means the row is hidden by a filter or no longer exists.
        var nxt=History.PeekUndo ();
        var rnum = ChcTrn_.GetRowIndexFlt (nxt.Row);
        if (rnum == -1)
        {
          // A filtered-out row can be reached only by clearing every filter, which needs the
          // user's consent. Without filters, the row is gone and the undo is dropped.
          if (ChcTrn_.HasFilters)
          {
            // undoing after filtered.
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.Filter", "info.AskFilteredOperation"))
            {
              return;
            }
            ChcTrn_.ClearFilters ();
          }
          else
          {
            // cannot undo backwards because the data has gone
            return;
          }
        }

        // The current cell is cleared before History.Undo, and the row index is looked up again
        // afterwards because clearing filters or undoing may have moved it.
        dgv_.CurrentCell = null;
        nxt = History.Undo ();

        rnum = ChcTrn_.GetRowIndexFlt (nxt.Row);

        // The row is rechecked in the grid wrapper and repainted before the cursor is put on the
        // undone column.
        dgvS_.RecheckRow (rnum);
        dgv_.InvalidateRow (rnum);

        dgv_.CurrentCell = dgv_[nxt.Column,(rnum)];

        Notify(WindowInfo.FilterIndicatorClear, ChcTrn_.HasFilters);
        Notify(WindowInfo.CurrRecordChanged, null, null);
      }
    }

    /// <summary>
    /// Redo
    /// </summary>
    public override void Redo()
    {
      if (History.CanRedo)
      {
        // Mirrors Undo. The row of the next redo entry must be visible before History.Redo runs.
        var nxt=History.PeekRedo ();
        var rnum = ChcTrn_.GetRowIndexFlt (nxt.Row);
        if (rnum == -1)
        {
          if (ChcTrn_.HasFilters)
          {
            // redoing after filtered.
            if (!ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("info.Filter", "info.AskFilteredOperation"))
            {
              return;
            }
            ChcTrn_.ClearFilters ();
          }
          else
          {
            // cannot redo because the data has gone
            return;
          }
        }

        // Unlike Undo, the history step runs before the current cell is cleared.
        nxt = History.Redo ();
        dgv_.CurrentCell = null;

        rnum = ChcTrn_.GetRowIndexFlt (nxt.Row);

        dgvS_.RecheckRow (rnum);
        dgv_.InvalidateRow (rnum);

        dgv_.CurrentCell = dgv_[nxt.Column, rnum];
        
        Notify(WindowInfo.FilterIndicatorClear, ChcTrn_.HasFilters);
        Notify(WindowInfo.CurrRecordChanged, null, null);
      }
    }
    #endregion

    public override void setSearchGrid (frmSearch Form)
    {
      Form.Grid = dgv_;
    }

    /// <summary>
    /// Returns whether the current cell lies in one of the valid columns. If it does, the column
    /// comes from the current selection. If not, the last column used in the filter dialog is used,
    /// or else the target column.
    /// </summary>
    private (bool,DataGridViewColumn) getLastTextSearchCol (IEnumerable<DataGridViewColumn> validCols)
    {
      if (null != dgv_.CurrentCell && validCols.Contains (dgv_.CurrentCell.OwningColumn))
        return (true , getSelectionFirstColumn ());
      else
        return (false, _lastTextSearchColumn ?? colTgt);
    }

    public FilterAbs<DataRow> getFilterTrn (frmFilter f, bool hasCT, Cul cul)
    {
      // Chooses the filter by the dialog's column name. The edit-state and flags columns match
      // either the culture's column name or a German or English header text, "compressed" is
      // matched by name or header, and any other column gets a text filter.
      switch (f.FilterColumnName)
      {
      case var es when es == cul.ColNameES:
      case "Übersetzungsstatus":
      case "Translation status":
        return new FilterEditState (f.EditStates, cul);

      case "compressed":
      case "Komprimierung":
      case "compression":
        return new FilterCompressState (f.ComprState);

      case var fl when fl == cul.ColNameFlags:
      case "Farbmarkierungen":
      case "Colour flags":
        return new FilterFlags (f.ActiveMask, f.InvertMask, cul);

      default:
        // hasCT is passed through to the text filter. Filter sets it when the chosen column is a
        // TETextBoxColumn.
        return new FilterTextTrn (new FilterTextData (f.FilterColumnName
            , f.FilterText, f.Matchtype, f.Negate, f.Case), hasCT);
      }
    }

    /// <summary>
    /// Returns false only when the user cancels. Yes clears the existing filters. No keeps them, so
    /// the next filter is added on top.
    /// </summary>
    private bool tryClrFilters ()
    {
      if (ChcTrn_.HasFilters)
      {
        var r = ExTEMessageBoxIF.ShowRemoveFilter (ExTEMessageBoxIF.ActiveUIFB);
        if (DiaRes.Cancel == r) return false;

        if (DiaRes.Yes==r)
          ChcTrn_.ClearFilters ();
      }
      return true;
    }

    public override void Filter()
    {
      // The dialog's column list covers visible string columns with a header, plus the edit-state,
      // compression and flags columns, which are included even when hidden or not of string type.
      var allSourceEffCols = dgv_.Columns.Cast<DataGridViewColumn> ().Where (c =>
          (
            (c.Visible && (c.ValueType == typeof(string)) && c.HeaderText.exIsNotNullOrEmpty()) ||
            c.Name == TgtCul.ColNameES ||
            c.Name == "compressed" ||
            c.Name == TgtCul.ColNameFlags
          )
      ).ToList();

      (var lastSrch, var col) = getLastTextSearchCol(allSourceEffCols);

      FilterText<DataRow> ft = null;
      if (null != col)
      {
        ft = Session_.CacheTrn.GetColumnFilter (col.Name);
      }

      // With no current cell in a valid column, the cursor falls back to column 0, and
      // int.MinValue marks that there is no row ID to return to.
      var curs = lastSrch ? dgv_.CurrentCellAddress
                          : new Point (0,0);
      int crow = lastSrch ? CurrentID
                          : int.MinValue;


      // The dialog is pre-filled from the current cell. This can be the editor's selected text,
      // the formatted text of a rich cell, or a plain cell's value. If none gives text, the text
      // of the existing filter on that column is used.
      string selectedText = null;
      if (lastSrch)
      {
        if (dgv_.CurrentCell.IsInEditMode)
        {
          selectedText = ((TETextBox)(dgv_.EditingControl as TETextBoxEditingControl))?.Selection?.GetText();
        }
        else if (dgv_.CurrentCell.OwningColumn is TETextBoxColumn)
        {
          selectedText = dgv_.CurrentCell.getTxtTTFmt();
        }
        else if (dgv_.CurrentCell.OwningColumn is DataGridViewTextBoxColumn)
        {
          selectedText = dgv_.CurrentCell.Value as string;
        }
      }

      if (selectedText.exIsNullOrEmpty())
        selectedText = ft?.Text;

      // The edit is cancelled and the current cell cleared before the dialog opens, so no
      // half-finished edit is committed while rows are filtered away.
      dgv_.CancelEdit();
      dgv_.CurrentCell = null;


      frmFilter f = new frmFilter(dgv_.Columns,
                                  col, selectedText, Session_, Name);

      f.Init();
      var r = f.ShowDialog();
      // The chosen column is remembered even when the dialog is cancelled, and it seeds the next
      // dialog through getLastTextSearchCol.
      _lastTextSearchColumn = dgv_.Columns[f.FilterColumnName];
      if (DialogResult.OK != r || !tryClrFilters ())
      {
        f.Dispose();
        return;
      }


      this.TopLevelControl.Cursor = Cursors.WaitCursor;

      var newFilter = getFilterTrn (f, col is TETextBoxColumn, TgtCul);
      f.Dispose();

      dgv_.SuspendLayout();
      // The filter runs in a background worker behind a progress dialog. DoWorkerAndWait(true)
      // blocks until the work is done, so hTrnCacheChg sees the filtered cache.
      new PGWDialogwKey (new BWEventHandlerDel (wa =>
      {
        ChcTrn_.AddFilter (newFilter, wa.ps);
      }, null, null, null), "progress.Filter").DoWorkerAndWait (true);
      hTrnCacheChg ();

      dgv_.ResumeLayout();

      // The cursor returns to the same row ID if it survived the filter, and otherwise to the
      // first row. Example: if row ID 42 was current and is filtered out, GetRowIndex returns -1
      // and row 0 is selected. The column is kept only when that cell is visible.
      if (0 < ChcTrn_.RowCntFiltered)
      {
        int rni = -1;
        if (0 <= crow)
        {
          rni = ChcTrn_.GetRowIndex (crow);
        }
        if (-1 == rni)
        {
          rni = 0;
        }

        // try to maintain cursor column (it may or may not be part of the ct filter).
        if (dgv_[curs.X, rni].Visible)
        {
          dgv_.CurrentCell = dgv_[Math.Max (curs.X, 0), rni];
        }
      }
      else
      {
        // emptyset selected -> indicate this to app.
        HandleGridTranslationsCurrentCellChanged (null, EventArgs.Empty);
      }

      Notify(WindowInfo.FilterIndicatorClear, ChcTrn_.HasFilters);

      this.TopLevelControl.Cursor = Cursors.Default;
    }

    public override void RemoveFilter()
    {
      this.TopLevelControl.Cursor = Cursors.WaitCursor;
      if (null == dgv_.CurrentCell)
      {
        // remove the filter and done.
        ChcTrn_.ClearFilters ();
      }
      else
      {
        // The current position and row ID are saved before the selection is cleared, because
        // ClearFilters changes the row indices.
        Point cpos = dgv_.CurrentCellAddress;
        int crow = CurrentID;

        // Remove the selection.
        dgv_.CurrentCell = null;

        // Change the filter.
        ChcTrn_.ClearFilters ();


        if (int.MinValue < crow) //remember the original current row (if there was one), then reset it.
        { 
          // The row index is found again by ID in the unfiltered cache. If the row has vanished,
          // -1 falls back to row 0.
          cpos.Y = ChcTrn_.GetRowIndex (crow);
        }

        if (-1 == cpos.Y)
        {
          cpos.Y = 0; //reselect first row again instead, or select row/column zero if there are filtered out results.
        }

        dgv_.CurrentCell = dgv_[Math.Max (cpos.X, 0), cpos.Y];
      }

      Notify(WindowInfo.FilterIndicatorClear, ChcTrn_.HasFilters);
      this.TopLevelControl.Cursor = Cursors.Default;
    }

    public bool RequiredQAFiltersExecuted()
    {
      // This is a numeric comparison, not a bit test, so any flag value of 31 or more passes. For
      // example, a lone higher bit of value 32 also passes.
      return (int)FiltersRun >= 31;
    }

    #region Printing

    public override void Print()
    {
      try
      {
        DGViewPrinterIF printer = new DGViewPrinter3(DS_.Filename, dgv_);
        if (DialogResult.OK == printer.ShowPrintDialog())
        {
          printer.Print();
        }
      }
      catch (Exception aEx)
      {
        // The inner exception is shown when there is one, because that usually carries the real
        // cause of a print failure.
        ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError",
            String.Format("An error occured on printing:\n{0}",
                aEx.InnerException ?? aEx));
      }
     
    }
    public override void PrintPreview()
    {
      try
      {
        // The preview dialog matches the parent form's size and position. The wait cursor is reset
        // before the modal dialog opens so it does not stay up during the preview.
        this.TopLevelControl.Cursor = Cursors.WaitCursor;
        DGViewPrinterIF printer = new DGViewPrinter3(DS_.Filename, dgv_);
        PrintPreviewDialog aPPD = new PrintPreviewDialog();
        aPPD.Size = this.ParentForm.Size;
        aPPD.StartPosition = FormStartPosition.Manual;
        aPPD.Location = this.ParentForm.Location;
        aPPD.Document = printer.Document;
        this.TopLevelControl.Cursor = Cursors.Default;
        aPPD.ShowDialog();
        aPPD.Dispose();
        printer.Document.Dispose();
      }
      catch (Exception aEx)
      {
        ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError",
            String.Format("An error occured on printing:\n{0}", aEx));
        this.TopLevelControl.Cursor = Cursors.Default;
        return;
      }
    }
    #endregion

    /// <summary>
    /// Maps each source text column name to its effective culture, starting with the main source
    /// and adding each additional source culture. A column name that occurs twice makes
    /// Dictionary.Add throw.
    /// </summary>
    public Dictionary<string, Cul> colNameToEffCul
    {
      get
      {
        Dictionary<string, Cul>  ret = new Dictionary<string, Cul> { {SrcCul.ColNameText, SrcCul } };

        foreach (CultureEntry ce in DS_.CulCol.AdditionalSourceCultures)
        {
          ret.Add(ce.Eff.ColNameText, ce.Eff);
        }

        return ret;
      }
    }

    /// <summary>
    /// Right-to-left input is enabled only when the culture uses an RTL script and the user setting
    /// allows it. The font is taken from the column's own default style if it has one, otherwise
    /// from the inherited style.
    /// </summary>
    private ExpCellColSettings getExpCellData(DataGridViewColumn col, Cul cul)
          => new ExpCellColSettings(col.HeaderText, col.Name, cul.UsesRTLScript && UserSet.EnableRTLInput
                                  , (col.HasDefaultCellStyle ? col.DefaultCellStyle.Font : col.InheritedStyle.Font));


    private List<ExpCellColSettings> expCellDataSrcs
    {
      get
      {
        var sourcecultures = colNameToEffCul;
        // Keeps only source columns that have an entry in the culture map, in colSrcs order.
        return colSrcs.Where(p => sourcecultures.ContainsKey(p.Name)).Select(p => getExpCellData (p, sourcecultures[p.Name])).ToList();
      }
    }
    
    private ExpCellColSettings expCellDataTgt
    {
      get
      {
        return getExpCellData(colTgt, TgtCul);
      }
    }

    private ExpCellSettings expCllLayout
    {
      get
      {
        return new ExpCellSettings(     SpellCheck?.SpellCheck
                                  , dgv_.DefaultCellStyle.SelectionBackColor
                                  , expCellDataTgt
                                  , expCellDataSrcs);
      }
    }

    /// <summary>
    /// Returns null when there is no data source or no right to read translations. Otherwise the
    /// expanded cell is created once, cached in the cell field and reused, so its event handlers
    /// are attached only once.
    /// </summary>
    public override ExpandControl GetExpandControl()
    {
      if (!hasDS || !Rights.CanReadTranslation)
      {
        return null;
      }
      else
      {
        var ret = cell;

        if (null == ret)
        {
          ret = new ExpandedCell (this, expCllLayout)
                          {
                            Dock = DockStyle.Fill
                          };
          cell = ret;
          ret.NextRecordWanted  += this.HandleExpandedCellNextRecordWanted;
          ret.PrevRecordWanted  += this.HandleExpandedCellPrevRecordWanted;
          ret.TargetValidated   += this.HandleExpandedCellTargetValidated;
          ret.TETBTgt.Enter     += this.HandleExpandedTextBoxEnter;
          ret.TETBTgt.Leave     += this.HandleExpandedTextBoxLeave;
          if (Type.GetType("Mono.Runtime") != null) // Mono's grid ends its edit on Leave, which comes only from a control of its own window: the editor's text area taking the focus ends it
            ret.TETBTgt.TextArea.GotFocus += (s, e) => dgv_.EndEdit(DataGridViewDataErrorContexts.LeaveControl);
        }

        return ret;
      }
    }
  }
}
