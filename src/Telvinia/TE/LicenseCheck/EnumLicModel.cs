/*
 * Names the licence models; none is first, so it is the default.
 */
namespace Telvinia.TE.LicenseCheck
{
  public enum EnumLicModel { none, LicenseFile, MatrixDongleUSB, MatrixDongleLPT, Rockey4DongleUSB, NetRockey4NdUSB, Rockey4DongleUSBServer };
}
