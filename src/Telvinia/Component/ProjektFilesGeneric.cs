/*
 * Describes where a processing step reads its input files and where it writes its output files.
 * The folder classes list input files matching a pattern and derive each target by an optional
 * extension change, followed by a path change built from the input and output folders. The VV
 * classes instead build four fixed file paths from a name set and a path set and pair them into
 * two input-to-output steps. PathBase joins path parts for all of them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    public abstract class ProjektFilesFolderSrcTgtAbs : ProjektFilesIF
    {
        public abstract void CreateFolders();
        /// <summary>
        /// Adds an extension transformer built from extIn and extOut after the chained constructor
        /// has set the paths and the path transformer.
        /// </summary>
        public ProjektFilesFolderSrcTgtAbs(string pattern, string pathin, string pathout, bool ow
                    , FileExtEnum extIn, FileExtEnum extOut) 
            : this(pattern, pathin, pathout, ow)
        {
            this.fxExt = new FileXFormerExt(extIn, extOut);
        }
        /// <summary>
        /// When this constructor is used on its own, fxExt stays null and getFilePairs skips the
        /// extension step.
        /// </summary>
        public ProjektFilesFolderSrcTgtAbs(string pattern, string pathin, string pathout, bool ow)
        {
            Overwrite = ow;
            FilePattern = pattern;
            this.pathout = pathout;
            this.pathin = pathin;
            this.fxPath = new FileXFormerRepl(this.pathin, this.pathout);
        }
        public bool Overwrite { get; private set; }
        public string pathin { get; private set; }
        public string pathout { get; private set; }
        public string FilePattern { get; private set; }
        public FileXFormerIF fxPath { get; private set; }
        public FileXFormerIF fxExt { get; private set; }
        /// <summary>
        /// Lists only the top level of pathin that matches FilePattern; DirectoryInfo.GetFiles
        /// throws when pathin does not exist.
        /// </summary>
        public List<FileInfo> getFilesIn() 
            => new DirectoryInfo(pathin).GetFiles(FilePattern).ToList();
        /// <summary>
        /// Built from getFilePairs, so it names target files whether or not they exist yet, in the
        /// same order as getFilesIn.
        /// </summary>
        public List<FileInfo> getFilesOut()            
            => this.getFilePairs().Select(p => p.Tgt).ToList();

        /// <summary>
        /// Each input file's extension is transformed first when fxExt is set, and the result then
        /// passes through fxPath. The pair keeps the untouched input file as its source.
        /// </summary>
        public List<FilePairIO> getFilePairs()
        {
            var filesIn = getFilesIn();
            var pairs = new List<FilePairIO>();

            foreach (var f in filesIn)
                pairs.Add(new FilePairIO(f
                        , this.fxPath.xform(this.fxExt == null ? f : this.fxExt.xform(f))));

            return pairs;
        }
    }
    public class ProjektFilesFolderSrcTgt : ProjektFilesFolderSrcTgtAbs
    {
        /// <summary>
        /// The file pattern comes from CreateFileFilter on the extension value. No extension
        /// transformer is set, so targets keep the input file names apart from whatever fxPath
        /// changes.
        /// </summary>
        public ProjektFilesFolderSrcTgt(string pathin, string pathout, FileExtEnum pattern, bool ow)
            : this(pathin, pathout, pattern.CreateFileFilter(), ow) { }
        public ProjektFilesFolderSrcTgt(string pathin, string pathout, string pattern, bool ow)
            : base(pattern, pathin, pathout, ow)
        {
        }

        /// <summary>
        /// This variant leaves folder creation to the caller and throws NotSupportedException
        /// instead.
        /// </summary>
        public override void CreateFolders() => throw new NotSupportedException();
    }
    public class ProjektFilesFolderSrcTgtWrk : ProjektFilesFolderSrcTgtAbs
    {
        /// <summary>
        /// Input and output folders are subfolders of pathwrk: for example, pathwrk C:\w with inraw
        /// "in" gives pathin C:\w\in. Path.Combine returns inraw alone when inraw is rooted.
        /// </summary>
        public ProjektFilesFolderSrcTgtWrk(string pathwrk
                    , string inraw, string outraw
                    , string pattern, bool ow, FileExtEnum extIn, FileExtEnum extOut)
            : base(pattern, Path.Combine(pathwrk, inraw), Path.Combine(pathwrk, outraw), ow, extIn, extOut)
        {
            this.pathwrk = pathwrk;
            this.pathoutraw = outraw;
            this.pathinraw = inraw;
        }
        public ProjektFilesFolderSrcTgtWrk(string pathwrk
                    , string inraw, string outraw, string pattern, bool ow)
            : base(pattern, Path.Combine(pathwrk, inraw), Path.Combine(pathwrk, outraw), ow)
        {
            this.pathwrk = pathwrk;
            this.pathoutraw = outraw;
            this.pathinraw = inraw;
        }
        public string pathwrk { get; private set; }
        public string pathinraw { get; private set; }
        public string pathoutraw { get; private set; }
        /// <summary>
        /// Creates the work, input and output folders when they are missing.
        /// Directory.CreateDirectory also creates missing parent folders, so the order of these
        /// three lines is not required.
        /// </summary>
        public override void CreateFolders()
        {
            if (!Directory.Exists(pathwrk)) Directory.CreateDirectory(pathwrk);
            if (!Directory.Exists(pathin)) Directory.CreateDirectory(pathin);
            if (!Directory.Exists(pathout)) Directory.CreateDirectory(pathout);
        }
    }
    /// <summary>
    /// Describes one fixed input file and one fixed output file. New FileInfo objects are created
    /// on every call, and the files need not exist.
    /// </summary>
    public class ProjektFilesSingleTest : PathBase, ProjektFilesIF
    {
        readonly string fin;
        readonly string fot;
        public ProjektFilesSingleTest(string fin, string fout)
        {
            this.fin = fin; this.fot = fout;
        }
        
        public List<FileInfo> getFilesIn() => new FileInfo(fin).exToList();
        public List<FileInfo> getFilesOut() => new FileInfo(fot).exToList();
        public FilePairIO getFilePair() => new FilePairIO(new FileInfo(fin), new FileInfo(fot));
        public List<FilePairIO> getFilePairs() => getFilePair().exToList();
    }
    public class ProjektFilesVVWithPath
    {
        public ProjektFilesVV pathExcl { get; private set; }
        public ProjektFilesVV PathIncl { get; private set; }
        public string pth { get; private set; }

    }
    /// <summary>
    /// Four file paths make up two steps: pfVice takes the APO file to the TEI file, and pfVers
    /// takes the TEO file to the API file. The factories differ only in which name set and which
    /// path set they combine.
    /// </summary>
    public class ProjektFilesVV : PathBase
    {
        public override string ToString() => base.ToString();

        public static ProjektFilesVV PartDQuadF(FileExtEnum ap, string wrk)
        => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap), ProjektFilesVVPaths.Part4(wrk));
        public static ProjektFilesVV PartDQuadF(FileExtEnum ap, string wrk, string[] parts)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap), ProjektFilesVVPaths.Part4(wrk, parts));
        /// <summary>
        /// Names come from Quad(ap, fte, fap): APO and API use fap with the ap extension, while TEI
        /// and TEO use fte with the xlsx extension.
        /// </summary>
        public static ProjektFilesVV PartDQuadF(FileExtEnum ap, string wrk, string fte, string fap)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap, fte, fap), ProjektFilesVVPaths.Part4(wrk));
        public static ProjektFilesVV PartDQuadF(FileExtEnum ap, string wrk, string[] parts, string fte, string fap)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap, fte, fap), ProjektFilesVVPaths.Part4(wrk, parts));


        public static ProjektFilesVV PartDQuadF(FileExtEnum ap, string wrk
                , string fte, string fap
                , string p01, string p02, string p03, string p04)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap, fte, fap)
                , ProjektFilesVVPaths.Part4(wrk, p01, p02, p03, p04));
        public static ProjektFilesVV PartDSingleF(FileExtEnum ap, string wrk, string fn
                , string p01, string p02, string p03, string p04)
            => new ProjektFilesVV(ProjektFilesVVNames.Single(ap, fn)
                , ProjektFilesVVPaths.Part4(wrk, p01, p02, p03, p04));
        public static ProjektFilesVV PartDSingleF(FileExtEnum ap, string wrk, string fn)
            => new ProjektFilesVV(ProjektFilesVVNames.Single(ap, fn), ProjektFilesVVPaths.Part4(wrk));
        public static ProjektFilesVV PartDSingleF(FileExtEnum ap, string wrk, string[] pths, string fn)
            => new ProjektFilesVV(ProjektFilesVVNames.Single(ap, fn), ProjektFilesVVPaths.Part4(wrk, pths));
        public static ProjektFilesVV FullDSingleF(FileExtEnum ap, string wrk, string fn)
            => new ProjektFilesVV(ProjektFilesVVNames.Single(ap, fn), ProjektFilesVVPaths.Full(wrk));
        public static ProjektFilesVV FullDQuadF(FileExtEnum ap, string wrk
            , string vice, string vers, string p01, string p02, string p03, string p04)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap)
                , ProjektFilesVVPaths.Full(wrk, vice, vers, p01, p02, p03, p04));
        /// <summary>
        /// Flat puts all four files directly in wrk, so the names must differ to give distinct
        /// files. Quad(ap) supplies the base names apo, tei, teo and api.
        /// </summary>
        public static ProjektFilesVV FlatDQuadF(FileExtEnum ap, string wrk)
            => new ProjektFilesVV(ProjektFilesVVPaths.Flat(wrk), ProjektFilesVVNames.Quad(ap));
        /// <summary>
        /// Here p01 to p04 are used as the four base file names, not as folders.
        /// </summary>
        public static ProjektFilesVV FlatDQuadF(FileExtEnum ap, string wrk, string p01, string p02, string p03,
            string p04)
            => new ProjektFilesVV(ProjektFilesVVNames.Quad(ap, p01, p02, p03, p04)
                , ProjektFilesVVPaths.Flat(wrk));

    

        /// <summary>
        /// The two private constructors differ only by parameter order, which lets factories pass
        /// names and paths in either order.
        /// </summary>
        private ProjektFilesVV(ProjektFilesVVNames names, ProjektFilesVVPaths paths)
            : this(paths, names)
        {
        }
        /// <summary>
        /// Each file's full path is its folder from paths joined with its file name from names.
        /// </summary>
        private ProjektFilesVV(ProjektFilesVVPaths paths, ProjektFilesVVNames names)
            : this(paths, names
                  ,
                  new ProjektFilesSingleTest(getPathS(paths.APO, names.APO), (getPathS(paths.TEI, names.TEI)))
                  ,
                  new ProjektFilesSingleTest(getPathS(paths.TEO,names.TEO), getPathS(paths.API,names.API)))

        {
        }
        /// <summary>
        /// Full paths are captured once here. FileInfo.FullName resolves a relative path against
        /// the current directory at this moment, so later directory changes do not alter them.
        /// </summary>
        private ProjektFilesVV(ProjektFilesVVPaths paths, ProjektFilesVVNames names
                                                    , ProjektFilesSingleTest pf1, ProjektFilesSingleTest pf2)
        {
            pfVice = pf1;
            pfVers = pf2;
            this.paths = paths;
            this.names = names;
            apofull = pfVice.getFilesIn().First().FullName;
            teifull = pfVice.getFilesOut().First().FullName;
            teofull = pfVers.getFilesIn().First().FullName;
            apifull = pfVers.getFilesOut().First().FullName;
        }
        public ProjektFilesVVPaths paths { get; private set; }
        public ProjektFilesVVNames names { get; private set; }
        public ProjektFilesSingleTest pfVice { get; private set; }
        public ProjektFilesSingleTest pfVers { get; private set; }
        public string pth => paths.wrk;
        public string apopart => names.APO;
        public string teipart => names.TEI;
        public string teopart => names.TEO;
        public string apipart => names.API;
        public string apofull { get; private set; }
        public string teifull { get; private set; }
        public string teofull { get; private set; }
        public string apifull { get; private set; }
        /// <summary>
        /// ap pairs the APO and API paths; te pairs the TEI and TEO paths.
        /// </summary>
        public FilePair ap => new FilePair(apofull, apifull);
        public FilePair te => new FilePair(teifull, teofull);

    }
    /// <summary>
    /// Builds the four file names. The TEI and TEO extension is always FileExtdefaultTarget,
    /// because every public factory reaches the last constructor through one that inserts it. The
    /// extension text is the enum member name returned by ToString.
    /// </summary>
    public class ProjektFilesVVNames
    {
        public const string apo = "apo";
        public const string tei = "tei";
        public const string teo = "teo";
        public const string api = "api";

        const FileExtEnum FileExtdefaultTarget = FileExtEnum.xlsx;

        public static ProjektFilesVVNames Single(FileExtEnum ap, string s)
            => new ProjektFilesVVNames(ap, s);
        /// <summary>
        /// The arguments are reordered into (fap, fte, fte, fap), so APO and API share one base
        /// name and TEI and TEO share the other.
        /// </summary>
        public static ProjektFilesVVNames Quad(FileExtEnum ap, string fte, string fap)
            => new ProjektFilesVVNames(ap, fap, fte, fte, fap);
        public static ProjektFilesVVNames Quad(FileExtEnum ap, string f01, string f02, string f03, string f04)
            => new ProjektFilesVVNames(ap, f01, f02, f03, f04);
        public static ProjektFilesVVNames Quad(FileExtEnum ap)
            => new ProjektFilesVVNames(ap);

        private ProjektFilesVVNames(FileExtEnum ap, string f01, string f02, string f03, string f04)
            : this(ProjektFilesVVNames.FileExtdefaultTarget, ap, f01, f02, f03, f04) { }
        private ProjektFilesVVNames(FileExtEnum ap, string s)
            : this(ProjektFilesVVNames.FileExtdefaultTarget, ap, s) { }
        private ProjektFilesVVNames(FileExtEnum ap)
            : this(ProjektFilesVVNames.FileExtdefaultTarget, ap) { }
        /// <summary>
        /// Default base names are the constants apo, tei, teo and api, giving for example apo.{ap}
        /// and tei.xlsx.
        /// </summary>
        private ProjektFilesVVNames(FileExtEnum te, FileExtEnum ap)
                : this(te, ap, apo, tei, teo, api) { }
        /// <summary>
        /// One base name for all four, as in Single: s.{ap}, s.xlsx, s.xlsx and s.{ap}.
        /// </summary>
        private ProjektFilesVVNames(FileExtEnum te, FileExtEnum ap, string s)
                : this(te, ap, s, s, s, s) { }
        private ProjektFilesVVNames(FileExtEnum te, FileExtEnum ap, string f01, string f02, string f03, string f04)
        {
            APO = f01 + "." + ap.ToString();
            TEI = f02 + "." + te.ToString();
            TEO = f03 + "." + te.ToString();
            API = f04 + "." + ap.ToString();
        }

        public string TEI { get; private set; }
        public string TEO { get; private set; }
        public string APO { get; private set; }
        public string API { get; private set; }
    }
    /// <summary>
    /// Folder layout for the four files: APO and TEI sit under wrk joined with vice, and TEO and
    /// API sit under wrk joined with vers.
    /// </summary>
    public class ProjektFilesVVPaths : PathBase
    {
        public const string pvice = "vice";
        public const string pvers = "vers";
        public const string p01 = "01 fromApp";
        public const string p02 = "02 toTE";
        public const string p03 = "03 fromTE";
        public const string p04 = "04 toApp";
        public static readonly string[] part4v2 = new string[] { "01", "02", "03", "04" };
        public const string p01s = "01";
        public const string p02s = "02";
        public const string p03s = "03";
        public const string p04s = "04";

        public const string zzzz = null;

        /// <summary>
        /// On Windows this gives wrk\vice\01 fromApp, wrk\vice\02 toTE, wrk\vers\03 fromTE and
        /// wrk\vers\04 toApp.
        /// </summary>
        public static ProjektFilesVVPaths Full(string wrk)
                => new ProjektFilesVVPaths(wrk, pvice, pvers, p01, p02, p03, p04);
        public static ProjektFilesVVPaths Full(string wrk, string vice, string vers, string apo, string tei, string teo, string api)
                    => new ProjektFilesVVPaths(wrk, vice, vers, apo, tei, teo, api);
        public static ProjektFilesVVPaths PartVV(string wrk, string vice, string vers)
            => new ProjektFilesVVPaths(wrk, vice, vers, string.Empty, string.Empty, string.Empty, string.Empty);
        public static ProjektFilesVVPaths PartVV(string wrk)
            => new ProjektFilesVVPaths(wrk, pvice, pvers, string.Empty, string.Empty, string.Empty, string.Empty);
        /// <summary>
        /// Empty vice and vers leave wrk unchanged, because Path.Combine ignores an empty part, so
        /// this gives wrk\01 through wrk\04.
        /// </summary>
        public static ProjektFilesVVPaths Part4(string wrk)
            => Part4(wrk, part4v2);
        /// <summary>
        /// parts4 must hold at least four entries, in APO, TEI, TEO, API order; fewer throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static ProjektFilesVVPaths Part4(string wrk, string[] parts4)
            => new ProjektFilesVVPaths(wrk, string.Empty, string.Empty, parts4[0], parts4[1], parts4[2], parts4[3]);
        public static ProjektFilesVVPaths Part4(string wrk, string apo, string tei, string teo, string api)
            => new ProjektFilesVVPaths(wrk, string.Empty, string.Empty, apo, tei, teo, api);
        /// <summary>
        /// All seven paths equal wrk.
        /// </summary>
        public static ProjektFilesVVPaths Flat(string wrk)
            => new ProjektFilesVVPaths(wrk, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty);

        ProjektFilesVVPaths Full(string wrk, string apo, string tei, string teo, string api)
                => new ProjektFilesVVPaths(wrk, pvice, pvers, apo, tei, teo, api);

        private ProjektFilesVVPaths(string wrk, string vice, string vers, string apo, string tei, string teo, string api)
        {
            this.wrk = wrk;
            this.vice = base.getPath(this.wrk, vice);
            this.vers = base.getPath(this.wrk, vers);

            APO = base.getPath(this.vice, apo);
            TEI = base.getPath(this.vice, tei);
            TEO = base.getPath(this.vers, teo);
            API = base.getPath(this.vers, api);

        }
        public string wrk { get; private set; }
        public string APO { get; private set; }
        public string TEI { get; private set; }
        public string TEO { get; private set; }
        public string API { get; private set; }

        public string vice {  get; private set; } 
        public string vers { get; private set; }
        /// <summary>
        /// In the Part4 and Flat layouts vice and vers equal wrk, so this list can hold the same
        /// path more than once.
        /// </summary>
        public List<string> All => new List<string>()
        {
            this.wrk, this.vice, this.vers,
            this.APO, this.TEI, this.TEO, this.API
        };


    }
    public class PathBase
    {
        /// <summary>
        /// Joins the parts left to right with Path.Combine, and returns root when there are no
        /// parts. For example, getPathS("w", "a", "b") gives w\a\b on Windows. A rooted part
        /// discards everything before it.
        /// </summary>
        public static string getPathS(string root, params string[] ss)
        {
            string path = root;

            foreach (var s in ss)
                path = Path.Combine(path, s);

            return path;
        }
        protected string getPath(string root, params string[] ss) => getPathS(root, ss);

    }
}
