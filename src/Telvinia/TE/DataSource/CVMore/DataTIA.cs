/*
 * Holds the project settings of a set of panels and builds their file groups. Each panel is loaded
 * from JSON with its reference name and folder but no parent. The constructor below then sets
 * itself as the parent of every panel. From then on, a panel's file properties read the shared
 * file set built from the project folder. The loader reads type, version, cultures, database
 * properties, base values, strike list and the Panels array.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class DataGalTIA : DataGalIF
    {
        /// <summary>
        /// parent stays null here, so All, Img, AlarmFile and OtherFile can be read only after the
        /// panel has been handed to the project constructor.
        /// </summary>
        public static DataGalTIA FromJson(JObj j, string fld1)
        {
            string refName = j.getJStr("ReferenceName");
            string fld = j.getJStr("Folder");
            return new DataGalTIA(null, refName, fld);
        }
        public DataGalTIA(DataTIA parent, string refName, string fld)
        {
            this.parent = parent;
            this.RefName = refName;
            this.Folder = fld;
        }
        public DataTIA parent { get; internal set; }
        public string Folder { get; }
        public string RefName { get; }
        public string BbsFolder => throw null;
        /// <summary>
        /// These properties read the parent's shared files, so every panel of a project yields the
        /// same file names.
        /// </summary>
        public string All => parent.Files.FileRawHMI;
        public string Img => parent.Files.FileImg;
        public string AlarmFile => parent.Files.FileAlm;
        public string OtherFile => parent.Files.FileOtr;
    }
    public class DataTIALoaderSaver : JSONLoaderSaverMultiGal<DataTIA>
    {
        public override DataTIA FromJSON(JObj j, string json)
        {
            (string typ, double ver) = getCheckedTypVer(j, null, 1.0);
            var cp = j.ToJSONCulPair();
            (DBPropertiesEx dbvtr, DBPropertiesEx dbpro, DBPropertiesEx dbprokurz, DBAccess dbacc) = ExDBProperties.fromJSONDBPVtrProKurzAccess(j, cp);
            (string root, bool showMB, bool allowDBDrops, string fld, string time) = fromJSONBase(j, json, dbvtr.props.KundenNummer, dbvtr.props.ProjektNummer);
            string sl = j.getJStrOrSubs("Streichliste", "Streichliste");

            var panels = j.getArr((JObj p) => DataGalTIA.FromJson(p, root), "Panels");
            // Positional hand-over: root becomes the constructor's fld, fromJSONBase's folder
            // value becomes tm, and time becomes klk.
            return new DataTIA(typ, ver, showMB, allowDBDrops, root, cp, dbacc, fld, dbvtr, dbpro, sl, time, panels);
        }
        public override JObj toJSON(DataTIA d)
        {
            throw new NotImplementedException();
        }
    }
    public class DataTIA : AngebotDataBase2<DataGalTIA, JCATIAFld>
    {
        public override AngebotExtraGroups Extras { get { throw new NotImplementedException(); } }
        public JCATIAFld FolderSet { get; }
        public JCATIAFiles Files { get; }
        public string StrikeListFileName { get; }
        public override AngebotTextGroups FileGroupsVtr
        {
            get
            {
                // One group per panel, each holding the image, alarm and other file.
                return this.CreFileGrp((DataGalTIA p) => new List<string>() { p.Img, p.AlarmFile, p.OtherFile });
            }
        }
        public override AngebotTextGroups FileGroupsPRO
        {
            get
            {
                // One group per panel, holding the raw file only.
                return this.CreFileGrp((DataGalTIA p) => p.All.exToList());
            }
        }
        public override AngebotTextGroups FileGroupsPROKurz { get { throw new NotImplementedException(); } }

        public override List<(string, List<string>)> getRestoreDataPRO()
        {
            throw new NotImplementedException();
        }

        public override List<(string, List<string>)> getRestoreDataPROKurz()
        {
            throw new NotImplementedException();
        }

        public override List<(string, List<string>)> getRestoreDataVTR()
        {
            throw new NotImplementedException();
        }
        /// <summary>
        /// Applies the selector to each panel in Prjs order and wraps the resulting groups with
        /// OptPara and the columns.
        /// </summary>
        AngebotTextGroups CreFileGrp(Func<DataGalTIA, List<string>> at)
        {
            var lstOfGroups = this.Prjs.Select(p => new Data.Base.AngebotTextGroup(at(p))).ToList();
            return new Data.Base.AngebotTextGroups(AngebotTextGroups.OptPara, this.Cols, lstOfGroups);
        }

        public DataTIA(string typ, double ver, bool showMB, bool allowDBDrops, string fld, CulPair cp, DBAccess dba,
          string tm, DBPropertiesEx dbpvtr, DBPropertiesEx dbppro,
          string sl, string klk, List<DataGalTIA> prjs)
          : base(typ, ver, fld, showMB, allowDBDrops, dba, klk, tm, cp, dbpvtr, dbppro, null, prjs)
        {
            // Files is built from FolderSet, so these two assignments must keep their order.
            FolderSet = new JCATIAFldHcr(fld);
            Files = new JCATIAFiles(this.FolderSet);
            this.StrikeListFileName = sl;
            Prjs.ForEach(p => p.parent = this);
        }
    }
}
