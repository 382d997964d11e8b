/*
 * Compares each row against the loaded translation memory. A memory entry counts as a match when
 * its source's DistQGrams score against the row source is at least opts.Threshold. The row's
 * target is then compared with that entry's target. ApplyFilter copies the loaded memory into qtm
 * before any per-row check, and lineDelegate depends on that. Casing and FilterSpecial normalise
 * both sides the same way.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Telvinia.TE.DataSource
{
  public class FilterNoTranslationMemoryMatch : IFilter
  {
    /// <summary>
    /// These are the characters removed from targets when opts.FilterSpecial is set: line breaks,
    /// some punctuation, symbols and the digits 0 to 9.
    /// </summary>
    private static readonly List<char> special = "\r\n/\\.,:;-=*+0123456789".ToList();
    private readonly CulPair cp;
    private readonly TranslationMemoryIF tm;
    private readonly bool invert;
    private readonly FilterTMopts opts;
    private readonly string prj;
    private readonly bool useCulOnly;
    private TMRawCacheIF qtm;

    public FilterNoTranslationMemoryMatch(CulPair cp, bool useCulonly,
      TranslationMemoryIF tm, FilterTMopts opts, bool invert, string prj)
    {
      this.cp = cp;
      this.tm = tm;
      this.useCulOnly = useCulonly;
      this.opts = opts;
      this.invert = invert;
      this.prj = prj;
    }

    public override List<DataRow> ApplyFilter(PrgSinkIF ps, List<DataRow> rowstofilter)
    {
      qtm = tm.LoadedTM;
      return base.ApplyFilter(ps, rowstofilter);
    }

    public string FilterSpecial(string text)
    {
      var sb = new System.Text.StringBuilder();
      foreach (var ch in text)
        if (!special.Contains(ch))
          sb.Append(ch);
      return sb.ToString();
    }

    public TxtPair FilterSpecial(TxtPair tp)
    {
      // Only the target is stripped. The source stays intact for the q-gram comparison.
      if (!opts.FilterSpecial) return tp;
      return new TxtPair(tp.Src, this.FilterSpecial(tp.Tgt));
    }

    public TxtPair Casing(TxtPair tp)
    {
      return opts.caseSens ? tp : tp.toLower(cp);
    }

    /// <summary>
    /// There are three outcomes. An equal target in a matching entry returns invert at once.
    /// Matches without an equal target return !invert. No matching entry at all returns false
    /// whatever invert is.
    /// </summary>
    public override bool lineDelegate(DataRow row)
    {
      var src = Casing(row.getTxtsFT(cp));
      src = FilterSpecial(src);
      bool found = false;
      foreach (var tmrow in qtm.Rows)
      {
        // Memory entries whose source is empty or whitespace-only are skipped.
        if (!tmrow.TxtPair.Src.exIsNullOrWS())
        {
          var tmsrc = opts.caseSens ? tmrow.TxtPair : tmrow.TxtPair.toLower(cp);
          if (src.Src.DistQGrams(tmsrc.Src) >= opts.Threshold)
          {
            found = true;
            tmsrc = FilterSpecial(tmsrc);
            if (src.Tgt.Equals(tmsrc.Tgt))
            {
              return found && invert;
            }
          }
        }
      }
      if (found)
        return !invert;
      return false;
    }
  }
}
