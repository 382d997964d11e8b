/*
 * Builds small WinForms dialogs from group boxes, single-column auto-sizing lists and fixed-cell
 * tables, then styles them from per-type tables. FormFac.getDia assembles the line-count filter
 * dialog from two parts. One is a group whose combo boxes and up-down control write each user
 * change straight back into the dataFilterLineTarget it was given. The other is an OK/Cancel pair
 * whose buttons set the form's DialogResult and close it. The frm constructor passes the finished
 * form to TEStyle.S1.treatFrm, which sets the font and walks the control tree. Controls marked
 * doLayout get a fixed size inside list-style containers or Fill docking inside table-style ones,
 * plus margin and padding, depending on the container's exact type in fixd.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Telvinia.Component;

namespace Telvinia.UIForms
{
      public class  diaContent
      {
            public diaContent() { }

            public string  DiaTitle { get; protected set; }
      }


      public class dataFilterLineTarget : diaContent
      {
            public OrdRel rel { get; set; }
            /// <summary>
            /// The filter starts on the last display entry, with a count of 1 and relation eq.
            /// Disps and vals are stored by reference and are read by the same position index.
            /// </summary>
            public dataFilterLineTarget(List<string > Disps, List<string > vals)
            {
                  this.Disps = Disps;
                  this.vals = vals;
                  index = this.Disps.Count -1;
                  count = 1; rel = OrdRel.eq;      
            }

            public List<string> Disps { get; protected set; }
            public List<string> vals { get; protected set; }
            public int index { get; set; }

            /// <summary>
            /// Returns the value at the selected position, or null when index is negative, for
            /// example when Disps was empty and index became -1.
            /// </summary>
            public object  spalte { get { return index >= 0 ? vals[index] : null; } }
            public int count { get; set; }
      }


     

      public class gbGridLbl : Label, doLayout
      {
            public gbGridLbl(string txt)
            {
                  this.TextAlign = ContentAlignment.BottomLeft;
                  Text = txt; Dock = DockStyle.Fill;
            }
      }


      public class FixLbl : Label, doLayout
      {
            public FixLbl(string txt)
            {
                  this.TextAlign = ContentAlignment.BottomLeft;
                  Text = txt;
            }
      }


    
      public abstract class myTbl : TableLayoutPanel, doChildren
      {
            public abstract int w { get; }
            public abstract int h { get; }
            /// <summary>
            /// Calls the abstract w and h from the base constructor, before any derived constructor
            /// body has run, so an override backed by derived fields sees their default of 0 here.
            /// </summary>
            public myTbl(int c, int r)
            {

                  for (int i = 0; i < c; i++) ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, w));
                  for (int i = 0; i < r; i++) RowStyles.Add(new RowStyle(SizeType.Absolute, h));
                  Size = new Size(w * c, h * r);
            }

            public void Add(Control c, int col, int row)
            {
                  Controls.Add(c); SetColumn(c, col); SetRow(c, row);
            }


      }

      public class myLst : TableLayoutPanel, doChildren
      {
            public myLst()
            {
                  AutoSize = true;
                  AutoSizeMode = AutoSizeMode.GrowAndShrink;
                  ColumnStyles.Add(new ColumnStyle());
            }
            /// <summary>
            /// Each call appends one auto-sized row and places c in it at the current control count
            /// minus one, so the n-th added control lands in row n-1. This holds only while every
            /// child is added through this method.
            /// </summary>
            public void Add(Control c)
            {
                  RowStyles.Add(new RowStyle());
                  Controls.Add(c);
                  int ctrLast = Controls.Count - 1;
                  SetRow(c, ctrLast);
                  SetColumn(c, 0);
            }

      }


      public class mytbl2 : myTbl
      {
            private readonly int _w;
            private readonly int _h;
            public override int w => _w;

            public override int h => _h;

            public mytbl2(int c, int r, System.Drawing.Size s) : this(c, r, s.Width, s.Height) { }
            public mytbl2(int c, int r, int w, int h) : base(c, r)
            {
                  _w = w;
                  _h = h;
                  // The base constructor already built styles from w and h while _w and _h were
                  // still 0, so they are cleared and rebuilt here. For example, (2, 1, 80, 30)
                  // ends with two 80-wide columns, one 30-high row and a 160 by 30 size.
                  ColumnStyles.Clear(); RowStyles.Clear();
                  for (int i = 0; i < c; i++) ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, this.w));
                  for (int i = 0; i < r; i++) RowStyles.Add(new RowStyle(SizeType.Absolute, this.h));
                  Size = new Size(this.w * c, this.h * r);
            }
      }



      public abstract class gbTbl : GroupBox, doLayout
      {
            protected myTbl l;
            public gbTbl(myTbl tbl, string title)
            {
                  Text = title;
                  AutoSize = true;
                  AutoSizeMode = AutoSizeMode.GrowAndShrink;
                  Controls.Add(l = tbl);
                  // The inner table is placed 5 pixels from the left and 15 from the top of the
                  // group box, and AutoSize lets the box grow and shrink to fit it.
                  Size = l.Size; l.Location = new System.Drawing.Point(5, 15);
            }
      }

      public abstract class gbLst : GroupBox, doChildren
      {
            protected myLst l = null;
            public gbLst(myLst tbl, string title)
            {
                  Text = title;
                  AutoSize = true;
                  AutoSizeMode = AutoSizeMode.GrowAndShrink;
                  Controls.Add(l = tbl);
                  Size = l.Size; l.Location = new System.Drawing.Point(5, 15);
            }
      }




      public class gbNumUpDn : NumericUpDown, doLayout
      {
            public gbNumUpDn()
            {
                  Dock = DockStyle.Fill;
                  Minimum = 0;
                  // Range 0 to 12, so a count assigned from a filter must fall inside it or
                  // NumericUpDown rejects it. ReadOnly blocks typing, but the arrows still change
                  // the value.
                  Maximum = 12;
                  ReadOnly = true;
            }
            /// <summary>
            /// Value is a decimal; with the default increment of 1 it holds whole numbers, so the
            /// cast loses nothing.
            /// </summary>
            public int ValInt { get { return (int)Value; } }

      }

      public class gbBrabevioBox : ComboBox, doLayout
      {
            /// <summary>
            /// DropDownList allows only the listed items, so SelectedIndex fully describes the
            /// choice.
            /// </summary>
            public gbBrabevioBox() { DropDownStyle = ComboBoxStyle.DropDownList; }

            public gbBrabevioBox(object[] items) : this() { Items.AddRange(items); }
      }




     
      public abstract class BtnSys : Button, doLayout
      {
            public Form f => this.FindForm();
            public BtnSys()
            {
                  Size = Style.Sizes.btnPrt;
                  // Clicking copies this button's DialogResult onto the form that contains it and
                  // closes that form, so the button must sit on a form when clicked.
                  Click += (o, e) => hClick();
            }

            protected void hClick()
            {
                  f.DialogResult = DialogResult;
                  f.Close();
            }
      }

      public class BtnOK : BtnSys
      {
            public BtnOK()
            {
                  DialogResult = DialogResult.OK;
                  Text = "OK";
            }
      }


      public class BtnCancel : BtnSys
      {
            public BtnCancel()
            {
                  DialogResult = DialogResult.Cancel;
                  Text = "Cancel";
            }
      }
      public class panelOKCancel : myTbl
      {
            /// <summary>
            /// w and h read Style.Sizes directly instead of derived fields, so they already hold
            /// the real size when the myTbl base constructor uses them.
            /// </summary>
            public override int w => Style.Sizes.btnTot.Width;
            public override int h => Style.Sizes.btnTot.Height;

            public BtnOK btnOk = new BtnOK();
            public BtnCancel btnCancel = new BtnCancel();

            public panelOKCancel() : base(2, 1)
            {
                  Add(btnOk, 0, 0);
                  Add(btnCancel, 1, 0);
            }
      }


      public class frm : Form, doChildren
      {
            private readonly myLst panel;
            public frm(params Control[] cs)
            {
                  Icon = null;
                  AutoSize = true;
                  AutoSizeMode = AutoSizeMode.GrowAndShrink;
                  FormBorderStyle = FormBorderStyle.FixedDialog;
                  Controls.Add(panel = new myLst());
                  // Controls go straight into the list's Controls rather than through myLst.Add,
                  // so no row style is added for each one; with its single column the panel stacks
                  // them in the order given.
                  foreach (var c in cs) panel.Controls.Add(c);
                  Shown += (o, e) => this.BringToFront();
                  // Styling runs last because it walks the control tree, which must already hold
                  // every child.
                  TEStyle.S1.treatFrm(this);
            }
      }

      public class gbLstFltNumLin : gbLst
      {
            public gbLstFltNumLin(dataFilterLineTarget dflt) : base(new myLst(), "Filter Zeilenanzahl")
            {

                  l.Add(new FixLbl("Spalte:")); l.Add(brabevioSpalte = new gbBrabevioBox(dflt.Disps.Cast<object>().ToArray()));
                  l.Add(new FixLbl("Vergleich:")); l.Add(brabevioOp = new gbBrabevioBox(new object[] { "gleich", "kleiner als", "grösser als" }));
                  l.Add(new FixLbl("Umbrüche:")); l.Add(nudLineCount = new gbNumUpDn());
                  dataFilterLineTarget = dflt;
                  // Clamps the saved index to the last entry. With an empty Disps both sides are
                  // -1, which leaves nothing selected.
                  brabevioSpalte.SelectedIndex = Math.Min(brabevioSpalte.Items.Count - 1, dataFilterLineTarget.index);
                  nudLineCount.Value = dataFilterLineTarget.count;
                  // These initial values are set before the handlers below are attached, so they
                  // do not write back into the target; only later changes do.
                  brabevioOp.SelectedIndex = 0;
                  brabevioSpalte.SelectedIndexChanged += (o, e) => dataFilterLineTarget.index = brabevioSpalte.SelectedIndex;
                  // The selected position is cast directly to OrdRel, so the order of the three
                  // comparison texts must match the order of the enum's members.
                  brabevioOp.SelectedIndexChanged += (o, e) => dataFilterLineTarget.rel = (OrdRel)brabevioOp.SelectedIndex;
                  nudLineCount.ValueChanged += (o, e) => dataFilterLineTarget.count = nudLineCount.ValInt;
            }
            internal gbNumUpDn nudLineCount;
            internal gbBrabevioBox   brabevioSpalte ,brabevioOp;


            public dataFilterLineTarget dataFilterLineTarget { get; protected set; }
      }


      public class frmFltNumLin : frm
      {
            public frmFltNumLin(params Control[] cs) : base(cs) { }
            /// <summary>
            /// Goes through the form's first child, the myLst panel, to that panel's first control.
            /// Returns null when the first control passed in was not a gbLstFltNumLin.
            /// </summary>
            public gbLstFltNumLin gb { get { return Controls[0].Controls[0] as gbLstFltNumLin; } }
      }

      public class FormFac
      {
            public static frmFltNumLin getDia(dataFilterLineTarget df)
            {
                  return new frmFltNumLin(new gbLstFltNumLin(df), new panelOKCancel());
            }
      }
      public class TEStyle
      {

            public static Font font1 = new Font("Tahoma", 11, FontStyle.Regular, GraphicsUnit.World);
            /// <summary>
            /// When true, setAny also paints each styled control with its per-type colour from bgs;
            /// S1 is built with false.
            /// </summary>
            readonly bool taint;

            /// <summary>
            /// The seven base types that every style table must cover. mags1 and pads1 also list
            /// myLst.
            /// </summary>
            private
                  static readonly List<Type> Types = new List<Type>()
                  {  typeof(GroupBox), typeof(TextBox),
                  typeof(Button), typeof(ComboBox), typeof(Label), typeof(RadioButton), typeof(NumericUpDown)
                  };

            public static Dictionary<Type, Padding> mags1 = new Dictionary<Type, Padding>
            {
                  {typeof(myLst), Style.Sizes.pad0 },
                  {typeof(GroupBox), Style.Sizes.pad3 },
                  {typeof(TextBox), Style.Sizes.pad3 },
                  {typeof(Button), Style.Sizes.pad0 },
                  {typeof(ComboBox), Style.Sizes.pad1 },
                  {typeof(Label), Style.Sizes.pad1 },
                  {typeof(RadioButton), Style.Sizes.pad0 },
                  {typeof(NumericUpDown), Style.Sizes.pad0 },

            };

            public static Dictionary<Type, Padding> pads1 = new Dictionary<Type, Padding>
            {
                  {typeof(myLst), Style.Sizes.pad0 },
                  {typeof(GroupBox), Style.Sizes.pad3 },
                  {typeof(TextBox), Style.Sizes.pad0 },
                  {typeof(Button), Style.Sizes.pad0 },
                  {typeof(ComboBox), Style.Sizes.pad0 },
                  {typeof(Label), Style.Sizes.pad0 },
                  {typeof(RadioButton), Style.Sizes.pad0 },
                  {typeof(NumericUpDown), Style.Sizes.pad0 },
            };

            public static Dictionary<Type, Size> sizes1 = new Dictionary<Type, Size>
            {

                  { typeof(GroupBox),  Size.Empty },
                  {typeof(TextBox), Style.Sizes.T1wideOLD },
                  {typeof(Button), Style.Sizes.btnTot },
                  {typeof(ComboBox), Style.Sizes.T1wideOLD },
                  {typeof(Label), Style.Sizes.T1slim },
                  {typeof(RadioButton), Style.Sizes.T1slim },
                  {typeof(NumericUpDown), Style.Sizes.T1wideOLD }
            };

            public static Dictionary<Type, Color> bgs1 = new Dictionary<Type, Color>
            {

                  { typeof(GroupBox), Color.Aquamarine },
                  {typeof(TextBox), Color.BlueViolet },
                  {typeof(Button),  Color.Red },
                  {typeof(ComboBox), Color.Plum },
                  {typeof(Label), Color.Teal },
                  {typeof(RadioButton), Color.Tomato },
                  {typeof(NumericUpDown), Color.Turquoise }

            };
            public static Dictionary<Type, DockStyle> docks1 = new Dictionary<Type, DockStyle>
            {
                  { typeof(GroupBox), DockStyle.Fill },
                  {typeof(TextBox), DockStyle.Fill },
                  {typeof(Button),  DockStyle.Fill },
                  {typeof(ComboBox), DockStyle.Fill },
                  {typeof(Label), DockStyle.Fill },
                  {typeof(RadioButton), DockStyle.Fill },
                  {typeof(NumericUpDown), DockStyle.Fill }

            };

            /// <summary>
            /// ///Stil Zuweisen
            /// </summary>
            public static TEStyle S1 = new TEStyle(false);
            public Font font { get; protected set; }
            public Dictionary<Type, Padding> mags { get; protected set; }
            public Dictionary<Type, Padding> pads { get; protected set; }
            public Dictionary<Type, Color> bgs { get; protected set; }
            public Dictionary<Type, Size> sizes { get; protected set; }
            public Dictionary<Type, DockStyle> docks { get; protected set; }
            public TEStyle(bool taint)
            {
                  this.taint = taint;
                  mags = mags1;
                  pads = pads1; bgs = bgs1; sizes = sizes1; docks = docks1;
                  font = font1;
                  test();
            }
            private void test()
            {
                  test(bgs); test(sizes); test(pads); test(mags); test(docks);
            }
            /// <summary>
            /// Throws on the first required type missing from dic, so an incomplete table fails as
            /// soon as a TEStyle is built, which for S1 is static initialisation.
            /// </summary>
            public void test<T>(Dictionary<Type, T> dic)
            {
                  foreach (var t in Types)
                        if (!dic.ContainsKey(t)) throw new Exception();
            }
            /// <summary>
            /// Returns the value of the first key, in enumeration order, that the control's type
            /// strictly derives from. IsSubclassOf is false for a type compared with itself, so an
            /// instance of exactly a key's type does not match that key, and finding no match
            /// throws. For example, a FixLbl resolves to Label and a BtnOK to Button.
            /// </summary>
            public static T find<T>(Control c, Dictionary<Type, T> dic)
            {
                  var t = c.GetType();
                  foreach (var tn in dic.Keys) if (t.IsSubclassOf(tn)) return dic[tn];
                  throw new Exception();
            }
            public Padding getPad(Control c) => find(c, pads);
            public Padding getmgn(Control c) => find(c, mags);
            public Size getSize(Control c) => find(c, sizes);
            public Color getBG(Control c) => find(c, bgs);
            public DockStyle getDock(Control c) => find(c, docks);

            public void setSize(Control c) { c.Size = getSize(c); }
            public void setPad(Control c) { c.Padding = getPad(c); }
            public void setMgn(Control c) { c.Margin = getmgn(c); }
            public void setDock(Control c) { c.Dock = getDock(c); }
            public void setBG(Control c) { c.BackColor = getBG(c); }

            /// <summary>
            /// Keyed by exact runtime type. True makes a container's children list-style
            /// (treatCtlLst), false makes them table-style (treatCtlTbl), and unlisted types keep
            /// the caller's default.
            /// </summary>
            public static Dictionary<Type, bool> fixd = new Dictionary<Type, bool>
            {
                  {typeof(gbLstFltNumLin), true },
                  {typeof(panelOKCancel), false },

            };

            /// <summary>
            /// Chooses which of the three walkers handles c from its exact type: one for true, one
            /// for false, and the default when the type is not listed.
            /// </summary>
            private static void disp(Control c, Action<Control> cdef, Action<Control> ctrue, Action<Control> cfals)
            {
                  Type t = c.GetType();
                  if (fixd.ContainsKey(t))
                  {
                        if (fixd[t]) ctrue(c);
                        else cfals(c);
                  }
                  else cdef(c);
            }

            /// <summary>
            /// List-style: a doLayout control gets its fixed per-type size plus margin and padding,
            /// and a doChildren control passes each child on, list-style by default.
            /// </summary>
            private void treatCtlLst(Control cm)
            {
                  if (cm is doLayout) { setSize(cm); setAny(cm); }
                  if (cm is doChildren)
                        foreach (Control c in cm.Controls)
                              disp(c, treatCtlLst, treatCtlLst, treatCtlTbl);
            }

            /// <summary>
            /// Table-style: a doLayout control is docked to fill its cell instead of being sized,
            /// then gets margin and padding; children default to table-style.
            /// </summary>
            private void treatCtlTbl(Control cm)
            {
                  if (cm is doLayout) { setDock(cm); setAny(cm); }
                  if (cm is doChildren)
                        foreach (Control c in cm.Controls)
                              disp(c, treatCtlTbl, treatCtlLst, treatCtlTbl);
            }

            /// <summary>
            /// Root walk that styles nothing on cm itself. For the getDia dialog, the myLst panel
            /// stays on this path. gbLstFltNumLin switches its label, combo and up-down children to
            /// list-style sizes: Label gets T1slim and the other two get T1wideOLD. panelOKCancel
            /// switches its buttons to Fill docking.
            /// </summary>
            public void treatCtl(Control cm)
            {
                  if (cm is doChildren)
                        foreach (Control c in cm.Controls)
                              disp(c, treatCtl, treatCtlLst, treatCtlTbl);

            }

            public void treatFrm(Form o)
            {
                  // The font is set before the walk; children that keep their default font take it
                  // from the form.
                  o.Font = font;
                  treatCtl(o);
            }
            private void setAny(Control o)
            {
                  // Margin and padding are always applied; the background is applied only when
                  // taint is set.
                  setMgn(o); setPad(o); if (taint) setBG(o);
            }

      }
}
