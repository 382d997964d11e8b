/*
 * A panel of four match checkboxes whose state is read and written as one SearchExtraSettings, in
 * the order case, whole cell, whole word, backward.
 */
using System.Windows.Forms;
using Telvinia.TE.Components.Search;
using System.Diagnostics.CodeAnalysis;

namespace Telvinia.UIForms.TE {
  [SuppressMessage ("dcnetcop.scompcheck", "COM1")]
  public partial class ucSearchOptions : UserControl {

    public ucSearchOptions () {
      InitializeComponent ();
    }

    public SearchExtraSettings Opts { get {
        return new SearchExtraSettings (Case, Cell, Word, Back);
      }
      set {
        cbMatchCase.Checked = value.matchCase;
        cbMatchWholeCell.Checked = value.wholeCell;
        cbMatchWholeWord.Checked = value.wholeWord;
        cbBackward.Checked = value.backward;
      }
    }
    public bool Case { get { return cbMatchCase.Checked; } }
    public bool Cell { get { return cbMatchWholeCell.Checked; } }
    public bool Word { get { return cbMatchWholeWord.Checked; } }
    public bool Back { get { return cbBackward.Checked; } }
    public bool AllowBack { get { return cbBackward.Enabled; } set { cbBackward.Enabled = value; } }
    /// <summary>
    /// True unless backward is both allowed and checked; with AllowBack false, a checked Back still
    /// gives true.
    /// </summary>
    public bool SearchDown { get { return !AllowBack || !Back; } }

  }


}
