/*
 * Describes translation data sources and moves script text between a database table, documents and
 * text files. Abstract bases hold three database property sets (Vtr, Pro, Kürzen) and a list of
 * projects. Two loader/saver classes build DataWCF and DataBelvotor from JSON and write a few
 * fields back. EICsToBelvotor reads matching rows of tblDyn_Script into a DocBelvotor and writes
 * edited scripts back by object id. CVBelvotorToTextFiles runs that extraction and stores each
 * script as its own .cs file, plus one combined file beside the database.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

using System;
using System.Data;
using System.IO;
using System.Linq;

using static Telvinia.Data.Base.ExtJ;
using static System.Data.OleDb.OleDbType;
using System.Data.OleDb;
using Telvinia.Component;

using static Telvinia.Component.FileAggregatorSingleFile;
using System.Text;

namespace Telvinia.TE.DataSource.CVMore
{

    /// <summary>
    /// Keeps three separate database property sets, passed in by the constructor, and exposes each
    /// set's props and Name through matching properties.
    /// </summary>
    public abstract class DataAngBaseVtrProKurz : DataAngBase
    {
        public abstract AngebotTextGroups FileGroupsVtr { get; }
        public abstract AngebotTextGroups FileGroupsPRO { get; }
        public abstract AngebotTextGroups FileGroupsPROKurz { get; }
        public abstract AngebotExtraGroups Extras { get; }

        /// <summary>
        /// Each of these returns (name, list of strings) pairs for restoring data from the matching
        /// database; subclasses decide the content.
        /// </summary>
        public abstract List<(string, List<string>)> getRestoreDataVTR();
        public abstract List<(string, List<string>)> getRestoreDataPRO();
        public abstract List<(string, List<string>)> getRestoreDataPROKurz();

        public DataAngBaseVtrProKurz
            (
                  string typ
                , double v
                , string fld
                , DBAccess dba
                , DBPropertiesEx dbpvtr
                , DBPropertiesEx dbppro
                , DBPropertiesEx dbpkurz
                , string tm
                , string klk
                , CulPair cp
                , bool showMB
                , bool allowDBDrops
            ) : base(typ, v, fld, dba, tm, klk, cp, showMB, allowDBDrops)
        {
            dbpVtrEx = dbpvtr;
            dbpProEx = dbppro;
            dbpKurzEx = dbpkurz;
        }

        public DBPropertiesEx dbpVtrEx { get; }
        public DBPropertiesIF dbpVTR => dbpVtrEx.props;
        public string DBVtr => dbpVtrEx.Name;

        public DBPropertiesEx dbpProEx { get; }
        public DBPropertiesIF dbpPRO => dbpProEx.props;
        public string DBPro => dbpProEx.Name;

        public DBPropertiesEx dbpKurzEx { get; }
        public DBPropertiesIF dbpKurz => dbpKurzEx.props;
        public string DBkurz => dbpKurzEx.Name;

        /// <summary>
        /// A new list is built on every read, pairing a display label with each property set in the
        /// fixed order Vtr, Pro, Kürzen.
        /// </summary>
        public override List<(string, DBPropertiesEx)> DbPropss => new List<(string, DBPropertiesEx)>
        {
              ("Datenbank Vtr", dbpVtrEx)
            , ("Datenbank Pro", dbpProEx)
            , ("Datenbank Kürzen", dbpKurzEx)
        };
    }

    public abstract class AngebotDataBase2<P, F> : DataAngBaseVtrProKurz where P : DataGalIF where F : FldsBase
    {
        public List<P> Prjs { get; }

        /// <summary>
        /// Column headers come from each project's RefName in list order, and a new
        /// AngebotGroupCols is built on every access.
        /// </summary>
        public AngebotGroupCols Cols => new AngebotGroupCols(Prjs.Select(p => p.RefName).ToList());

        public AngebotDataBase2
            (
                  string typ
                , double v
                , string fld
                , bool showMB
                , bool allowDBDrops
                , DBAccess dba
                , string klk
                , string tm
                , CulPair cp
                , DBPropertiesEx dbpvtr
                , DBPropertiesEx dbppro
                , DBPropertiesEx dbpkurz
                , List<P> prjs
            ) : base(typ, v, fld, dba, dbpvtr, dbppro, dbpkurz, tm, klk, cp, showMB, allowDBDrops)
        {
            // A null project list becomes an empty one, so Prjs and Cols never work on null.
            Prjs = prjs ?? new List<P>();
        }
    }

    public class DataWCFLoaderSaver:JSONLoaderSaverAbsAng<DataWCF>
    {
        //"typ": "WinCC flexible","version": 1,"Dateiendung": "csv","Datenbank": "Angebot","DbKlasse": "MS Access",
        public override DataWCF FromJSON(JObj j, string json)
        {
            // The expected type string and version 1 are checked here before any other field is
            // read.
            var (typ, ver) = getCheckedTypVer(j,"WinCC flexible",1);
            var cp = ExCulPair.ToJSONCulPair(j);
            var (ign,showmb,allowedbdrops,tm,klk) = fromJSONBase(j,json);
            var (dbp, dba) = ExDBProperties.fromJSONDBPropsAccess(j,cp,"Datenbank");
            // The Dateiendung text becomes the FileExtEnum that Files02 later uses to pick files.
            FileExtEnum ext =  ExFileExtEnum.toEnumFileExt(getJStr(j,"Dateiendung"),false); 
            // The first value from fromJSONBase is passed on as the project root folder.
            return new DataWCF(typ, ver, dba, cp,dbp,ign, ext, tm, klk,allowedbdrops);

        }

        /// <summary>
        /// Only the folder, both cultures and the extension are written; type, version and database
        /// settings read in FromJSON are not part of this object.
        /// </summary>
        public override JObj toJSON(DataWCF d)
        {
            var j = new JObj();

            j.Add("Projektordner", d.Fld);

            j.Add("QuellCulture", d.Culs.Src);
            j.Add("ZielCulture", d.Culs.Tgt);
            j.Add("Dateiendung", d.Ext.ToString());

            return j;
        }

    }

    public class DataWCF : DataAngSimple
    {
        public DataWCF
            (
                  string typ
                , double ver
                , DBAccess dba
                , CulPair cp
                , DBPropertiesEx db
                , string root
                , FileExtEnum ext
                , string tm
                , string klk
                , bool allowDBDrops
            ) : base(typ, ver, dba, cp, db, root, null, ext, tm, klk, allowDBDrops)
        {
        }
        public string f02 => Path.Combine(Fld, "02");

        /// <summary>
        /// Starts from the list made from s and adds only its immediate subdirectories, because
        /// Directory.GetDirectories is not recursive.
        /// </summary>
        public List<string> IncAllSubs(string s)
        {
            var r = s.exToList();
            r.AddRange(Directory.GetDirectories(s));
            return r;
        }

        public List<string> AllSubs02D2 => Path.Combine(Fld, "02").exGetSubs(2);
        public List<string> AllSubs02D1 => Path.Combine(Fld, "02").exGetSubs(1);
        public List<string> RootAllSubs => IncAllSubs(Fld);

        /// <summary>
        /// Gathers the files with extension Ext from every folder in AllSubs02D2 into one list,
        /// folding each folder's files in with exAppendNew.
        /// </summary>
        public override List<string> Files02 => AllSubs02D2.Aggregate(new List<string>(), (p, q) => p.exAppendNew(q.exGetFiles(Ext)));

        /// <summary>
        /// Yields one tuple per folder in AllSubs02D2: the project root, that folder and its files
        /// with extension Ext.
        /// </summary>
        public List<(string, string, List<string>)> resData => AllSubs02D2.Select(p => (Fld, p, p.exGetFiles(Ext))).ToList();
    }

    public class CVCSToComOptPara :CvCsToComAbs<LinesDocAgg, OptParas>
    {
        /// <summary>
        /// Text goes through cvRaw into lines, then cvApp into OptParas, then cvCom into a common
        /// document. cvApp is built here because it needs the culture pair and the owSrc flag.
        /// </summary>
        public CVCSToComOptPara(CulPair cp,bool owSrc) : base(FileAggregatorSingleFile.I, FileExtEnum.txt, FmtEnum.optPara)
        {
            cvApp = new CvLinesToOptPara(cp,owSrc);
        }
        protected override CvIFDoc<OptParas, CommonDoc> cvCom { get; } = new CvOptParaToCom();
        /// <summary>
        /// The raw reader's options are the bitwise OR of four P1BaseOptions flags: value history,
        /// comment, read/write and default value.
        /// </summary>
        protected override CvIFDoc<StreamSourceIF, LinesDocAgg> cvRaw { get; } = new CvCSToLinesOptPara((int)P1BaseOptions.valhistory | (int)P1BaseOptions.comment | (int)P1BaseOptions.readwrite | (int)P1BaseOptions.defval);
        protected override CvIFDoc<LinesDocAgg, OptParas> cvApp { get; }
    }


    public static class CVBelvotorToTextFiles
    {
        /// <summary>
        /// For C:\d\x.accdb this gives C:\d\x, a folder named after the file without its extension.
        /// </summary>
        public static DirectoryInfo getSglFld(string fn) => new DirectoryInfo(Path.Combine(Path.GetDirectoryName(fn),Path.GetFileNameWithoutExtension(fn)));
        public static DirectoryInfo getAllFld(string fn) => new DirectoryInfo(Path.GetDirectoryName(fn));
        /// <summary>
        /// The combined file is alles.txt in the database's own folder, e.g. C:\d\alles.txt for
        /// C:\d\x.accdb.
        /// </summary>
        public static string getAllFile(string fn) => Path.Combine(getAllFld(fn).FullName,"alles.txt");
        public static void extract(CulPair cp, string fn,PrgSinkIF ps)
        {
            DirectoryInfo singleDir = getSglFld(fn);
            DirectoryInfo allDir = getAllFld(fn);
            // Both folders are created when missing, because the overload below writes into them
            // without checking.
            if (!singleDir.Exists)
                singleDir.Create();
            if (!allDir.Exists)
                allDir.Create();
            extract(new EICsToBelvotor(cp).ExtractApp(fn,ps), singleDir.FullName,getAllFile(fn),ps);
        }
        /// <summary>
        /// Progress is reset to the row count and advanced once per row. Each script is written to
        /// ObjectId plus the .cs ending in dirSingle, replacing any existing file, and all scripts
        /// are joined with no separator into fileAll after the loop.
        /// </summary>
        public static void extract(DocBelvotor d, string dirSingle, string fileAll,PrgSinkIF ps)
        {
            StringBuilder s = new StringBuilder();
            ps.Reset(d.Rows.Count);
            foreach (var r in d.Rows)
            {
                s.Append(r.script);
                File.WriteAllText(Path.Combine(dirSingle, r.ObjectId + FileExtEnum.cs.toDotEnding()), r.script);
                ps.Inc();
            }
            File.WriteAllText(fileAll, s.ToString());
        }
    }

    /// <summary>
    /// Moves script rows between the tblDyn_Script table of a database file and a DocBelvotor; the
    /// step to the common document uses CVBelvotorToCom.
    /// </summary>
    public class EICsToBelvotor:EICsToComAbs<DocBelvotor>
    {
        public CulPair cp { get; private set; }
        protected override CvIFDoc<DocBelvotor, CommonDoc> CVCom => new CVBelvotorToCom();
        public EICsToBelvotor(CulPair cp)
        {
            this.cp = cp;
        }
        /// <summary>
        /// One parameterized UPDATE is prepared and run once per row, setting Val_Script where oID
        /// matches; a row whose oID is not in the table changes nothing.
        /// </summary>
        public override void InjectApp(string fn, DocBelvotor d, PrgSinkIF ps)
        {
            using (var c = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.16.0;Data Source=" + fn))
            {
                c.Open();
                using (var cmd = new OleDbCommand(@"UPDATE tblDyn_Script SET tblDyn_Script.Val_Script=@v WHERE (((tblDyn_Script.oID)=@id));"
                    , c))
                {
                    // OLE DB binds parameters by position, not by name, so they must be added in
                    // placeholder order: the script value first, then the id.
                    cmd.Parameters.Add("v", BSTR);
                    cmd.Parameters.Add("id", Integer);
                    foreach (var row in d.Rows)
                    {
                        cmd.Parameters["v"].Value = row.script;
                        cmd.Parameters["id"].Value = row.ObjectIdNumber;
                        cmd.ExecuteNonQuery();
                    }
                }
                c.Close();
            }
        }

        /// <summary>
        /// Reads every tblDyn_Script row whose Val_Script contains the substring in the LIKE
        /// pattern and turns the collected rows into a DocBelvotor through CVXlxToBelvotor.
        /// </summary>
        public override DocBelvotor ExtractApp(string fn,PrgSinkIF ps)
        {
            List<XlxRow> l1 = new List<XlxRow>();
            using (var c = new OleDbConnection("Provider=Microsoft.ACE.OLEDB.16.0;Data Source=" + fn))
            {
            c.Open();
            int k = 1;
            // A first row holding only key (0, 1) precedes the data, so data rows get keys 2, 3
            // and so on.
            l1.Add(new XlxRow(new XlxKey(0, k++)));
            using (var cmd = new OleDbCommand("SELECT tblDyn_Script.* FROM tblDyn_Script WHERE(((tblDyn_Script.Val_Script)Like '%efine eingabe5%'))", c))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Each data row carries oName, oType, pName, the script text and oID as a
                    // string, in that order.
                    l1.Add(new XlxRow(new XlxKey(0, k++)
                        , ((string)reader["oName"])
                        , ((string)reader["oType"])
                        , ((string)reader["pName"])
                        , ((string)reader["Val_Script"])
                        , ((int)reader["oID"]).ToString()
                        ));
                }
            }
            var fileName = Path.GetFileName(fn);
            // The rows are wrapped as one sheet named qry_script, tagged with the database file
            // name, and converted while the connection is still open.
            var doc = new CVXlxToBelvotor(cp).Vice(new XlxDocAgg(new XlxDoc("qry_script", null, fileName, l1)),ps);
            c.Close();
            return doc;
            }
        }
    }




    public class DataBelvotorLoaderSaver : JSONLoaderSaverAbsAng<DataBelvotor>
    {
        public override DataBelvotor FromJSON(JObj j, string json)
        {
            var (typ, ver) = getCheckedTypVer(j, "Sylenor WinCC C-Scripte", 1);
            var (ign,showmb,allowedbdrops,tm,klk) = fromJSONBase(j,json);
            var filename = getJStr(j, "Dateiname");
            // The cultures come from the IETF tags under QuellCulture and ZielCulture, the same
            // keys toJSON writes.
            CulPair cp = new CulPair(CulFac.FromIETF(getJStr(j,"QuellCulture")),CulFac.FromIETF(getJStr(j,"ZielCulture")));

            // The first value from fromJSONBase is passed on as the project root folder.
            return new DataBelvotor(typ, ver,cp,ign, filename, tm, klk,allowedbdrops);

        }

        public override JObj toJSON(DataBelvotor d)
        {
            var j = new JObj();

            j.Add("Projektordner", d.Fld);

            j.Add("QuellCulture", d.Culs.Src);
            j.Add("ZielCulture", d.Culs.Tgt);
            j.Add("Dateiname", d.Filename);

            return j;
        }

    }

    /// <summary>
    /// Describes one database file inside the project folder. It passes null for the database
    /// settings and 0 for the extension to the base, so it keeps no database settings of its own.
    /// </summary>
    public class DataBelvotor : DataAngSimple
    {
        public CulPair Cp { get; }

        public string Filename { get; }
        /// <summary>
        /// Rebuilt on each access from the accdb extension, the project folder and Filename.
        /// </summary>
        public ProjektFilesVV pf => ProjektFilesVV.PartDSingleF(FileExtEnum.accdb, Fld, Filename);

        public DataBelvotor
            (
                  string typ
                , double ver
                , CulPair cp
                , string root
                , string filename
                , string tm
                , string klk
                , bool allowDBDrops
            ) : base(typ, ver, null, null, null, root, null, 0, tm, klk, allowDBDrops)
        {
            Cp = cp;
            Filename = filename;

        }
        /// <summary>
        /// The file list holds only the single path pf.teifull.
        /// </summary>
        public override List<string> Files02 => pf.teifull.exToList();

    }
}
