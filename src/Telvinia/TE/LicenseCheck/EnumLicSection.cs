/*
 * Names the licence file sections; LicenseFile reads every one except None.
 */
namespace Telvinia.TE.LicenseCheck
{
  public enum EnumLicSection { None, Name, Lang, Format, PrgStyle, Server }
}
