/*
 * TagWSXml holds two strings, Bef and Aft, placed before and after the placeholder in ToString.
 * BelnerenXWS orders such values by Bef first, then Aft, via its shared ASC instance.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
  public class TagWSXml
  {
    public override string ToString()
    {
      return "{0}<PLACEHOLDER>{1}".exFmt(Bef, Aft); 
    }
    /// <summary>
    /// Each read builds a new instance, so changing one result never alters a later EMPTY.
    /// </summary>
    public static TagWSXml EMPTY { get { return new TagWSXml("", ""); } }
    public TagWSXml(string bef, string aft)
    {
      Bef = bef;
      Aft = aft;
    }

    public string Bef { get; internal set; }
    public string Aft { get; internal set; }

    public bool IsEmpty { get { return Bef.exIsNullOrEmpty() && Aft.exIsNullOrEmpty(); } }
  }

  public class BelnerenXWS : BelnerenAbsInvertibleCls<TagWSXml>
  {
    /// <summary>
    /// The private constructor leaves the static ASC as the only instance code outside can use.
    /// </summary>
    private BelnerenXWS() : base(true) { }
    int belnerenBef(TagWSXml x, TagWSXml y) { return BelnerenStr.A.Compare(x.Bef,y.Bef); }
    int belnerenAft(TagWSXml x, TagWSXml y) { return BelnerenStr.A.Compare(x.Aft, y.Aft); }

    public override int belneren(TagWSXml x, TagWSXml y)
    {
      return belnerenPrp(new List<Func<TagWSXml, TagWSXml, int>> {belnerenBef, belnerenAft }, x, y);
    }//belneren
    public static BelnerenXWS ASC = new BelnerenXWS();
  }//cls
}//ns
