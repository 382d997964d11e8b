/*
 * Orders terms for sorting according to the CompareMethod field. Descending modes swap the
 * arguments, and unknown modes sort text ascending.
 */
using System;
using System.Collections.Generic;


namespace Telvinia.Data.Base {
  public class TermComparerOLD : IComparer<TrmIF> {
    public CompareMethods CompareMethod;

    public int Compare(TrmIF x, TrmIF y) {
      switch (this.CompareMethod) {
        case CompareMethods.TextAscending:
          return this.CompareByText(x, y);
        case CompareMethods.TextDescending:
          return this.CompareByText(y, x);
        case CompareMethods.FrequencyAscending:
          return this.CompareByFrequency(x, y);
        case CompareMethods.FrequencyDescending:
          return this.CompareByFrequency(y, x);
        default:
          return this.CompareByText(x, y);
      }
    }

    /// <summary>
    /// Equal frequencies fall back to text order, so ties are still ordered.
    /// </summary>
    public int CompareByFrequency(TrmIF x, TrmIF y) {
      if (x.Frequency == y.Frequency) return this.CompareByText(x, y);
      return x.Frequency.CompareTo(y.Frequency);
    }

    /// <summary>
    /// Equal text orders by CreateDate, and the same instance returns 0. When culture-aware
    /// String.Compare calls two different texts equal, an ordinal comparison breaks the tie.
    /// </summary>
    public int CompareByText(TrmIF x, TrmIF y) {
      if (x.Txt.Equals(y.Txt)) {
        if ((Object)x == (Object)y) return 0;
        return x.CreateDate.CompareTo(y.CreateDate);
      }
      int c;
      if ( (c = String.Compare(x.Txt, y.Txt)) == 0 ) {
        return String.CompareOrdinal(x.Txt, y.Txt);
      }
      return c;
    }
  }
}
