/*
 * Extension helpers on a session: they clear the session's task and give it dummy rights, read its
 * data source as a database source, and list the data source's cultures that the licence allows.
 */
namespace Telvinia.Data.Base
{
    public static class ExSession
    {
        public static void SetDummyTaskRights(this Telvinia.Data.Base.SessionIF s)
        {
            s.CurrentTask = null;
            s.TaskRights = TaskRights.getDummy();
        }

        public static Telvinia.Data.Base.DSDBIF getDSDB(this Telvinia.Data.Base.SessionIF s)
        {
            // Returns null when the data source is not a DSDBIF.
            return s.DS as DSDBIF;
        }

        /// <summary>
        /// The cultures of the data source the licence covers for its application type (all with licOverride).
        /// </summary>
        public static System.Collections.Generic.List<Cul> GetLicensedCultures(this Telvinia.Data.Base.SessionIF s, bool licOverride)
        {
            return GetLicensedCultures(s.DS, licOverride);
        }

        public static System.Collections.Generic.List<Cul> GetLicensedCultures(DSIF ds, bool licOverride)
        {
            var res = new System.Collections.Generic.List<Cul>();
            // Every culture counts when licOverride is set or the application type is Descriptor;
            // otherwise each culture's Eff value must pass the licence check for the application
            // type. The result keeps the order of the culture collection.
            foreach (CultureEntry ce in ds.CulCol.getAllCuls())
                if (licOverride || ds.ApplicationType == ApplicationType.Descriptor || Telvinia.TE.LicenseCheck.LicData.I.IsValid(ds.ApplicationType, ce.Eff))
                    res.Add(ce.Eff);
            return res;
        }
    }
}
