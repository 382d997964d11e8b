/*
 * Builds a four-option checkbox group on the ucChkGrpStr base by passing it the option labels and
 * a map that sets every option to true, then exposes each option as a bool read from the control
 * that the base indexer returns for that label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE {
  public partial class ucChkGrpTrmImpOpts2 : ucChkGrpStr {
    public ucChkGrpTrmImpOpts2() {
      InitializeComponent();
      Items = new List<string> { tgt, dupl, split, lower };
      Flags = new Dictionary<string, bool> {
        { tgt, true },
        { dupl, true },
        { split, true },
        { lower, true }
      };
      evChg += UpdCtl;
      UpdCtl();
    }

    void UpdCtl() {
    }

    /// <summary>
    /// Each label is also the key for Flags and for the indexer below, so the four values must stay
    /// distinct; a duplicate would make the dictionary initializer throw.
    /// </summary>
    const string tgt = "Use Target";
    const string dupl = "skip duplicates";
    const string split = "Split to Words";
    const string lower = "Compare lowercase";

    /// <summary>
    /// Each getter reads Checked when it is called, so the result follows the current state rather
    /// than a stored value.
    /// </summary>
    public bool useTgt => this[tgt].Checked;
    public bool RemDupl => this[dupl].Checked;
    public bool Split => this[split].Checked;
    public bool LowerCase => this[lower].Checked;
  }

  partial class ucChkGrpTrmImpOpts2 {
    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(Boolean disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private IContainer components;

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.AutoScaleMode = AutoScaleMode.Font;
    }
    #endregion
  }
}
