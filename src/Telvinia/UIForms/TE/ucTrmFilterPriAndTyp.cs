/*
 * Lets a dialog pick a priority range and filter types, and turns them into a priority selection.
 * The constructor copies static last-used values into the controls. Every change re-checks Valid
 * to enable OK, an invalid OK close is blocked, and closing writes the controls back to the
 * statics.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Telvinia.Data.Base;

namespace Telvinia.UIForms.TE
  {
  public class ucTrmFilterPriAndTyp : UserControl
    {
    IContainer components;
    Button btnOK;
    Button btnCancel;
    Label lblmin;
    NumericUpDown numMinPri;
    GroupBox gbxPri;
    Label lblmax;
    NumericUpDown numMaxPri;
    CheckBox chkMin;
    CheckBox chkMax;
    GroupBox grpFilter;
    CheckBox chkNotWord;
    CheckBox chkUnusedTerm;
    CheckBox chkPreferMulti;
    public ucTrmFilterPriAndTyp ()
      {
      InitializeComponent();
      // load applies the check boxes' state here, so the number boxes' enabled state and
      // OK already match the restored values.
      load();
      // The host form is hooked only after a parent is set, because FindForm has no form to return
      // before that.
      ParentChanged += (o,e) =>
        {
        Form f = FindForm();
        if (f == null) return;
        // Removing each handler before adding it keeps a single subscription when ParentChanged
        // fires again while the control stays on the same form.
        f.FormClosing -= hFormClosing;
        f.FormClosing += hFormClosing;
        f.FormClosed -= hFormClosed;
        f.FormClosed += hFormClosed;
        };
      }
    /// <summary>
    /// Setting Checked raises CheckedChanged only when the value actually changes, so the explicit
    /// hcChkChg call at the end still syncs the number boxes and OK when a restored flag equals the
    /// designer default. Assigning a priority outside a box's Minimum..Maximum throws, so the
    /// stored values must stay inside that range.
    /// </summary>
    void load()
      {
      useMin  = lumin;
      useMax  = lumax;
      MinPri  = lmin ;
      MaxPri  = lmax ;
      Trms    = lNrm ;
      Nons    = lNon ;
      SüperFilter2000 = lsuper;
      hcChkChg(this, EventArgs.Empty);
      }
    /// <summary>
    /// Runs from FormClosed whatever the dialog result, so values changed before Cancel are
    /// remembered as well.
    /// </summary>
    void save()
      {
      lumin  = useMin;
      lumax  = useMax;
      lmin   = MinPri;
      lmax   = MaxPri;
      lNrm   = Trms  ;
      lNon   = Nons  ;
      lsuper = SüperFilter2000;
      }
    public int MinPri { get { return Convert.ToInt32(numMinPri.Value); } set { numMinPri.Value = value; } }
    public int MaxPri { get { return Convert.ToInt32(numMaxPri.Value); } set { numMaxPri.Value = value; } }
    public bool useMin { get { return chkMin.Checked; } set { chkMin.Checked = value; } }
    public bool useMax { get { return chkMax.Checked; } set { chkMax.Checked = value; } }
    /// <summary>
    /// Handles ValueChanged of both number boxes, so typing a bound re-evaluates Valid at once.
    /// </summary>
    void hcNumChg(object sender, EventArgs e)
      { updateBtn(); }
    public bool Valid
      {
      get
        {
        // At least one filter type is needed. A used bound must lie in 1..99. When both bounds or
        // neither are checked, MinPri must not exceed MaxPri, so min 50 with max 30 fails.
        return
          (Trms || Nons) &&
          (!useMin || MinPri >  0) &&
          (!useMax || MaxPri < 100) &&
          (useMin ^ useMax || MinPri <= MaxPri);
        }
      }
    /// <summary>
    /// Bound to chkMin, chkMax, chkNotWord and chkUnusedTerm; chkPreferMulti is not bound, and
    /// Valid does not read it.
    /// </summary>
    void hcChkChg(object sender, EventArgs e)
      {
      numMinPri.Enabled = chkMin.Checked;
      numMaxPri.Enabled = chkMax.Checked;
      updateBtn();
      }
    void updateBtn()
      { btnOK.Enabled = Valid; }
    /// <summary>
    /// A cancel already set by another handler is kept; otherwise the close is refused only when
    /// the form's result is OK and Valid is false, so a Cancel result is never blocked here.
    /// </summary>
    void hFormClosing(object sender, FormClosingEventArgs e)
      { e.Cancel = e.Cancel || (this.FindForm().DialogResult == DialogResult.OK && !Valid); }
    void hFormClosed(object sender, FormClosedEventArgs e)
      { save(); }
    public PrioritySelectionIF Pri
      {
      get {
        // Only max checked gives LTE(MaxPri), only min gives GTE(MinPri), and both give a group of
        // the two. With neither checked, this still yields LTE(MaxPri).
        return ( !   useMin || !  useMax)
            ? (  !   useMin)
            ? (PrioritySelectionIF)new PrioritySelectionLTE(MaxPri)
            : (PrioritySelectionIF)new PrioritySelectionGTE(MinPri)
            : (PrioritySelectionIF)new PrioritySelectionGrp
              (
              new PrioritySelectionGTE(MinPri),
              new PrioritySelectionLTE(MaxPri)
              );
        }
      }
    public bool Trms { get { return  chkUnusedTerm.Checked; } set { chkUnusedTerm.Checked = value; } }
    public bool Nons { get { return  chkNotWord.Checked; } set { chkNotWord.Checked = value; } }
    public bool SüperFilter2000 { get { return  chkPreferMulti.Checked; } set { chkPreferMulti.Checked = value; } }
    protected override void Dispose(bool disposing)
      {
      if (disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose(disposing);
      }
    /// <summary>
    /// btnOK and btnCancel carry a DialogResult, so clicking them sets the host form's result,
    /// which hFormClosing then checks. The designer values, such as min 50 and the checked
    /// unused-term box, are overwritten by load right after this runs.
    /// </summary>
    void InitializeComponent()
      {
      this.btnOK = new Button();
      this.btnCancel = new Button();
      this.lblmin = new Label();
      this.numMinPri = new NumericUpDown();
      this.gbxPri = new GroupBox();
      this.chkMin = new CheckBox();
      this.chkMax = new CheckBox();
      this.lblmax = new Label();
      this.numMaxPri = new NumericUpDown();
      this.grpFilter = new GroupBox();
      this.chkPreferMulti = new CheckBox();
      this.chkNotWord = new CheckBox();
      this.chkUnusedTerm = new CheckBox();
      ((ISupportInitialize)(this.numMinPri)).BeginInit();
      this.gbxPri.SuspendLayout();
      ((ISupportInitialize)(this.numMaxPri)).BeginInit();
      this.grpFilter.SuspendLayout();
      this.SuspendLayout();
      //
      // btnOK
      //
      this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnOK.DialogResult = DialogResult.OK;
      this.btnOK.Location = new Point(204, 255);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new Size(90, 23);
      this.btnOK.TabIndex = 50;
      this.btnOK.Text = "&OK";
      this.btnOK.UseVisualStyleBackColor = true;
      //
      // btnCancel
      //
      this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.Location = new Point(300, 255);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.RightToLeft = RightToLeft.Yes;
      this.btnCancel.Size = new Size(90, 23);
      this.btnCancel.TabIndex = 60;
      this.btnCancel.Text = "&Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      //
      // lblmin
      //
      this.lblmin.AutoSize = true;
      this.lblmin.Location = new Point(152, 26);
      this.lblmin.Name = "lblmin";
      this.lblmin.Size = new Size(86, 13);
      this.lblmin.TabIndex = 0;
      this.lblmin.Text = "Minimale Priorität";
      //
      // numMinPri
      //
      this.numMinPri.Location = new Point(96, 24);
      this.numMinPri.Name = "numMinPri";
      this.numMinPri.Size = new Size(50, 20);
      this.numMinPri.TabIndex = 20;
      this.numMinPri.Value = new decimal(new int[] { 50, 0, 0, 0 });
      this.numMinPri.ValueChanged += new EventHandler(this.hcNumChg);
      //
      // gbxPri
      //
      this.gbxPri.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.gbxPri.Controls.Add(this.chkMin);
      this.gbxPri.Controls.Add(this.chkMax);
      this.gbxPri.Controls.Add(this.lblmax);
      this.gbxPri.Controls.Add(this.numMaxPri);
      this.gbxPri.Controls.Add(this.lblmin);
      this.gbxPri.Controls.Add(this.numMinPri);
      this.gbxPri.Location = new Point(10, 10);
      this.gbxPri.Margin = new Padding(10);
      this.gbxPri.Name = "gbxPri";
      this.gbxPri.Padding = new Padding(8);
      this.gbxPri.Size = new Size(380, 82);
      this.gbxPri.TabIndex = 7;
      this.gbxPri.TabStop = false;
      this.gbxPri.Text = "Priorität";
      //
      // chkMin
      //
      this.chkMin.AutoSize = true;
      this.chkMin.Location = new Point(9, 25);
      this.chkMin.Name = "chkMin";
      this.chkMin.Size = new Size(76, 17);
      this.chkMin.TabIndex = 10;
      this.chkMin.Text = "verwendet";
      this.chkMin.UseVisualStyleBackColor = true;
      this.chkMin.CheckedChanged += new EventHandler(this.hcChkChg);
      //
      // chkMax
      //
      this.chkMax.AutoSize = true;
      this.chkMax.Location = new Point(9, 51);
      this.chkMax.Name = "chkMax";
      this.chkMax.Size = new Size(76, 17);
      this.chkMax.TabIndex = 30;
      this.chkMax.Text = "verwendet";
      this.chkMax.UseVisualStyleBackColor = true;
      this.chkMax.CheckedChanged += new EventHandler(this.hcChkChg);
      //
      // lblmax
      //
      this.lblmax.AutoSize = true;
      this.lblmax.Location = new Point(152, 53);
      this.lblmax.Name = "lblmax";
      this.lblmax.Size = new Size(89, 13);
      this.lblmax.TabIndex = 0;
      this.lblmax.Text = "Maximale Priorität";
      //
      // numMaxPri
      //
      this.numMaxPri.Location = new Point(96, 50);
      this.numMaxPri.Name = "numMaxPri";
      this.numMaxPri.Size = new Size(50, 20);
      this.numMaxPri.TabIndex = 40;
      this.numMaxPri.ValueChanged += new EventHandler(this.hcNumChg);
      //
      // grpFilter
      //
      this.grpFilter.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this.grpFilter.Controls.Add(this.chkPreferMulti);
      this.grpFilter.Controls.Add(this.chkNotWord);
      this.grpFilter.Controls.Add(this.chkUnusedTerm);
      this.grpFilter.Location = new Point(10, 112);
      this.grpFilter.Margin = new Padding(10);
      this.grpFilter.Name = "grpFilter";
      this.grpFilter.Padding = new Padding(6);
      this.grpFilter.Size = new Size(380, 110);
      this.grpFilter.TabIndex = 41;
      this.grpFilter.TabStop = false;
      this.grpFilter.Text = "Filter types";
      //
      // chkPreferMulti
      //
      this.chkPreferMulti.AutoSize = true;
      this.chkPreferMulti.Location = new Point(9, 68);
      this.chkPreferMulti.Name = "chkPreferMulti";
      this.chkPreferMulti.Size = new Size(155, 17);
      this.chkPreferMulti.TabIndex = 2;
      this.chkPreferMulti.Text = "Mehrwortterme bevorzugen";
      this.chkPreferMulti.UseVisualStyleBackColor = true;
      //
      // chkNotWord
      //
      this.chkNotWord.AutoSize = true;
      this.chkNotWord.Location = new Point(9, 45);
      this.chkNotWord.Name = "chkNotWord";
      this.chkNotWord.Size = new Size(162, 17);
      this.chkNotWord.TabIndex = 1;
      this.chkNotWord.Text = "Filter texts by used &not-words";
      this.chkNotWord.UseVisualStyleBackColor = true;
      this.chkNotWord.CheckedChanged += new EventHandler(this.hcChkChg);
      //
      // chkUnusedTerm
      //
      this.chkUnusedTerm.AutoSize = true;
      this.chkUnusedTerm.Checked = true;
      this.chkUnusedTerm.CheckState = CheckState.Checked;
      this.chkUnusedTerm.Location = new Point(9, 22);
      this.chkUnusedTerm.Name = "chkUnusedTerm";
      this.chkUnusedTerm.Size = new Size(181, 17);
      this.chkUnusedTerm.TabIndex = 0;
      this.chkUnusedTerm.Text = "Filter texts by &unused terminology";
      this.chkUnusedTerm.UseVisualStyleBackColor = true;
      this.chkUnusedTerm.CheckedChanged += new EventHandler(this.hcChkChg);
      //
      // ucTrmFilterPriAndTyp
      //
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.grpFilter);
      this.Controls.Add(this.gbxPri);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.btnCancel);
      this.Name = "ucTrmFilterPriAndTyp";
      this.Size = new Size(400, 281);
      ((ISupportInitialize)(this.numMinPri)).EndInit();
      this.gbxPri.ResumeLayout(false);
      this.gbxPri.PerformLayout();
      ((ISupportInitialize)(this.numMaxPri)).EndInit();
      this.grpFilter.ResumeLayout(false);
      this.grpFilter.PerformLayout();
      this.ResumeLayout(false);
      }
    /// <summary>
    /// These are shared by every instance in the process. They seed the first opening and are
    /// overwritten by save when a dialog closes.
    /// </summary>
    static bool lsuper = true;
    /// <summary>
    /// With these defaults only the minimum of 50 and the unused-term filter are used, so a first
    /// Pri is GTE(50), and Valid holds because 50 &gt; 0 and one type is chosen.
    /// </summary>
    static bool lumin = true;
    static bool lumax = false;
    static bool lNrm = true;
    static bool lNon = false;
    static int lmin = 50;
    static int lmax = 99;
    }
  }
