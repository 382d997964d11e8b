/*
 * Builds database property sets from a JSON configuration object. fromJSONDBPropsAccess reads one
 * named section into a DBPropertiesEx plus its DBAccess. fromJSONDBPVtrProKurzAccess chains three
 * sections: "Datenbank Pro" takes its defaults from the "Datenbank Vtr" result, and "Datenbank
 * Kürzen" takes its defaults from the "Datenbank Pro" result. Each name comes from the section's
 * "Name" string or is formatted from the art prefix, project number, org name, Projektierung and
 * target language.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;

namespace Telvinia.TE.DataSource.CVMore
{
    public static class ExDBProperties
    {
        public static (DBPropertiesEx DBProp, DBAccess DBAccess) fromJSONDBPropsAccess(JObj j, CulPair cp, string dbPrp)
        {
            // A null j or a missing section yields (null, null), so callers must allow for a null
            // DBPropertiesEx.
            JObj dbJ = j?.getJObjOrNull(dbPrp);
            if (dbJ == null)
                return (null, null);

            DBAccess dbac = DBAccess.fromJSON(dbJ);
            DBProperties2 eigenschaften = DBProperties2.fromJSONDBP(dbJ?.getJObj("Eigenschaften"), cp.Tgt.ToString(), false, "Anfrage", null);

            // A null Art gives "VTR" here, and an unrecognised Art throws.
            var prefix = getPrjArtName(eigenschaften.Art, "VTR");

            return (new DBPropertiesEx(
                dbJ.getJStrOrSubs("Name", S.exFmt("{0}_{1} {2} {3} {4}{5}", prefix, eigenschaften.ProjektNummer, eigenschaften.OrgName, eigenschaften.Projektierung, cp.Tgt.LngStr, null))
                , eigenschaften), dbac);
        }
        public static (DBPropertiesEx DBPropVertrieb, DBPropertiesEx DBPropProduktion, DBPropertiesEx DBPropKuerzen, DBAccess DBAccess) fromJSONDBPVtrProKurzAccess(JObj j, CulPair cp)
        {
            // If the "Datenbank Vtr" section is absent, DBPropVertrieb is null and the production
            // properties are read with no template.
            var (DBPropVertrieb, DBAccess) = fromJSONDBPropsAccess(j, cp, "Datenbank Vtr");

            JObj DBJProduktion = j.getJObj("Datenbank Pro");
            JObj DBJKuerzen = j.getJObj("Datenbank Kürzen");

            // Passing true makes the project number required for the production section.
            var eigenschaftenProduktion = fromJSONDBPropsAccessReplaced(DBPropVertrieb?.props as DBProperties2, DBJProduktion, true);
            var dbNameProduktion = getDBName(DBJProduktion, eigenschaftenProduktion, cp, null);

            // The Kürzen section is built on the production result, so its values come from
            // production first and only indirectly from Vtr.
            var eigenschaftenKuerzen = fromJSONDBPropsAccessReplaced(eigenschaftenProduktion, DBJKuerzen, false);
            var DBPropKuerz = new DBPropertiesEx(getDBName(DBJKuerzen, eigenschaftenKuerzen, cp, " zu Kürzen"), eigenschaftenKuerzen);



            return (DBPropVertrieb, new DBPropertiesEx(dbNameProduktion, eigenschaftenProduktion), DBPropKuerz, DBAccess);
        }

        /// <summary>
        /// The default name uses "PRO" as the fallback prefix when Art is null, and appends the
        /// suffix, which is null for production and " zu Kürzen" for the Kürzen set.
        /// </summary>
        public static string getDBName(JObj dbj, DBProperties2 dbp, CulPair cp, string suffix)
            => dbj.getJStrOrSubs("Name", S.exFmt("{0}_{1} {2} {3} {4}{5}", getPrjArtName(dbp.Art, "PRO"), dbp.ProjektNummer, dbp.OrgName, dbp.Projektierung, cp.Tgt.LngStr, suffix).Trim());
        /// <summary>
        /// Maps Art case-sensitively: null gives def, "Anfrage" or "Vertrieb" gives "VTR",
        /// "Produktion" gives "PRO", and any other value throws ExcJSONValue.
        /// </summary>
        public static string getPrjArtName(string art, string def)
        {
            string prefix = art == null ? def
                : art == "Anfrage" || art == "Vertrieb" ? "VTR"
                : art == "Produktion" ? "PRO" : null;
            if (prefix == null)
                throw new ExcJSONValue("Art", art);
            return prefix;
        }
        /// <summary>
        /// The template's Sprachen and ProjektNummer go into the read. The result is then returned
        /// as is when there is no template. Otherwise a negative KundenNummer and a null OrgName or
        /// Projektierung are copied from the template.
        /// </summary>
        public static DBProperties2 fromJSONDBPropsAccessReplaced(DBProperties2 dbpVorlage, JObj dbj, bool reqPrjNo)
        {
            var r = DBProperties2.fromJSONDBP(dbj.getJObj("Eigenschaften"), dbpVorlage?.Sprachen, reqPrjNo, "Produktion", dbpVorlage?.ProjektNummer);
            if (dbpVorlage == null)
                return r;
            if (r.KundenNummer < 0)
                r.KundenNummer = dbpVorlage.KundenNummer;
            if (r.OrgName == null)
                r.OrgName = dbpVorlage.OrgName;
            if (r.Projektierung == null)
                r.Projektierung = dbpVorlage.Projektierung;
            return r;
        }
    }
}
