/*
 * Holds radio and checkbox group controls. ucRadioInput raises evChg only when its Checked state
 * actually changes. ucRadioGrp creates one such input per option string and enforces a single
 * selection itself: a change on one input sets Opt, which rewrites every input's state under
 * suspChg so the nested changes do not re-enter Opt. The culture picker lays a source and a target
 * check group side by side, filled from TermiCuls, with null lists replaced by empty ones.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms {
  public abstract class ucGrpPanel : ucPanel {
    public ucGrpPanel(bool horz, Size elmSzPart, System.Windows.Forms.Padding elmPad) : base(new LOFacGrp(elmSzPart, elmPad), horz) { } }

  public class ucRadioInput : ucLabeled<ucRB> { bool prev;
    public ucRadioInput() : this("NONE") { }
    public ucRadioInput(string txt, bool rgt = true, bool cs = false, bool min = false) : base(new ucRB(min,cs), min ? Style.Sizes.chklabeledAsGroup : Style.Sizes.chklabeledAsInput, txt, rgt, true) {
      ValCtl.CheckedChanged += hChg; prev = Checked; }
    /// <summary>
    /// prev drops events that report no real transition, so listeners only see true flips.
    /// </summary>
    private void hChg(object o, EventArgs e) { if (prev == Checked) return; prev = Checked; onChg(); }
    public event Action evChg; protected void onChg() { evChg?.Invoke(); }
    [System.ComponentModel.Browsable(false)] public bool Checked { get { return ValCtl.Checked; } set { ValCtl.Checked = value; } }
  }

  public class ucChkGrpStr : ucChkGrp<string> { public ucChkGrpStr() : base(p => p) { } }
  public class ucChkGrpTrmPckCuls : ucChkGrp<Cul> { public ucChkGrpTrmPckCuls(bool rgt = true) : base(p => p.DisplayName, Style.Sizes.labeledInput, rgt) { BackColor = Style.Cols.bgGrpChk; }
    public void SetVals(List<Cul> all, List<Cul> sel) { this.Items = all; this.Selection = sel; }
  }

  public class ucChkGrpTrmPckCulsAll : ucWrapPanel {
    readonly ucChkGrpTrmPckCuls ucChkGrpTrmPckCulsSrc;
    readonly ucChkGrpTrmPckCuls ucChkGrpTrmPckCulsTgt;
    public ucChkGrpTrmPckCulsAll(TermiCuls tc) : base(true) {
      Controls.Add(ucChkGrpTrmPckCulsSrc = new ucChkGrpTrmPckCuls() { TabIndex = 0 });
      Controls.Add(ucChkGrpTrmPckCulsTgt = new ucChkGrpTrmPckCuls() { TabIndex = 1 });
      SetVals(tc);
      // Places the target group directly right of the source group, including the source's
      // horizontal margins.
      ucChkGrpTrmPckCulsTgt.Location = new Point(ucChkGrpTrmPckCulsSrc.Width + ucChkGrpTrmPckCulsSrc.Margin.Horizontal, 0);
      lo.Wrap(ucChkGrpTrmPckCulsSrc, ucChkGrpTrmPckCulsTgt);
      Size = new Size(ucChkGrpTrmPckCulsSrc.Width + ucChkGrpTrmPckCulsTgt.Width, Math.Max(ucChkGrpTrmPckCulsSrc.Height, ucChkGrpTrmPckCulsTgt.Height));
    }
    public void SetVals(TermiCuls tc) {
      ucChkGrpTrmPckCulsSrc.Items = tc.allSrcs ?? new List<Cul>();
      ucChkGrpTrmPckCulsSrc.Selection = tc.selSrcs ?? new List<Cul>();
      ucChkGrpTrmPckCulsTgt.Items = tc.allTgts ?? new List<Cul>();
      ucChkGrpTrmPckCulsTgt.Selection = tc.selTgts ?? new List<Cul>();
    }
    public List<Cul> Srcs { get { return ucChkGrpTrmPckCulsSrc.Selection; } }
    public List<Cul> Tgts { get { return ucChkGrpTrmPckCulsTgt.Selection; } }
    override public bool Valid { get { return true; } }
  }

  public class ucRadioGrp : ucGrpChkRad { private List<string> Items__ = new List<string>(); private readonly System.Collections.Generic.SortedDictionary<string, ucRadioInput> keyToCtl = new System.Collections.Generic.SortedDictionary<string, ucRadioInput>();
    public ucRadioGrp(Size sz) : base(false, sz, Style.Sizes.pad0) { }
    /// <summary>
    /// A disabled group always counts as valid; an enabled one needs a selected option.
    /// </summary>
    public ucRadioGrp() : this(Style.Sizes.chklabeledAsGroup) { } public override bool Valid { get { return !Enabled || HasOpt; } }
    /// <summary>
    /// Indexing with a string that is not an option throws KeyNotFoundException.
    /// </summary>
    public bool this[string opt] { get { return keyToCtl[opt].Enabled; } set { keyToCtl[opt].Enabled = value; } }
    [System.ComponentModel.Browsable(false)] public System.Collections.Generic.Dictionary<string, bool> EnabledOpts { get { var r = new System.Collections.Generic.Dictionary<string, bool>(); foreach (string o in Opts) r.Add(o, keyToCtl[o].Enabled); return r; } set { suspChg = true; foreach (string o in value.Keys) keyToCtl[o].Enabled = value[o]; suspChg = false; } }
    [System.ComponentModel.Browsable(false)] public System.Collections.Generic.Dictionary<string, bool> OptsSel { get { var r = new System.Collections.Generic.Dictionary<string, bool>(); foreach (string o in Opts) r.Add(o, keyToCtl[o].Checked); return r; } private set { suspChg = true; foreach (string o in value.Keys) keyToCtl[o].Checked = value[o]; suspChg = false; } }
    public bool HasOpt { get { return Opt != null; } }
    /// <summary>
    /// Setting builds a map with every option false, then marks the given one true. For example,
    /// with options A and B, setting B unchecks A and checks B, and setting null clears both.
    /// </summary>
    [System.ComponentModel.Browsable(false)] public string Opt { get { return OptsSel.Where(p => p.Value).Select(p => p.Key).FirstOrDefault(); } set { var d = Opts.ExExpandKeysNrm(p => false); if(value != null) d[value] = true; OptsSel = d; } }
    [System.ComponentModel.Browsable(false)] public List<string> Opts { get { return Items__; }
        // The check compares references, so changing the same list instance in place and assigning
        // it again does not rebuild the inputs.
        set { if (Items__ ==  value) return;
          Items__ = value;
          // Unhooks and disposes the old inputs before clearing, so they no longer raise changes
          // into this group.
          keyToCtl.Values.exForEach(p => { p.evChg -= onChg; p.Dispose(); });
          // Duplicate option strings make keyToCtl.Add throw. Inputs are laid out in the sorted
          // key order of keyToCtl, not in the order of Opts.
          Controls.Clear(); keyToCtl.Clear(); for (var i = 0; i < Opts.Count; i++) CreateItem(Opts[i], i); lo.Wrap(keyToCtl.Values);
        }
    }
    protected void CreateItem(string s, int i) { keyToCtl.Add(s, new ucRadioInput(s,min:true));
      // The first handler turns a user check into Opt so the other inputs are unchecked; suspChg
      // stops that rewrite from looping back. The second handler skips the flag, so onChg fires
      // for every input whose state changes.
      keyToCtl[s].evChg += () => { if (suspChg) return; suspChg = true; Opt = s; suspChg = false; }; keyToCtl[s].evChg += onChg; }
  }
}
