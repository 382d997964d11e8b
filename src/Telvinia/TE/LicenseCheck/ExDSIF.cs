/*
 * Extension that reports whether a data source is licensed for its application type and target
 * culture; Descriptor sources return true without consulting LicData.
 */
namespace Telvinia.TE.LicenseCheck
{
    public static class ExDSIF
    {
        public static bool IsDataSourceLicensed(this Telvinia.Data.Base.DSIF ds)
        {
            if (ds.ApplicationType == ApplicationType.Descriptor)
                return true;
            return LicData.I.IsValid(ds.ApplicationType, ds.EffTgtCul);
        }


    }
}
