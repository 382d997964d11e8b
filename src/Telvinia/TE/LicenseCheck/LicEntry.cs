/*
 * Holds one licence entry: its section, key identifier, validity and source.
 */
using Telvinia.Component;

namespace Telvinia.TE.LicenseCheck
{
  public class LicEntry
  {
    public LicEntry(EnumLicSection lp, string id, bool v)
      : this(long.MinValue, lp, id, v)
    {
    }

    public LicEntry(long dongleID, EnumLicSection lp, string id, bool v)
    {
      // long.MinValue, passed by the three-argument constructor, marks a file entry and becomes
      // "LicFile".
      DongleID = dongleID == long.MinValue ? "LicFile" : dongleID.ToString();
      LicPart = lp;
      KeyIdent = id;
      Valid = v;
    }

    public string DongleID { get; }
    public bool Valid { get; }
    public EnumLicSection LicPart { get; }
    public string KeyIdent { get; }
  }
}
