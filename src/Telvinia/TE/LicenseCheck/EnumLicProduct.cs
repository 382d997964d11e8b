/*
 * Names the licensed products, each with a fixed 64-bit code.
 */
namespace Telvinia.TE.LicenseCheck
{
  public enum EnumLicProduct : ulong {
    dte = 0x64746500,
    te3 = 0x74653300,
    tee3 = 0x74656533
  }
}
