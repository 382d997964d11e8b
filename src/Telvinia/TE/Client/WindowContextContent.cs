/*
 * Shows the content items that the translation grid's selected row refers to. A grid lists the
 * items, and the lower pane shows the selected item either as a picture or, for other types, as a
 * button that writes it to a temporary file and opens it. Update takes window notifications: cell
 * selection and focus changes record the current cell and restart the update timer through
 * StartUpdateTimer. The timer manager then calls UpdateSelf, which starts the worker. hWrk fetches
 * the items, hFin binds them to the grid and hErr clears it. Selecting a grid row loads stream_
 * from the bound list, and the button handler later reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Telvinia.TE.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.UIForms;
using Telvinia.UIForms.TE;

namespace Telvinia.TE.Client {
  public class WindowContextContent : Window {
    /// <summary>
    /// Name of the window that last became active; while set, CellSelected and RefreshDataGrids
    /// from any other window are ignored.
    /// </summary>
    private string                                           m_curfocused;
    private Window                                           m_focusedwindow;
    /// <summary>
    /// Grid row of the last handled selection; (-1,-1) means none, so the next selection is always
    /// processed.
    /// </summary>
    private Point                                            m_localcelladdr = new Point(-1, -1);
    /// <summary>
    /// Address passed with the last accepted CellSelected; reset to Point.Empty when focus is not
    /// on a WindowTranslation.
    /// </summary>
    private Point                                            m_curcelladdr;
    /// <summary>
    /// Translation cell whose row's id drives the next fetch; null makes UpdateSelf clear the grid.
    /// </summary>
    private DataGridViewCell                                 m_cell;
    /// <summary>
    /// Stream of the selected content row, kept for the Show Content handler.
    /// </summary>
    private Stream                                           stream_;
    private List<ContentStream>                              streams_;
    private readonly Updater<int, List<ContentStream>>       transworker_;
    private readonly updaterManager<int, List<ContentStream>> timer_;
    private readonly PictureBox                              pbxPicture;
    private readonly SplitContainer                          splitview_;
    private readonly DataGridView                            dgv__;
    private readonly Panel                                   pnlscroll;
    private readonly Button                                  btnShowContent;

    public WindowContextContent(SessionIF session) : base(session, "WindowContextContent") {
      SuspendLayout();

      pbxPicture = new PictureBox();

      splitview_                = new SplitContainer();
      splitview_.Dock           = DockStyle.Fill;
      splitview_.Orientation    = Orientation.Horizontal;
      Controls.Add(splitview_);

      dgv__                     = new CnPDataGridView();
      dgv__.ReadOnly            = true;
      dgv__.Dock                = DockStyle.Fill;
      dgv__.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
      dgv__.AlternatingRowsDefaultCellStyle.BackColor
        = ColorTranslator.FromHtml("#CBDCE1");
      dgv__.CurrentCellChanged += HandleGridCurrentCellChanged;

      splitview_.Panel1.Controls.Add(dgv__);

      pnlscroll = new Panel();
      pnlscroll.Dock = DockStyle.Fill;
      pnlscroll.AutoScroll = true;
      pnlscroll.Controls.Add(pbxPicture);

      splitview_.Panel2.Controls.Add(pnlscroll);

      btnShowContent = new Button();
      btnShowContent.Location = new Point(12, 30);
      btnShowContent.Text     = @"Show Content";
      btnShowContent.Name     = @"btnShowContent";
      btnShowContent.Size     = new Size(100, 23);
      btnShowContent.Click    += HandleShowContentClick;

      TabText = @"Context Information";
      Text    = @"Context Information";

      ResumeLayout();
      
      // The worker runs hWrk with the row id and passes the result to hFin or the exception to
      // hErr; the manager calls UpdateSelf when its timer fires.
      transworker_    = new Updater<int, List<ContentStream>>(hWrk, hFin, hErr);
      timer_          = new updaterManager<int, List<ContentStream>>(
        this, UpdateSelf, IsUndocked, IsDocked, transworker_);
      // Interval of 150 ms.
      timer_.timer.Interval = 150;
    }

    public override bool CanActivate => false;

    public override ContextTypes ContextTypes => ContextTypes.None;

    protected override void UpdateLanguage() { }

    private void HandleTimerElapsed(object sender, ElapsedEventArgs e)
    {
      if (transworker_.IsBusy) {
        timer_.Start();
        return;
      }
      UpdateSelf();
    }

    /// <summary>
    /// Clearing the current cell and resetting m_localcelladdr before rebinding makes the first
    /// selection in the new list count as new, so stream_ is reloaded. The columns Stream, LoadHook
    /// and Id must exist on the bound type, because the indexer lookups below use them.
    /// </summary>
    private void hFin(List<ContentStream> d)
    {
      streams_ = d;

      dgv__.CurrentCell = null;
      m_localcelladdr = new Point(-1, -1);

      dgv__.DataSource = streams_;
      dgv__.Columns["Stream"].Visible = false;
      dgv__.Columns["LoadHook"].Visible = false;
      dgv__.Columns["Id"].Visible = false;
      // The header key is built from the lowercased column name, e.g. column DataType gives
      // ContextInformationGrid.datatype.
      foreach(DataGridViewColumn col in dgv__.Columns)
        col.HeaderText = ExLngTxts.ExlngDefTxt(
          string.Format("ContextInformationGrid.{0}",
          col.Name.ToLowerInvariant()));
      dgv__.Invalidate();
    }

    private void hErr(Exception x)
    {
      dgv__.DataSource = null;
      streams_ = null;
      ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError", x);
    }

    private void HandleTransWorkerDoWork(object sender, DoWorkEventArgs e)
    {
      lock(timer_)
        streams_ = DS_.GetContextInformation().GetReferencedContent((int)e.Argument);
    }

    /// <summary>
    /// Runs on the worker and fetches the content referenced by the given row id.
    /// </summary>
    private List<ContentStream> hWrk(int id, PrgSinkIF bw)
    {
      return DS_.GetContextInformation().GetReferencedContent(id);
    }

    /// <summary>
    /// The DataType of the selected row becomes the file extension; e.g. temp file X and type pdf
    /// give X.pdf. Every failure is reported as a generic error.
    /// </summary>
    private void HandleShowContentClick(object sender, EventArgs e)
    {
      var type = (string)dgv__.CurrentRow.Cells["DataType"].Value;
      try
      {
        var handle = TempFile.CreateFile();
        var path = string.Format("{0}.{1}", handle, type);
        // Renaming gives the file the extension that selects the program used to open it.
        File.Move(handle, path);

        var fileStream = new FileStream(path, FileMode.Open);
        // Copies the whole stream; the Seek is needed because an earlier read, such as the image
        // decode, can leave the position at the end.
        var d  = new byte[stream_.Length];
        stream_.Seek(0, SeekOrigin.Begin);
        stream_.Read(d, 0, (int) stream_.Length);
        fileStream.Write(d, 0, d.Length);
        fileStream.Flush();
        fileStream.Close();

        // Unsafe types are never launched; only the path is shown.
        if (!(ContentStream.IsTypUnsafeS(type)))
        {
          var p = new Process
          {
            StartInfo =
            {
              FileName = path
            },
            EnableRaisingEvents = true
          };
          if (Type.GetType("Mono.Runtime") != null) // Mono's shell execute hands no document to the desktop's opener (Win32Exception): xdg-open opens it
            p.StartInfo = new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false };
          p.Start();
        }
        else
          ExTEMessageBoxIF.ActiveUIFB.ShowInfo("ContextInformation.Unsafe"
                                               +"Type", path);
      }
      catch(Exception ex) {
        ExTEMessageBoxIF.ActiveUIFB.ShowError("error.GenericError", ex);
      }
    }

    /// <summary>
    /// Called by the timer manager. Clears the grid when there is no cell, no data source or no
    /// context support; otherwise it reads the row's id through its string form and starts the
    /// worker.
    /// </summary>
    private void UpdateSelf()
    {
      if(m_cell == null || !hasDS || !DS_.SupportsContextInformation) {
        dgv__.DataSource = null;
        m_localcelladdr = new Point(-1, -1);
        return;
      }
      var curId = Convert.ToInt32(m_cell.OwningRow.Cells["id"].Value.ToString());
      transworker_.RunWorkerAsync(curId);
    }

    /// <summary>
    /// With no current cell, both lower-pane controls are removed. A move to another column in the
    /// same row (same Y) does nothing, so the stream is loaded once per row.
    /// </summary>
    private void HandleGridCurrentCellChanged(object sender, EventArgs e)
    {
      if(dgv__.CurrentCell == null) {
        m_localcelladdr = new Point(-1, -1);
        if (splitview_.Panel2.Controls.Contains(btnShowContent)) 
          splitview_.Panel2.Controls.Remove(btnShowContent);
        if (splitview_.Panel2.Controls.Contains(pnlscroll)) 
          splitview_.Panel2.Controls.Remove(pnlscroll);
        return;
      }
      if(dgv__.CurrentCellAddress.Y == m_localcelladdr.Y) return;
      m_localcelladdr = dgv__.CurrentCellAddress;
      var id = (int) dgv__.CurrentRow.Cells["Id"].Value;
      var type = (string) dgv__.CurrentRow.Cells["DataType"].Value;
      // Indexes the bound list by row position, so DataSource must be the List<ContentStream> set
      // in hFin.
      stream_ = ((List<ContentStream>) dgv__.DataSource)[dgv__.CurrentRow.Index].Stream;
      // Frees the previous picture before a new one is assigned.
      ReleasePicture();

      // Rows with no content show the error image in the picture pane.
      if (stream_ == Stream.Null || stream_ == null || stream_.Length == 0)
      {
        pbxPicture.Image = pbxPicture.ErrorImage;
        pbxPicture.Size = pbxPicture.Image.Size;

        if (splitview_.Panel2.Controls.Contains(btnShowContent))
          splitview_.Panel2.Controls.Remove(btnShowContent);

        if (!(splitview_.Panel2.Controls.Contains(pnlscroll)))
          splitview_.Panel2.Controls.Add(pnlscroll);
      }
      else
      {
        // Image types are decoded. An ArgumentException (unreadable image data) falls back to the
        // error image, and finally shows the picture pane in both cases.
        if (ContentStream.IsTypImageS(type))
          try
          {
            stream_.Seek(0, SeekOrigin.Begin);
            // GDI+ may read from the stream for as long as the image lives, which is why stream_
            // stays open.
            pbxPicture.Image = Image.FromStream(stream_, false, false);
            pbxPicture.Size = pbxPicture.Image.Size;
          }
          catch (ArgumentException)
          {
            pbxPicture.Image = pbxPicture.ErrorImage;
            pbxPicture.Size = pbxPicture.Image.Size;
          }
          finally
          {
            if (splitview_.Panel2.Controls.Contains(btnShowContent))
              splitview_.Panel2.Controls.Remove(btnShowContent);

            if (!(splitview_.Panel2.Controls.Contains(pnlscroll)))
              splitview_.Panel2.Controls.Add(pnlscroll);
          }
        else
        {
          // Other types replace the picture pane with the Show Content button.
          if (splitview_.Panel2.Controls.Contains(pnlscroll))
            splitview_.Panel2.Controls.Remove(pnlscroll);

          if (!(splitview_.Panel2.Controls.Contains(btnShowContent)))
            splitview_.Panel2.Controls.Add(btnShowContent);
        }
      }
    }

    private void ReleasePicture()
    {
      // ErrorImage belongs to the PictureBox and is reused, so only images decoded here are
      // disposed.
      var old = pbxPicture.Image;
      pbxPicture.Image = null;
      if (old != null && old != pbxPicture.ErrorImage)
        old.Dispose();
    }

    private void StartUpdateTimer()
    {
      // Stopping, cancelling and restarting replaces any pending or running update with a fresh
      // one.
      timer_.Stop();
      transworker_.CancelAsync();
      timer_.Start();
    }

    public void StopTimer()
    {
      timer_.Stop();
      transworker_.CancelAsync();
    }

    public override void Update(string name, WindowInfo info, params Object[] data)
    {
      switch(info) {
        case WindowInfo.RefreshFonts:
        case WindowInfo.RefreshFontsWorkspace:
          if (hasDS)
            dgv__.DefaultCellStyle.Font = Ini_.Cols.BuildIniFont(SrcCul);
          break;

        case WindowInfo.CellSelected:
          // Selections outside a translation window clear the cell; the restarted timer then makes
          // UpdateSelf empty the grid.
          if(!(m_focusedwindow is WindowTranslation)) {
            m_curcelladdr = Point.Empty;
            m_cell = null;
            StartUpdateTimer();
            break;
          }
          if(null != m_curfocused && name != m_curfocused) break;
          m_curcelladdr = (Point) data[0];
          var c = data[1] as DataGridViewCell;
          // Same grid and same row as before: no refetch.
          if(m_cell != null && c != null
             && m_cell.DataGridView == c.DataGridView
             && m_cell.RowIndex == c.RowIndex) {
            break;
          }
          m_cell = data[1] as DataGridViewCell;
          StartUpdateTimer();
          break;
        case WindowInfo.ActiveWindowChanged:
          if(data != null && data[0] is Window) {
            m_curfocused = ((Window) data[0]).Name;
            m_focusedwindow = (Window) data[0];
          }
          else {
            m_curfocused = null;
            m_focusedwindow = null;
          }
          // Asks the newly focused translation window to resend its active cell and row, so the
          // content follows the focus.
          if (m_focusedwindow is WindowTranslation) {
            Notify(WindowInfo.QueryActiveCell);
            Notify(WindowInfo.QueryActiveRow);
          }
          else
          {
            m_cell = null;
            m_curcelladdr = Point.Empty;
            StartUpdateTimer();
            break;
          }
          break;
        case WindowInfo.RefreshDataGrids:
          if(null != m_curfocused && name != m_curfocused) break;
          // Only a grid refresh from the translation window triggers a reload.
          if(name == "WindowTranslation") {
            StartUpdateTimer();
          }
          break;
      }
    }
  }
}
