/*
 * Lists the words of the selected translation source cell, each with lookup links: a web search
 * for every word, and a dictionary link when the effective source and target cultures pair German
 * with English, French, Spanish, Italian, Chinese or Russian. Update rebuilds the list for a cell
 * selected in dgvTranslation and again on dock state changes. Font refreshes set the font for new
 * labels, and active-window changes show the panel only for a WindowTranslation. A link click
 * opens a URL built from the word stored in the link.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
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
  public class WindowContextLinks : Window {
    /// <summary>
    /// Top-down column holding one row panel per word.
    /// </summary>
    private readonly FlowLayoutPanel m_panel;

    private Font m_font;
    /// <summary>
    /// Last cell handed to UpdateSelf; it is stored even while hidden so that DockStateChanged can
    /// rebuild for it.
    /// </summary>
    private DataGridViewCell m_currentcell;

    public WindowContextLinks(SessionIF session) :
      base(session, "WindowContextLinks") {
      DockAreas = DockAreas.Float | DockAreas.DockTop | DockAreas.DockBottom
                  | DockAreas.DockLeft | DockAreas.DockRight;
      Icon = Resources.Resources.IconWindowTerminology;
      TabText = @"WindowContextLinks";
      Text = @"WindowContextLinks";

      m_panel = new FlowLayoutPanel();
      m_panel.Dock = DockStyle.Fill;
      m_panel.FlowDirection = FlowDirection.TopDown;
      m_panel.WrapContents = false;

      Controls.Add(m_panel);
    }

    public override bool CanActivate => false;

    public override ContextTypes ContextTypes => ContextTypes.None;

    /// <summary>
    /// The link text picks the target, and the word comes from Links[0].LinkData. For the
    /// dictionary, the culture pair is matched by prefix in either direction, e.g. source fr-FR and
    /// target de-DE take the frde path. With no match nothing opens.
    /// </summary>
    private void lbl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      var link = sender as LinkLabel;
      if(link.Text == "Google")
        Process.Start(string.Format("http://www.google.de/#q={0}",
                                    link.Links[0].LinkData));
      else if(link.Text=="Leo.org") {
        var src = SrcCul;
        var tgt = TgtCul;
        var lopath = "";

        if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("en-")) ||
            (src.Name.StartsWith("en-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/ende?lp=rude&search={0}";
        }
        else if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("fr-")) ||
          (src.Name.StartsWith("fr-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/frde?lp=rude&search={0}";
        }
        else if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("es-")) ||
          (src.Name.StartsWith("es-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/esde?lp=rude&search={0}";
        }
        else if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("it-")) ||
          (src.Name.StartsWith("it-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/itde?lp=rude&search={0}";
        }
        else if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("zh-")) ||
          (src.Name.StartsWith("zh-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/chde?lp=rude&search={0}";
        }
        else if ((src.Name.StartsWith("de-") && tgt.Name.StartsWith("ru-")) ||
          (src.Name.StartsWith("ru-") && tgt.Name.StartsWith("de-")))
        {
          lopath = "http://dict.leo.org/rude?lp=rude&search={0}";
        }

        if (lopath != "")
          Process.Start(string.Format(lopath, link.Links[0].LinkData));
      }
    }

    /// <summary>
    /// Stores the cell first, then skips building while hidden or undocked; a later dock change
    /// rebuilds.
    /// </summary>
    private void UpdateSelf(DataGridViewCell cell)
    {
      m_currentcell = cell;
      if(DockState == DockState.Unknown || DockState == DockState.Hidden) return;
      if(cell == null) {
        return;
      }
      var effsrc = DS_.EffSrcCul;
      var efftgt = DS_.EffTgtCul;
      List<string> sws;
      // Only German and English sources filter stop words; any other source keeps every word.
      if(effsrc.Name.StartsWith("de-"))
        sws = StopWords.DE;
      else if(effsrc.Name.StartsWith("en-"))
        sws = StopWords.EN;
      else
        sws = new List<string>();
      var words = StringOps2.SplitWords(ExDGV.getTxtTT(cell, SrcCul), true);
      var panels = new SortedDictionary<String, FlowLayoutPanel>();
      // Disposing a control removes it from its parent, so the first entry is taken each time
      // until the list is empty.
      while(m_panel.Controls.Count > 0)
        m_panel.Controls[0].Dispose();
      var maxwidth = 0;
      string el;
      Label  lbl;
      FlowLayoutPanel panel;
      var len = 0;
      foreach(var w in words) {
        el = w.ToLower();
        len = el.Length;
        // Keeps the first occurrence of each lowercased word longer than three characters that is
        // not a stop word. E.g. "Haus haus Tür" gives one row keyed haus, labelled "Haus"; "Tür"
        // has three letters and is dropped.
        if(!panels.ContainsKey(el) && len > 3 && !sws.Contains(el)) {
          lbl = new Label();
          lbl.Font = m_font;
          lbl.Text = w;
          lbl.AutoSize = true;
          panel = new FlowLayoutPanel();
          panel.FlowDirection = FlowDirection.LeftToRight;
          panel.AutoSize = true;
          panel.WrapContents = false;
          panel.Controls.Add(lbl);
          panels.Add(el, panel);
          // Tracks the widest label so that every label can later be set to the same width, which
          // lines up the link columns.
          if(lbl.Width > maxwidth)
            maxwidth = lbl.Width;
        }
      }
      // SortedDictionary yields the rows in alphabetical order of the lowercased word.
      foreach(var panel2 in panels) {
        panel2.Value.Controls[0].AutoSize = false;
        panel2.Value.Controls[0].Width = maxwidth + 10;
        var link = new LinkLabel();
        link.Font = m_font;
        link.Text = @"Google";
        // The link carries the lowercased word, not the displayed spelling.
        link.Links[0].LinkData = panel2.Key;
        link.LinkClicked += lbl_LinkClicked;
        link.AutoSize = true;
        panel2.Value.Controls.Add(link);
        // Same culture pairs as the click handler, tested here on the effective cultures.
        if ((effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("en-")) ||
            (effsrc.Name.StartsWith("en-") && efftgt.Name.StartsWith("de-")) ||
            (effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("fr-")) ||
            (effsrc.Name.StartsWith("fr-") && efftgt.Name.StartsWith("de-")) ||
            (effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("es-")) ||
            (effsrc.Name.StartsWith("es-") && efftgt.Name.StartsWith("de-")) ||
            (effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("it-")) ||
            (effsrc.Name.StartsWith("it-") && efftgt.Name.StartsWith("de-")) ||
            (effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("zh-")) ||
            (effsrc.Name.StartsWith("zh-") && efftgt.Name.StartsWith("de-")) ||
            (effsrc.Name.StartsWith("de-") && efftgt.Name.StartsWith("ru-")) ||
            (effsrc.Name.StartsWith("ru-") && efftgt.Name.StartsWith("de-")))
        {
          link = new LinkLabel();
          link.Font = m_font;
          link.Text = @"Leo.org";
          link.Links[0].LinkData = panel2.Key;
          link.LinkClicked += lbl_LinkClicked;
          link.AutoSize = true;
          panel2.Value.Controls.Add(link);
        }

        m_panel.Controls.Add(panel2.Value);
      }
    }
    protected override void UpdateLanguage() { }

    public override void Update(string name, WindowInfo info, params Object[] data)
    {
      switch(info) {
        case WindowInfo.RefreshFontsWorkspace:
          // Applies only to labels built afterwards.
          m_font = Ini_.Cols.BuildIniFont(SrcCul);
          break;
        case WindowInfo.DockStateChanged:
          UpdateSelf(m_currentcell);
          break;
        case WindowInfo.CellSelected:
          // Only cells from the grid named dgvTranslation rebuild the list.
          if(data[1] != null
             && ((DataGridViewCell) data[1]).DataGridView.Name == "dgvTranslation") {
            UpdateSelf(data[1] as DataGridViewCell);
          }
          break;
        case WindowInfo.ActiveWindowChanged:
          // The panel is visible only while a WindowTranslation is the active window.
          if(data != null && data.Length > 0 && data[0] is WindowTranslation) {
            m_panel.Visible = true;
          }
          else {
            m_panel.Visible = false;
          }
          break;
      }
    }
  }
}
