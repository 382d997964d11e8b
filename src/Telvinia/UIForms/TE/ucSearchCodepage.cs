/*
 * A search panel for the grid editor that looks for characters picked in an embedded code-page
 * control, and implements ISearchWin so a host can drive it like other search windows. The host
 * pushes state in through Settings, which sets the column, direction, invert and collapsed view.
 * Reading Settings returns a fresh Searchsettings built from the controls, plus the texts and
 * options kept from the last assignment. Find Next is enabled only while the code page has a
 * selection, and the >>/<< buttons toggle the collapsed view and raise evSizeChg.
 */
using System.Windows.Forms;
using Telvinia.Component;
using Telvinia.TE.Components.Search;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Telvinia.UIForms.TE {

  public partial class ucSearchCodepage : UserControl, ISearchWin {
    [SuppressMessage ("dcnetcop.scompcheck", "PUBSTF")]
    protected Searchsettings _settings;
    bool _collapsed;

    /// <summary>
    /// _collapsed starts false, so the final Collapsed = true passes the equality guard and hides
    /// the column, invert and backward controls that the designer leaves visible.
    /// </summary>
    public ucSearchCodepage () {
      InitializeComponent ();
      // The combo holds DataGridViewColumn objects, shown by their HeaderText, and Settings casts
      // SelectedItem back to a column.
      cbCulCol.DisplayMember = "HeaderText";
      ucCodePage.SelectionControl.SelectedValueChanged += hSelChg;
      updButtons ();
      Collapsed = true;
    }

    void hSelChg (object sender, EventArgs e) {
      updButtons ();
    }

    void updButtons () {
      btnFind.Enabled = ucCodePage.Selection.Count > 0;
    }

    void hSizeChg (object sender, EventArgs e) {

    }

    public ComboBox BrabevioColumns { get { return cbCulCol; } }
    public Button BtnClose { get { return btnClose; } }
    public Button BtnFnd { get { return btnFind; } }
    public Button BtnRep { get { return null; } }
    public Button BtnRepAll { get { return null; } }
    public ComboBox BrabevioFind { get { return null; } }
    public ComboBox BrabevioReplace { get { return null; } }
    [System.ComponentModel.Browsable (false)]
    public bool SearchChanged { get; set; }
    public bool SearchForw { get { return !SearchBackward; } }
    public string TxtFnd { get { return ucCodePage.AllChars; } }
    public bool HasTxtFnd { get { return ucCodePage.Selection.Count > 0; } }
    public bool HasTxtRep { get { return false; } }
    public string TxtRep { get { return null; } }
    public ISearchEngine Engine { get { return new SearchEnginePlain (ExTEMessageBoxIF.ActiveUIFB); } }

    public void setcol (DataGridViewColumn col) {
      if (col != null) {
        cbCulCol.SelectedItem = col;
      }
    }

    [System.ComponentModel.Browsable (false)]
    public Searchsettings Settings {
      get {
        try {
          // The search and replace texts come from the last assigned _settings, so Settings must
          // be set before it is read.
          return new Searchsettings () {
            Collapsed = Collapsed,
            Invert = Invert,
            CurrentSearchText = _settings.CurrentSearchText,
            CurrentReplaceText = _settings.CurrentReplaceText,
            SearchForw = SearchForw,
            SearchType = SearchType,
            Options = Opts,
            Column = (DataGridViewColumn)cbCulCol.SelectedItem
          };
        } catch (Exception) {
          throw;
        }
      }
      set {
        _settings = value;
        setcol (_settings.Column);
        SearchBackward = !_settings.SearchForw;
        Invert = value.Invert;
        Collapsed = value.Collapsed;
        updButtons ();
      }
    }

    [System.ComponentModel.Browsable (false)]
    public bool SearchBackward { get { return cbBackward.Checked; } set { cbBackward.Checked = value; } }
    [System.ComponentModel.Browsable (false)]
    public bool Invert { get { return cbInvert.Checked; } set { cbInvert.Checked = value; } }
    public SearchExtraSettings Opts { get { return _settings.Options; } }

    [System.ComponentModel.Browsable (false)]
    public bool Collapsed {
      get { return _collapsed; }
      set {
        if (Collapsed == value) {
          return;
        }
        _collapsed = value;

        btnOptsMore.Visible = value;
        lblColumn.Visible = btnOptsLess.Visible = !value;
        cbCulCol.Visible = cbInvert.Visible = cbBackward.Visible = !value;
      }
    }

    public event Action evSizeChg;

    [System.ComponentModel.Browsable (false)]
    public ModusSearch Modus { get; set; }

    public SearchTypEnum SearchType {
      get {
        return SearchTypEnum.codepage;
      }
    }

    /// <summary>
    /// Both &gt;&gt; and &lt;&lt; call this; evSizeChg is raised after the visibility change, so
    /// the host sees the new size.
    /// </summary>
    void hcMoreLess (object sender, EventArgs e) {
      Collapsed = !Collapsed;
      evSizeChg ();
    }
  }
}
