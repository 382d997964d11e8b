/*
 * Keeps rows whose text in the given culture yields at least one entry from the spell checker's
 * CheckLine; BulkFilterSpelling passes the target culture.
 */
using Telvinia.Data.Base;
using Telvinia.Data.SpellCheck;
using System.Data;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
  public class FilterSpelling : IFilter
  {
    private readonly Cul cul;
    private readonly SpellCheckIF spell;

    public FilterSpelling(Cul cul, SpellCheckIF spellcheck)
    {
      this.cul = cul;
      this.spell = spellcheck;
    }

    public override bool lineDelegate(DataRow row)
    {
      return spell.CheckLine(row.getTxtTT(cul)).Count > 0;
    }
  }
}
