/*
 * Keeps rows whose content type has tags and whose raw source and target texts fail
 * StringOpsXML.exTagsMatch; rows of tagless content types are never kept.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public class FilterXMLTagsMismatch : IFilter
  {
    public CulPair cp { get; private set; }

    public FilterXMLTagsMismatch(CulPair cp)
    {
      this.cp = cp;
    }

    public override bool lineDelegate(DataRow row)
    {
      var ct = row.getCT();
      return ct.hasTags() && !StringOpsXML.exTagsMatch(ct, row.getTxtsRaw(cp));
    }
  }
}
