/*
 * Keeps rows whose content type reports tags and whose raw source yields at least one tag from
 * StringOpsXML.GetTags. hasTags is checked first, so tagless types skip the parse.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
  public class FilterXMLTagHasTag : IFilter
  {
    public CulPair cp { get; private set; }

    public FilterXMLTagHasTag(CulPair cp)
    {
      this.cp = cp;
    }

    public override bool lineDelegate(DataRow row)
    {
      var ct = row.getCT();
      return ct.hasTags() &&
          StringOpsXML.GetTags(ct, row.getTxtRaw(cp.Src)).Count > 0;
    }
  }
}
