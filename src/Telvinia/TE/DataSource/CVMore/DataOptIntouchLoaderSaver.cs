/*
 * Loads these project settings from JSON and saves part of them. FromJSON checks the type string
 * and version 1.0, then reads the culture pair, four database property sets, the base values, the
 * strike list file names and the Galaxies array; each galaxy is built relative to the root folder.
 * toJSON writes only the project folder, both cultures and the strike list, so the other values
 * are not written.
 */
using static Telvinia.Data.Base.ExtJ;
using static Telvinia.TE.DataSource.CVMore.ExDBProperties;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    public class DataOptIntouchLoaderSaver :
       JSONLoaderSaverMultiGal<OptDataIntouch>
    {
        public override OptDataIntouch FromJSON(JObj j, string json)
        {
            var typVer = getCheckedTypVer(j, "Optima Intouch", 1d);
            var type = typVer.Item1;
            var version = typVer.Item2;
            var csp = j.ToJSONCulPair();
            var dbs = fromJSONDBPVtrProKurzAccess(j, csp);
            var dbV = dbs.Item1;
            var dbP = dbs.Item2;
            var dbK = dbs.Item3;
            var dbA = dbs.Item4;
            // If the first database set or its props is missing, 99999 takes the place of
            // KundenNummer and ProjektNummer is null.
            var others = fromJSONBase(j, json, dbV?.props?.KundenNummer ?? 99999,
            dbV?.props?.ProjektNummer);
            var root = others.Item1;
            var fOLL = others.Item2;
            var fOLLKunde = others.Item3;
            var absPath = others.Item4;
            var basePath = others.Item5;
            var fOLLOpt = j.getJStrOrSubs("Streichliste", "Streichliste");
            // This second strike list may be absent from the JSON.
            var fOLLOptKunde = j.getJStrOrNull("Streichliste Kunde");
            var gals = j.getArr<OptDataGalIntouchIF, JObj>(p => OptDataGalIntouch.FromJson(p, root), "Galaxies");
            return new OptDataIntouch(
            type, version, fOLL, fOLLKunde, root, csp, dbA, absPath, dbV, dbP, dbK, fOLLOpt,
            fOLLOptKunde, basePath, gals);
        }

        public override JObj toJSON(OptDataIntouch d)
        {
            var j = new JObj();

            j.Add("Projektordner", d.Fld);

            j.Add("QuellCulture", d.Culs.Src);
            j.Add("ZielCulture", d.Culs.Tgt);
            j.Add("Streichliste", d.SheetListFileTelvinia);

            return j;
        }
    }

}
