/*
 * Reads and holds the settings of an RDL project stored as JSON. FromJSON checks for type "RDL
 * Report" at version 1, then reads the culture pair, the base fields, database settings under
 * "Datenbank" and file names under "Dateinamen". DataRDL turns each file name into a JSON project
 * file entry and a matching DataRDLSingle. toJSON writes only the project folder and the two
 * cultures.
 */
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class DataRDLLoaderSaver : JSONLoaderSaverAbsAng<DataRDL>
    {
        public override DataRDL FromJSON(JObj j, string json)
        {
            // Returns the stored type and version, checked against "RDL Report" and 1.
            var (sTyp, dVer) = getCheckedTypVer(j, "RDL Report", 1d);

            var cp = j.ToJSONCulPair();

            getCheckedTypVer(j, "RDL Report", 1d);

            var (fld, zeroVar, checksOn, d, msg) 
                = fromJSONBase(j, json);

            var (dbProps, dba) = ExDBProperties.fromJSONDBPropsAccess(j, cp, "Datenbank");

            return new DataRDL(sTyp, dVer, dba, cp, dbProps,
                fld, j.getArrStr("Dateinamen"), checksOn);
        }

        public override JObj toJSON(DataRDL d)
        {
            var j = new JObj();

            j.Add("Projektordner", d.Fld);

            j.Add("QuellCulture", d.Culs.Src);
            j.Add("ZielCulture", d.Culs.Tgt);

            return j;
        }
    }

    public class DataRDL : DataAngSimple
    {
        public DataRDL(string typ, double ver, DBAccess dba, CulPair cp, DBPropertiesEx dbp,
            string fld, IEnumerable<string> fns, bool allowDBDrops)
            : base(typ, ver, dba, cp, dbp, fld, null,
                  ext: FileExtEnum.NONE, tm: null, klk: null,
                  allowDBDrops: allowDBDrops)
        {
            // ProjektFiles and SingleSources come from the same names in the same order, so index
            // i refers to the same file in both.
            ProjektFiles = fns.Select(p => ProjektFilesVV.PartDSingleF(FileExtEnum.json, Fld, p)).ToList();

            SingleSources = fns.Select(p => new DataRDLSingle(Culs, Fld, p)).ToList();
        }

        /// <summary>
        /// Full paths of the project files, in file-name order.
        /// </summary>
        public override List<string> Files02 => ProjektFiles.Select(p => p.teifull).ToList();

        public List<ProjektFilesVV> ProjektFiles { get; }


        public List<DataRDLSingle> SingleSources { get; }


        /// <summary>
        /// Pairs the folder with the Files02 list.
        /// </summary>
        public List<(string fld, List<string> fns)> getRestoreData() 
            => (Fld, Files02).exToList();
    }

    public class DataRDLSingle
    {
        public DataRDLSingle(CulPair cp, string fld, string fn)
        {
            Culs = cp;
            Fld = fld;
            // Each single source points at the .json project file for its name inside Fld.
            ProjektFile = ProjektFilesVV.PartDSingleF(Component.FileExtEnum.json, Fld, fn);
        }

        public string Fld { get; }
        public CulPair Culs { get; }
        public ProjektFilesVV ProjektFile { get; }

    }
}
