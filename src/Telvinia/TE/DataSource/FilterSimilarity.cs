/*
 * Keeps rows that fail a SimilarityFilter check between source and target. The constructor builds
 * the SimilarityFilter from the culture pair, the ASCII flag and the character or string lists. It
 * is exposed as SimFilter so BulkFilterPunkt can read its settings back into the dialog;
 * lineDelegate picks the check by type.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace Telvinia.TE.DataSource
{
  public class FilterSimilarity : IFilter
  {
    private readonly SimilarityType type;
    private readonly List<char> chars;
    private readonly List<string> strings;
    private readonly CulPair cp;

    public FilterSimilarity(SimilarityType type, List<char> chars, List<string> strings, CulPair cp, bool useascii)
    {
      this.type = type;
      this.chars = chars;
      this.strings = strings;
      this.cp = cp;
      SimFilter = new SimilarityFilter(cp, useascii, chars, strings);
      SimFilter.Characters = chars;
      SimFilter.Strings = strings;
    }
    public SimilarityFilter SimFilter { get; private set; }

    public override bool lineDelegate(DataRow row)
    {
      var src = row.getTxtsTT(cp);
      switch (type)
      {
        // Each check result is negated, so a row is kept when the check returns false.
        case SimilarityType.Digits:
          return !SimFilter.CheckDigits(src.Src, src.Tgt);

        case SimilarityType.Characters:
          return !SimFilter.CheckCharacters(src.Src, src.Tgt);

        case SimilarityType.Strings:
          return !SimFilter.CheckStrings(src.Src, src.Tgt);
      }
      // This is reached only for a type outside the three cases above.
      throw new InvalidEnumArgumentException("type", (int)type, typeof(SimilarityType));
    }
  }
}
