/*
 * Keeps rows whose text in one culture has an uppercase share of its letters at or above Ratio.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public class FilterUppercase : IFilter
  {
    private readonly Cul cul;

    public double Ratio { get; private set; }

    public FilterUppercase(Cul cul, double ratio)
    {
      this.cul = cul;
      this.Ratio = ratio;
    }

    public override bool lineDelegate(DataRow row)
    {
      var text = row.getTxtTT(cul);
      int upp = 0, nupp = 0;
      foreach (char ch in text)
      {
        if (ch.exIsLetter())
          if (ch.exIsUP())
            upp++;
          else
            nupp++;
      }
      // For "ABc", upp is 2 and all is 3, giving 0.67, so the row is kept when Ratio is at most
      // 0.67. A text without letters is never kept, which also avoids dividing by zero.
      int all = upp + nupp;
      return all > 0 && (((double)upp) / (double)all) >= Ratio;
    }
  }
}
