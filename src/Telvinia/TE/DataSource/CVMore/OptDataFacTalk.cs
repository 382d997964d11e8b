/*
 * Quotation and restore data for FactoryTalk projects: OptDataFacTalk holds the list of
 * OptDataGalFacTalk projects and turns each project's file names into text groups and into (target
 * folder, files) pairs for restoring. Each project gets its folders from FldObj. It builds full
 * paths by adding the ".xlsx" ending to its raw names and joining them with a folder. Parameter
 * and report files are instead found by listing a folder on disk. The constructor links every
 * project back to this object, and a project needs that link before it can read Culs.
 */
using System;
using System.Collections.Generic;

using Telvinia.Component;
using System.Linq;
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.TE.DataSource.CVMore;
using System.Data;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    public class OptDataFacTalk : AngebotDataBase2<OptDataGalFacTalk,OptFldsFacTalk>
    {
        /// <summary>
        /// Restores the offer audit trail into atvtr03 from the ATFNVtrFull file. The other file
        /// kinds come from getRestoreData.
        /// </summary>
        public override List<(string, List<string>)> getRestoreDataVTR()
        {
            return getRestoreData
                (p => p.FldObj.atvtr03
                , p => p.ATFNVtrFull);
        }
        public override List<(string, List<string>)> getRestoreDataPRO()
        {

            return getRestoreData
                (p => p.FldObj.atpro03
                , p => p.ATFNProFull);
        }

        /// <summary>
        /// Only the short audit trail is restored here, into atpro07. Projects without an audit
        /// trail add nothing, so the list can be empty.
        /// </summary>
        public override List<(string, List<string>)> getRestoreDataPROKurz()
        {
            List<(string n, List<string> names)> res = new List<(string n, List<string> names)>();

            foreach (var dt in Prjs) 
            {
                if (dt.hasAT) res.Add((dt.FldObj.atpro07, dt.ATFNKrz.exToList()));
            }
            return res;
        }

        /// <summary>
        /// Builds one (folder, files) pair per project for each file kind the project has, in
        /// project order. The files are the TEI paths (the ...Full02 lists) and the folder is the
        /// matching TEO folder. For example, a project with visualisation and an audit trail adds
        /// three pairs: symbols, images, then the audit trail. fld and file choose the audit trail
        /// folder and file name.
        /// </summary>
        public List<(string n, List<string> names)> getRestoreData
            (Func<OptDataGalFacTalk, string> fld, Func<OptDataGalFacTalk, string> file)
        {
            List<(string n, List<string> names)> res = new List<(string n, List<string> names)>();

            foreach (var dt in Prjs)
            {
                // Symbol files and image files both go back into the Vis TEO folder, so a project
                // with visualisation adds two pairs for the same folder.
                if (dt.FldObj.hasVis) res.Add((dt.FldObj.VisFolders.TEO, dt.SymFNFull02));
                if (dt.FldObj.hasVis) res.Add((dt.FldObj.VisFolders.TEO, dt.imgFNFull02));
                if (dt.FldObj.hasAlm) res.Add((dt.FldObj.AlmFolders.TEO, dt.AlmFNFull02));
                if (dt.FldObj.hasPar) res.Add((dt.FldObj.ParFolders.TEO, dt.parFNsFull02));
                if (dt.FldObj.hasRep) res.Add((dt.FldObj.RepFolders.TEO, dt.RepFNsFull02));
                // The single audit trail file name is wrapped into a one-element list.
                if (dt.hasAT) res.Add((fld(dt), file(dt).exToList()));
            }

            return res;
        }



        public override AngebotTextGroups FileGroupsVtr
        {
            get
            {
                return CreFileGrp(p => p.ATFNVtrFull);
            }
        }
        public override AngebotTextGroups FileGroupsPRO
        {
            get
            {
                return CreFileGrp(p => p.ATFNProFull);
            }
        }


        public override AngebotTextGroups FileGroupsPROKurz
        {
            get
            {
                // Builds one group per project holding only its short audit trail file. The
                // heading list passed is only the last entry of AngebotTextGroups.OptPara.
                var xx = Prjs.Select(p => new AngebotTextGroup(p.ATFNKrz.exToList())).ToList();

                return new AngebotTextGroups(AngebotTextGroups.OptPara.Last().exToList(), Cols, xx);
            }
        }


        /// <summary>FactoryTalk projects have no extra figures (screens, machines) in the quotation.</summary>
        public override AngebotExtraGroups Extras => new AngebotExtraGroups(new List<string>(), Cols, new List<List<object>>());

        /// <summary>
        /// Builds one group per project from images, symbols, alarms, audit trail files, reports
        /// and parameters, in that argument order. Null audit trail names are dropped. Parameter
        /// and report lists read their folders on disk again each time this runs.
        /// </summary>
        private AngebotTextGroups CreFileGrp(Func<OptDataGalFacTalk, string> galToATFN)
        {
            var xx = Prjs.Select(p => new AngebotTextGroup(p.imgFNFull02, p.SymFNFull02, p.AlmFNFull02
                , galToATFN(p).exToList().Where(p2 => p2 != null).ToList(), p.RepFNsFull02, p.parFNsFull02)).ToList();
            return new AngebotTextGroups(AngebotTextGroups.OptPara, Cols, xx);
        }


        public OptDataFacTalk(string typ, double v, string fld
            , bool showMB
            , bool allowDBDrops
            , DBPropertiesEx dbpvtr
            , DBPropertiesEx dbppro
            , DBPropertiesEx dbpprokurz
            , CulPair cp
            , DBAccess dba
            , string tm, string klk, List<OptDataGalFacTalk> prjs
            , bool parCopySrcToTgt
            ) : base(typ, v,fld, showMB, allowDBDrops, dba, klk, tm, cp, dbpvtr, dbppro, dbpprokurz, prjs)
        {

            // Must run before any project's Culs is read. OptDataGalFacTalk.Culs goes through
            // parent, and a null parent throws NullReferenceException.
            Prjs.ForEach(p => p.parent = this);
            this.parCopySrcToTgt= parCopySrcToTgt;
        }


        public bool parCopySrcToTgt { get; }
    }

/// <summary>
/// One FactoryTalk project: the raw file names of screens, images, symbol libraries and alarms,
/// plus its folders in FldObj. Paths ending in 02 lie in a TEI folder and those ending in 03 in the
/// matching TEO folder.
/// </summary>
public class OptDataGalFacTalk : OptDataGalBase<OptFldsFacTalk>
    , OptDataGalAudittrailIF2<OptFldsFacTalk>
    {

        /// <summary>
        /// The four name sequences are stored as given. Every path property runs its Select over
        /// them again on each access.
        /// </summary>
        public OptDataGalFacTalk(string fld, string refName, string aTFN, FileExtEnum aTExt, List<SheetToColFlat> stcs
            , IEnumerable<string> fnVis, IEnumerable<string> fnImg, IEnumerable<string> fnSym, IEnumerable<string> fnAlm
            , string prj, string vis, string alm, string par, string rep) : base(refName, aTFN, aTExt, stcs, new OptFldsFacTalk(fld, prj, vis, alm, par, rep))
        {

            VisFNRaw = fnVis;
            ImgFNRaw = fnImg;
            SymFNRaw = fnSym;
            AlmFNRaw = fnAlm;
        }

        public OptDataFacTalk parent { get; set; }
        public CulPair Culs => parent.Culs;

        /// <summary>
        /// fld is ignored; the project always answers with its own folder object.
        /// </summary>
        public OptFldsAT getFld(string fld) => FldObj;
        

        public IEnumerable<string> VisFNRaw { get; }
        public IEnumerable<string> VisFNWExt => VisFNRaw.Select(p => p + FileExtEnum.xlsx.toDotEnding());
        /// <summary>
        /// Unlike the other lists, these paths are joined with APO and keep the raw names without
        /// the ".xlsx" ending, e.g. "Main" gives "&lt;APO&gt;\Main".
        /// </summary>
        public List<string> VisFNFull => VisFNRaw.Select(p => Path.Combine(FldObj.VisFolders.APO, p)).ToList();
        public IEnumerable<string> SymFNRaw { get; }
        public IEnumerable<string> SymFNWExt => SymFNRaw.Select(p => p + FileExtEnum.xlsx.toDotEnding());
        public List<string> SymFNFull02 => SymFNWExt.Select(p => Path.Combine(FldObj.VisFolders.TEI, p)).ToList();
        public List<string> SymFNFull03 => SymFNWExt.Select(p => Path.Combine(FldObj.VisFolders.TEO, p)).ToList();
        public IEnumerable<string> ImgFNRaw { get; }
        public IEnumerable<string> ImgFNWithExt => ImgFNRaw.Select(p => p + FileExtEnum.xlsx.toDotEnding());
        public List<string> imgFNFull02 => ImgFNWithExt.Select(p => Path.Combine(FldObj.VisFolders.TEI, p)).ToList();
        public List<string> imgFNFull03 => ImgFNWithExt.Select(p => Path.Combine(FldObj.VisFolders.TEO, p)).ToList();

        public IEnumerable<string> AlmFNRaw { get; }
        public IEnumerable<string> AlmFNWExt => AlmFNRaw.Select(p => p + FileExtEnum.xlsx.toDotEnding());
        public List<string> AlmFNFull02 => AlmFNWExt.Select(p => Path.Combine(FldObj.AlmFolders.TEI, p)).ToList();
        public List<string> AlmFNFull03 => AlmFNWExt.Select(p => Path.Combine(FldObj.AlmFolders.TEO, p)).ToList();

        /// <summary>
        /// Lists every .xlsx file in the ParFolders TEI folder on each access, so the result
        /// follows the disk. Without parameter folders the list is empty. When ParFolders is set,
        /// the folder must exist, or GetFiles throws DirectoryNotFoundException.
        /// </summary>
        public List<string> parFNsFull02
        {
            get
            {
                if (FldObj.ParFolders != null)
                {
                    return new DirectoryInfo(FldObj.ParFolders.TEI)
                    .GetFiles("*" + FileExtEnum.xlsx.toDotEnding())
                    .Select(p => p.FullName).ToList();
                }
                else return new List<string>();
            }
        }

        /// <summary>
        /// Works the same way for the report TEI folder: an empty list when RepFolders is null.
        /// </summary>
        public List<string> RepFNsFull02
        {
            get
            {
                if (FldObj.RepFolders != null)
                {
                    return new DirectoryInfo(FldObj.RepFolders.TEI)
                    .GetFiles("*" + FileExtEnum.xlsx.toDotEnding())
                    .Select(p => p.FullName).ToList();
                }
                else return new List<string>();
            }
        }



        /// <summary>
        /// Loads the first document of the JSON file s and reads one project from it with fld set
        /// to null.
        /// </summary>
        public static OptDataGalFacTalk FromFile(string s, PrgSinkIF ps)
        {

            JDoc d = CvCsToJson.I.exLoadFromFile<JDocAgg>(s, ps).First;
            return FromJSON(d,null);
        }

        public static OptDataGalFacTalk FromJSON(JObj j, string fld)
        {
            var name = j.getJStr("ReferenceName");
            // The project folder is "Ordner", or the reference name given to getJStrOrSubs.
            var folder = j.getJStrOrSubs("Ordner", name);
            var vis = j.getJObjOrNull("Visu");
            var folderVis = vis?.getJStr("Ordner");
            // Without a "Visu" object, the name lists are empty and folderVis is null. Each of
            // "Dateinamen", "Bilder" and "Library" may be a single string or an array.
            var fnsVis = vis == null ? new string[] { } : vis.getStrArrFromStrOrArr("Dateinamen");
            var fnsImg = vis == null ? new string[] { } : vis.getStrArrFromStrOrArr("Bilder");
            var symLibs = vis == null ? new string[] { } : vis.getStrArrFromStrOrArr("Library");

            var alm = j.getJObjOrNull("Alarme");
            var folderAlm = alm?.getJStr("Ordner");
            var fnsAlm = alm == null ? new string[] { } : alm.getStrArrFromStrOrArr("Dateinamen");

            var par = j.getJStrOrNull("Parameter");
            var rep = j.getJStrOrNull("Reports");

            // Only the first "AuditTrail" entry is read. When it is missing or not an object, stcs
            // and the file name stay null and the ending falls back to xls.
            var auditTrail = j.getJArrOrNul("AuditTrail");
            var jDocCol = auditTrail?.list.FirstOrDefault() as JObj;
            var stcs = jDocCol == null ? null : SheetToColFlat.loadFLats(jDocCol.getArr("SheetToColumns"));
            var atFNvtr = jDocCol?.getJStr("Dateiname");
            var atExt = jDocCol?.getJStrOrNull("Dateiendung")?? FileExtEnum.xls.ToString(); 
            var atEnum = atExt.toEnumFileExt();
            

            // The project folder goes in as prj, folderVis as vis and folderAlm as alm of
            // OptFldsFacTalk.
            return new OptDataGalFacTalk(fld, name, atFNvtr, atEnum, stcs,
                fnsVis, fnsImg, symLibs, fnsAlm, folder, folderVis, folderAlm, par, rep);
        }





    }







}
