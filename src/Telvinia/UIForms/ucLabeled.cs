/*
 * Pairs a label with a value control in a filled panel; Filler chooses which of the two stretches,
 * and Font and Text are routed to the label.
 */
namespace Telvinia.UIForms {
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using Component;

  public abstract class ucLabeled<T>: ucFillPanel
    where T: Control
  {
    private readonly bool stretchlabel;
    public Control Filler => stretchlabel ? lbl : ValCtl;

    public string LTxt {
      get => lbl.Text;
      set => lbl.Text = value;
    }

    public override Font Font {
      get => lbl.Font;
      set => lbl.Font = value;
    }
    public override string Text {
      get => LTxt;
      set => LTxt = value;
    }

    /// <summary>
    /// Without a size, the panel uses Style.Sizes.DBLTot.
    /// </summary>
    public ucLabeled(T c,string txt,bool rgt=false,bool stretchlabel=true) : this(c,Style.Sizes.DBLTot,txt,rgt,stretchlabel) {}
    public ucLabeled(T c,Size s,string txt,bool rgt=false,bool stretchlabel=true) : base(true) {
      var vl=new List< Control >() {
        (lbl=new ucLbl(txt,rgt))
      };
      // stretchlabel and ValCtl must be set before Fill, since Filler reads both.
      this.stretchlabel=stretchlabel;
      vl.Add(ValCtl=c);
      lo.Fill(Filler,s,vl.ToArray());
    }
    public T ValCtl { get; private set; }
    public ucLbl lbl { get; private set; }
  }

  public class ucLB : ListBox
  {
    /// <summary>
    /// List box with the shared style font, margin and size.
    /// </summary>
    public ucLB() {
      Font=Style.Fonts.f;
      Margin=Style.Sizes.mgnlb;
      Size=Style.Sizes.lbPrt;
    }
  }
}
