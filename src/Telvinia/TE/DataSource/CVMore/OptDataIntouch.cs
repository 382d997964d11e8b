/*
 * Gathers the data for the InTouch variant of an offer: the per-project file lists used for
 * restores, text file groups, and a summary of image and machine counts taken from the customer
 * sheet list. The constructor links every project back to this object and builds the folder
 * layout. It also builds the settings for the two pipeline steps: creating the sheet list from nbk
 * files, and filtering exported XML against the customer list. Several members read folder paths
 * through OptFlds, so it is set first in the constructor.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptDataIntouch : AngebotDataBase2<OptDataGalIntouchIF, OptFldsInt> {
        /// <summary>
        /// Pairs each project that has an AT file (hasAT) with its atvtr03 label and the list made
        /// from its full vtr AT file name; projects without one are left out. The foreach casts
        /// every entry of Prjs to OptDataGalIntouch, so an entry of another type throws
        /// InvalidCastException.
        /// </summary>
        public override List<(string, List<string>)> getRestoreDataVTR()
        {
            var r = new List<(string label, List<string> fns)>();
            foreach (OptDataGalIntouch e in this.Prjs)
            {
                if (e.hasAT)
                {
                    r.Add((e.FldObj.atvtr03, e.ATFNVtrFull.exToList()));
                }
            }
            return r;
        }

        
        /// <summary>
        /// Same selection as getRestoreDataVTR, but labelled with atpro03 and using the project's
        /// PRO AT file.
        /// </summary>
        public override List<(string, List<string>)> getRestoreDataPRO()
        {
            var r = new List<(string label, List<string> fns)>();
            foreach (OptDataGalIntouch e in this.Prjs)
            {
                if (e.hasAT)
                {
                    r.Add((e.FldObj.atpro03, e.ATFNProFull.exToList()));
                }
            }
            return r;
        }

        /// <summary>
        /// Same selection again, labelled with atpro07 and using the short (Krz) AT file.
        /// </summary>
        public override List<(string, List<string>)> getRestoreDataPROKurz()
        {
            var r = new List<(string label, List<string> fns)>();
            foreach (OptDataGalIntouch e in this.Prjs)
            {
                if (e.hasAT)
                {
                    r.Add((e.FldObj.atpro07, e.ATFNKrzFull.exToList()));
                }
            }
            return r;
        }

        /// <summary>
        /// Gives one count per file of the sheet list, in Files order: the distinct three-character
        /// image-name prefixes that match isOptMachine. For example, names M01a, M01b, M12x and
        /// K05y give prefixes M01, M01, M12 and K05; that is three distinct prefixes, two of which
        /// match, so the count is 2. An image name shorter than three characters makes Substring
        /// throw.
        /// </summary>
        private List<int> countMachines(BlackWhiteList bwl) {
            return bwl.Files.Select(p => bwl[p].ImgNames.Select(p2 => p2.Substring(0, 3)).ToList()).ToList().Select(p => p.Distinct().Where(p2 => OptDataIntouch.isOptMachine.IsMatch(p2)).Count()).ToList();                
        }

        public override AngebotExtraGroups Extras {
            // Each read reloads the customer sheet list from SLFNFullKde with InTouch row keys.
            // The three count lists are passed in the fixed order: flat image counts, used image
            // counts, then machine counts.
            get {
                var r = new List<AngebotExtraGroup>();
                r.Add(new AngebotExtraGroup("0", "0", "0"));
                var bwl = ExtCvCs.LoadApp(new CvCsToComXlxBwl(TblFmt.DEFAULT.RowToKeyIntouch, TblFmt.DEFAULT), this.SLFNFullKde, PrgSinkDummy.I);
                var imgcnts = MatchOpts.CntImgsUsedAll(bwl).CastList<object, int>();
                var imgs = MatchOpts.CountImgsFlatAll(bwl).CastList<object, int>();
                var mlst = countMachines(bwl).CastList<object, int>();
                var smry = new List<List<object>> { imgs, imgcnts, mlst };
                return new AngebotExtraGroups(AngebotExtraGroups.Optima, this.Cols, smry);
            }
        }

        public override AngebotTextGroups FileGroupsVtr {
            // One group per project, holding its InTouch file, symbol file and vtr AT file; unlike
            // the restore lists, projects without an AT file are included.
            get {
                var fgs = this.Prjs.Select(p => new AngebotTextGroup(p.IntFNFull, p.IntSymFNFull, p.ATFNVtrFull)).ToList();
                return new AngebotTextGroups(AngebotTextGroups.Optima, this.Cols, fgs);
            }
        }

        
        public override AngebotTextGroups FileGroupsPRO {
            get {
                var fgs = this.Prjs.Select(p => new AngebotTextGroup(p.IntFNFull, p.IntSymFNFull, p.ATFNProFull)).ToList();
                return new AngebotTextGroups(AngebotTextGroups.Optima, this.Cols, fgs);
            }
        }

        /// <summary>
        /// Holds only the short AT file per project and uses the OptimaKurz group kind instead of
        /// Optima.
        /// </summary>
        public override AngebotTextGroups FileGroupsPROKurz {
            get {
                var fgs = this.Prjs.Select(p => new AngebotTextGroup(p.ATFNKrzFull)).ToList();
                return new AngebotTextGroups(AngebotTextGroups.OptimaKurz, this.Cols, fgs);
            }
        }

        /// <summary>
        /// Anchored at the start, so on the three-character prefixes from countMachines it matches
        /// only M followed by exactly two digits.
        /// </summary>
        public static readonly Regex isOptMachine = new Regex(@"^M[0-9]{2}", RegexOptions.Compiled);
        public MatchOpts MatchOpts { get; } = MatchOpts.DEFAULT;

        public List<(string refname, string nameMod)> RefToSheetKDE {
            get {
                return this.Prjs.Select(p => (p.RefName, p.INTSLSheetKunde)).ToList();
            }
        }

        /// <summary>
        /// Dictionary form of RefToSheetKDE, built through ExtoDicNrm.
        /// </summary>
        public IDictionary<string, string> RefToSheetKDEDic {
            get {
                return RefToSheetKDE.ExtoDicNrm();
            }
        }


        public string SLFNkde { get; }
        public string SheetListFileTelvinia { get; }
        /// <summary>
        /// The customer list name joined onto CustomerListFolder, with the xlsx dot ending
        /// appended; SLFNFullTelvinia builds the Telvinia list path the same way from
        /// TelviniaListFolder.
        /// </summary>
        public string SLFNFullKde => Path.Combine(this.OptFlds.CustomerListFolder, this.SLFNkde) + FileExtEnum.xlsx.toDotEnding();
        public string SLFNFullTelvinia => Path.Combine(this.OptFlds.TelviniaListFolder, this.SheetListFileTelvinia) + FileExtEnum.xlsx.toDotEnding();
        public CreateSLData CreateSheetListData { get; }
        public FilterSLDataIntouch FilterSheetListData { get; }
        public OptFldsInt OptFlds { get; }
        public OptDataIntouch(string typ, double ver, bool showMB, bool allowDBDrops, string fld, CulPair cp, DBAccess dba,  
            string tm, DBPropertiesEx dbpvtr, DBPropertiesEx dbppro, DBPropertiesEx dbpprokurz, 
            string sldcc, string slkde, string klk, List<OptDataGalIntouchIF> prjs) : base(typ, ver, fld, showMB, allowDBDrops, dba, klk, tm, cp, dbpvtr, dbppro, dbpprokurz, prjs) {
            this.OptFlds = new OptFldsInt(fld);
            // Every project gets this object as its parent before any project property is read
            // below.
            this.Prjs.ForEach(p => p.parent = this);
            this.SheetListFileTelvinia = sldcc;
            // If no customer list name is given, the Telvinia list name is reused, but it resolves
            // under CustomerListFolder.
            this.SLFNkde = slkde ?? this.SheetListFileTelvinia;
            var nbkFileToSheet = this.Prjs.Select(p => new KeyValuePair<string, string>(p.IntNBKFN, p.INTSLSheet)).ExtoDicNrm();
            // Maps each project's effective customer sheet to its raw XML file name; for example,
            // an IntFNRaw of Line1 gives Line1.xml, because the enum member name is used as the
            // extension.
            var sheetToRawFile = this.Prjs.Select(p => new KeyValuePair<string, string>(p.INTSLSheetKundeEff, p.IntFNRaw + "." + FileExtEnum.xml.ToString())).ExtoDicNrm();
            // The sheet list is created from the nbk folder into the Telvinia list folder, with
            // nbk file names mapped to sheet names.
            this.CreateSheetListData = new CreateSLData(this.OptFlds.NbkProjectFiles, nbkFileToSheet, TblFmt.DEFAULT, this.SheetListFileTelvinia, this.SLFNkde);            
            // Filtering reads the customer list at SLFNFullKde, so OptFlds and SLFNkde must
            // already be set at this point.
            this.FilterSheetListData = new FilterSLDataIntouch(this.SLFNFullKde, this.OptFlds.FilteredProjectFiles, TblFmt.DEFAULT, this.MatchOpts, false, true, cp, sheetToRawFile);
        }

        
    }
}
