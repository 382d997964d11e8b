/*
 * Read-only snapshot of the display highlight settings: whether length checking is on, its mode
 * and the highlight percent. IniSectionDisplay.Highlighting builds a new one on every read.
 */
using Telvinia.Component;
namespace Telvinia.Data.Base
{
  public class  Highlighting
  {
    public Highlighting(bool hl, HighlightMode hlm,
      int hlPrc) {
      this.lengthcheck = hl;
      this.lengthcheckMode = hlm;
      this.highlightPercent = hlPrc;
    }

    public bool lengthcheck { get; private set; }
    public HighlightMode lengthcheckMode { get; private set; }
    public int highlightPercent { get; private set; }
  }
}
