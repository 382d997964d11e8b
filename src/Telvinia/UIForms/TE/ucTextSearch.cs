/*
 * A filter panel that chooses empty cells, non-empty cells, or a text filter with match type,
 * negation and case sensitivity, and exposes the choice as Filter, Negate and MatchType. init must
 * run first to fill the type list. The negate choice is shared across instances through a static
 * field that Store saves.
 */
using System.Windows.Forms;
using Telvinia.Data.Base;
using System;

namespace Telvinia.UIForms.TE {

  public partial class ucTextSearch : UserControl{

    public static bool globalNegate;

    public ucTextSearch () {
      InitializeComponent ();
      rbSearchText.CheckedChanged += rbHandler;
      rbSearchEmtpy.CheckedChanged += rbHandler;
      rbSearchNonEmtpy.CheckedChanged += rbHandler;
      chkNegate.Checked = chkNegate.Checked = globalNegate;
      txtFilter.Select ();
    }

    public void Store () {
      globalNegate = chkNegate.Checked;
    }

    /// <summary>
    /// Every radio's change lands here, including the one being unchecked; the text inputs stay
    /// enabled only when the text radio itself reports checked.
    /// </summary>
    public void rbHandler (object sender, EventArgs e) {
      cbxType.Enabled = txtFilter.Enabled = chkNegate.Enabled = chkCasesens.Enabled = sender == rbSearchText && rbSearchText.Checked;
    }


    [System.ComponentModel.Browsable (false)]
    public string Filter {
      get { return rbSearchText.Checked ? txtFilter.Text : string.Empty; }
      set {
        if (Telvinia.Component.ExString.exIsNullOrEmpty (value)) {
          rbSearchEmtpy.Checked = true;
        } else {
          rbSearchText.Checked = true;
          txtFilter.Text = value;
        }
      }
    }

    /// <summary>
    /// Non-empty mode gives an empty Filter with Negate true, which tells it apart from empty mode,
    /// where Filter is empty and Negate is false.
    /// </summary>
    public bool Negate { get { return rbSearchText.Checked ? chkNegate.Checked : rbSearchNonEmtpy.Checked; } }
    public bool CaseSensitive { get { return chkCasesens.Checked; } }


    [System.ComponentModel.Browsable (false)]
    public FilterMatchType MatchType {
      get { return rbSearchText.Checked ? ExFilterMatchType.toFilterMatchType (cbxType.SelectedItem as string) : FilterMatchType.Complete; }
      set { cbxType.SelectedItem = ExFilterMatchType.ToFriendly (value); }
    }

   

    private void cbxType_SelectedIndexChanged (object sender, EventArgs e) {
      if (cbxType.SelectedIndex != -1) {
        txtFilter.Enabled = true;
        chkNegate.Enabled = true;
      } else {
        txtFilter.Enabled = false;
        chkNegate.Enabled = false;
      }
    }

    public void init () {
      cbxType.SelectedItem = null;
      cbxType.Items.Clear ();
      foreach (var r in Enum.GetValues (typeof (FilterMatchType))) {
        cbxType.Items.Add (ExFilterMatchType.ToFriendly ((FilterMatchType)r));
      }
      cbxType.SelectedItem = ExFilterMatchType.ToFriendly (FilterMatchType.Indifferent);
      // Subscribed after the default selection, so that first selection doesn't run the handler.
      cbxType.SelectedIndexChanged += cbxType_SelectedIndexChanged;
    }
  }
} 
