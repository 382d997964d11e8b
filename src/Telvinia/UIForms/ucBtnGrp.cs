/*
 * Builds button groups on ucGrpPanel. ucBtn runs an action on click and is enabled by an optional
 * Allow predicate, while ucBtnGrp pairs label strings with actions by position. ucBtnGrpIndex
 * rebinds every button to raise eMC with its index and relabels through getLbls in Upd;
 * ucBtnGrpIndexFixed serves a fixed label list, and ucBtnsItem<T> takes its labels from Item.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms {
  public class ucBtn : Button { internal Action clk { get; set; }
    /// <summary>
    /// FireClk reads clk at each click, so rebinding clk later, as ucBtnGrpIndex does, takes
    /// effect.
    /// </summary>
    internal void FireClk(object o, EventArgs e) { clk?.Invoke(); }
    public ucBtn(string txt, Action clk) { this.clk = clk; Text = txt;
      TextAlign = ContentAlignment.MiddleCenter; Click += FireClk;
      Font   = Style.Fonts.f;    Margin = Style.Sizes.mgnBtn;
      Size   = Style.Sizes.btnPrt;
    }
    public Func<bool> Allow { get; internal set; }
    /// <summary>
    /// A null Allow means enabled; Allow is asked only here, so UpdAllow or UpdEnables must run
    /// when its condition changes.
    /// </summary>
    public void UpdAllow() { Enabled = Allow == null || Allow(); } }

  public abstract class ucGrpChkRad : ucGrpPanel { protected bool suspChg;
    public event Action evChg; protected void onChg() { if (!suspChg && evChg != null) evChg(); }
    public ucGrpChkRad(bool horz, Size elmSzPart, Padding elmPad) : base(horz, elmSzPart, elmPad) { } }

  public class ucBtnGrp : ucGrpPanel {
    protected List<ucBtn> btns;
    public ucBtnGrp(IEnumerable<string> sts, IEnumerable<Action> acts, List<Func<bool>> allows, bool horz = false) : this(sts, acts, horz) { 
      for (var a = 0; a < allows.Count(); a++) { this[a].Allow = allows[a]; } }
    public ucBtnGrp(string sts, Action acts, bool horz = false) : this(sts.exToList(), acts.exToList(), horz) {}
    public ucBtnGrp(IEnumerable<string> sts, IEnumerable<Action> acts, bool horz = false) : base(horz, Style.Sizes.btnPrt, Style.Sizes.mgnBtn) {
      btns = sts.exZip(acts, (n, a) => new ucBtn(n, a)); lo.Wrap(btns); }
    /// <summary>
    /// Each button gets a null action, which FireClk skips.
    /// </summary>
    public ucBtnGrp(IEnumerable<string> sts, bool horz = false) : this(sts, new Action[sts.Count()], horz) { }
    public ucBtn this[int i] { get { return Controls[i] as ucBtn; } }
    public void UpdEnables() { for (var a = 0; a < Controls.Count; a++) { this[a].UpdAllow(); } } }

  public abstract class ucBtnGrpIndex : ucBtnGrp {
    public int c { get; protected set; }
    public abstract List<string> getLbls { get; }
    /// <summary>
    /// getStrs(3) yields the labels 0, 1 and 2.
    /// </summary>
    private static List<string> getStrs(int ind) { var r = new List<string>(ind); for (var i = 0; i < ind; i++) r.Add(i.ToString()); return r; }
    private static List<Action> getActsEmtpty(int ind) { return new Action[ind].ToList(); }
    /// <summary>
    /// The copy k is needed because a for loop shares one variable a, so lambdas capturing a would
    /// all see btns.Count.
    /// </summary>
    private void set() { for (var a = 0; a < btns.Count; a++) { int k = a; btns[a].clk = () => FireMC(k); } }
    /// <summary>
    /// Missing labels become empty strings and surplus labels are ignored.
    /// </summary>
    protected void Upd() { var lbls = getLbls; for (int b = 0; b < btns.Count; b++) { btns[b].Text = b < lbls.Count ? lbls[b] : ""; } }
    public ucBtnGrpIndex(int ind, bool horz = false, Action<int> hc = null) : base(getStrs(ind), getActsEmtpty(ind), horz) {
      c = ind; BackColor = Color.Coral; set(); if (hc != null) eMC += hc; }
    public event Action<int> eMC; public void FireMC(int i) { eMC?.Invoke(i); } }

  public class ucBtnGrpIndexFixed : ucBtnGrpIndex {
    private readonly List<string> ls;
    /// <summary>
    /// Upd runs after ls is set, because getLbls returns ls.
    /// </summary>
    public ucBtnGrpIndexFixed(List<string> ss, bool horz = false, Action<int> hc = null) : base(ss.Count, horz, hc) { ls = ss; Upd(); }
    public override List<string> getLbls { get { return ls; } } }

  public abstract class ucBtnsItem<T> : ucBtnGrpIndex { private T u;
    public abstract List<string> getItemLbls { get; }
    /// <summary>
    /// Until Item is first set, the buttons keep the number labels from the base.
    /// </summary>
    public ucBtnsItem(int c) : base(c) { }
    public bool hasItem { get { return Item != null; } }
    public T Item { get { return u; } set { u = value; Upd(); } }
    /// <summary>
    /// With a null Item, the empty list makes Upd blank every button.
    /// </summary>
    public override List<string> getLbls { get { if (Item != null) return getItemLbls; return new List<string>(); } } } }
