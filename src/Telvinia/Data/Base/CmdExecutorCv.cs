/*
 * Carries out the convert command. It keeps converters indexed by format, by name and by file
 * extension, validates the convert arguments, and builds an action that runs one converter forward
 * (vice) or backward (vers) between two files. Every converter goes through addCvCsToCch, which
 * fills all the lookup maps and wraps the converter in a CvFile, so the maps stay in step. The
 * constructor registers the CSV converter, and each plugin adds one more. TryCache chooses
 * converters by a file's extension and returns the first one that reports the file compatible.
 */
using Telvinia.Component;
using System.Collections.Generic;
using System.Linq;
using System;
using System.IO;

namespace Telvinia.Data.Base
{
    public class CmdExecutorCv : CmdExecutorAbs<PluginCvIF>
    {
        readonly SortedDictionary<FmtEnum, CvFileIF> fmtToCvFile = new SortedDictionary<FmtEnum, CvFileIF>();
        /// <summary>
        /// Validation accepts format values from this map's keys, but ArgsToAct parses the value as
        /// a FmtEnum name and looks it up in fmtToCvFile, so a format works only when a converter's
        /// Name parses to the format it is registered under.
        /// </summary>
        readonly SortedDictionary<string, CvFileIF> nameToCvFile = new SortedDictionary<string, CvFileIF>();
        
        private CmdExecutorCv()
        {
            this.NameToAda = new SortedDictionary<FmtEnum, CvCsToComIF>();
            this.FmtToAda = new SortedDictionary<FmtEnum, CvCsToComIF>();
            this.ExtToNameToAda = new SortedDictionary<FileExtEnum, SortedDictionary<FmtEnum, CvCsToComIF>>();
            // path is optional and takes any value; format must be a registered converter name,
            // read at check time so that converters added later count; direction must be vice or
            // vers; infile and otfile take any value. No value-less flags are accepted.
            av = new ArgValidate(
                optVY: new SortedDictionary<string, List<string>> {{PTH, null}},
                optVN: null,
                manVY: new SortedDictionary<string, Func<List<string>>>
                {
                    { FMT, () => this.nameToCvFile.Keys.ToList() },
                    { DIR, () => new List<string>() { vice, vers } },
                    { INF, null },
                    { OTF, null }
                },
                manVN: null);
            CvCsToComIF ada = CvCsToComCsvTE.I;
            addCvCsToCch(ada);
        }

        void addCvCsToCch(CvCsToComIF ada)
        {
            string n = ada.Name;
            // Both NameToAda and FmtToAda are keyed by format. A duplicate format or name throws
            // ArgumentException, and a throw after this first Add leaves the earlier maps filled.
            this.NameToAda.Add(ada.Fmt, ada);
            if(!this.ExtToNameToAda.ContainsKey(ada.Ext))
                this.ExtToNameToAda.Add(ada.Ext, new SortedDictionary<FmtEnum, CvCsToComIF>());
            this.ExtToNameToAda[ada.Ext].Add(ada.Fmt, ada);

            CvFileIF cvFile = new CvFile(ada);
            this.nameToCvFile.Add(n, cvFile);
            this.fmtToCvFile.Add(ada.Fmt, cvFile);
            this.FmtToAda.Add(ada.Fmt, ada);
        }

        public override void AddPlugin(PluginCvIF p)
        {
            addCvCsToCch(p.CvCre());
        }

        public SortedDictionary<FmtEnum, CvCsToComIF> FmtToAda { get; set; }

        public SortedDictionary<FmtEnum, CvCsToComIF> NameToAda { get; set; }
        public SortedDictionary<FileExtEnum, SortedDictionary<FmtEnum, CvCsToComIF>> ExtToNameToAda { get; set; }

        /// <summary>
        /// Returns the extension names of the registered converters, as given by the enum's
        /// ToString.
        /// </summary>
        public List<string> Exts
        {
            get { return this.ExtToNameToAda.Keys.Select(p => p.ToString()).ToList(); }
        }

        public List<FmtEnum> Formats2
        {
            get { return this.fmtToCvFile.Keys.ToList(); }
        }

        public List<string> Names
        {
            get { return this.nameToCvFile.Keys.ToList(); }
        }

        public override string Name
        {
            get { return CmdExecutorCv.CVT; }
        }

        #region Parameters

        public const string CVT = "convert";
        public const string FMT = "format";
        public const string DIR = "direction";
        public const string vice = "vice";
        public const string vers = "vers";
        public const string PTH = "path";
        public const string INF = "infile";
        public const string OTF = "otfile";
        public const string asdf = null;

        #endregion

        /// <summary>
        /// Relies on Validate having run: FMT, INF, OTF and DIR are read without checks, so a
        /// missing key throws KeyNotFoundException, and Enum.Parse throws on a name that is not a
        /// format. Example: path=data, infile=a.csv, otfile=b.json and direction=vice give an
        /// action that runs vice from data combined with a.csv to data combined with b.json. The
        /// files are touched only when the action runs, and progress goes to PrgSinkDummy.
        /// </summary>
        public override System.Action ArgsToAct(Args args)
        {
            CvFileIF cv = this.FmtTOCvFile((FmtEnum) Enum.Parse(typeof(FmtEnum), args.ValYs[FMT]));
            string pth = args.ValYs.ContainsKey(PTH) ? args.ValYs[PTH] : "";
            string pin = Path.Combine(pth, args.ValYs[INF]);
            string pot = Path.Combine(pth, args.ValYs[OTF]);
            Action vice = () =>
            {
                cv.Vice(new FileInfo(pin), new FileInfo(pot), PrgSinkDummy.I);
            };

            Action vers = () =>
            {
                cv.Vers(new FileInfo(pin), new FileInfo(pot), PrgSinkDummy.I);
            };


            // Any direction other than vice selects vers; validation limits the value to these
            // two.
            return args.ValYs[DIR].Equals(CmdExecutorCv.vice) ? vice : vers;
        }

        public CvCsToComIF FmtToCvCs(FmtEnum fmt)
        {
            return this.FmtToAda[fmt];
        }
        CvFileIF FmtTOCvFile(FmtEnum fmt)
        {
            return this.fmtToCvFile[fmt];
        }

        CvFileIF NameTOCvFile(string fmt)
        {
            return this.nameToCvFile[fmt];
        }


        /// <summary>
        /// Tries each converter registered for the file's extension, in FmtEnum key order, and
        /// returns the first compatible result. An extension that does not parse as a FileExtEnum
        /// name, has no converters, or matches no compatible converter yields an incompatible
        /// CachedFile that carries only the file. The enum parse is case-sensitive, so for example
        /// a name ending in .JSON does not match json.
        /// </summary>
        public CachedFile TryCache(FileInfo fi, PrgSinkIF ps)
        {
            string ext = Path.GetExtension(fi.FullName).Trim('.');

            FileExtEnum fe;
            SortedDictionary<FmtEnum, CvCsToComIF> adas;
            if(!Enum.TryParse(ext, out fe) || !this.ExtToNameToAda.TryGetValue(fe, out adas))
                return new CachedFile(null, false, fi, null);
            foreach(CvCsToComIF ada in adas.Values)
            {
                CachedFile f = ada.isCompatible(fi, ps);
                if(f.Compatible)
                    return f;
            }

            return new CachedFile(null, false, fi, null);
        }

        /// <summary>
        /// Creating this instance runs the private constructor, so the CSV converter is registered
        /// before first use.
        /// </summary>
        public static readonly CmdExecutorCv I = new CmdExecutorCv();
    }
}
