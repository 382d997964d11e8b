/*
 * One project of the OptDataIntouch data, read from JSON: the "nbk", "Audittrail" and "Intouch"
 * objects give its file names, endings and sheet names. FldObj supplies FilteredFolder, where both
 * xml paths are built. Culs works only after parent is set.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.TE.DataSource.CVMore {
    public class OptDataGalIntouch : OptDataGalBase<OptFldsInt>, OptDataGalIntouchIF {
        #region Statics
        public static OptDataGalIntouch FromJson(JObj j, string fld) {
            var nbkJ = j.getJObj("nbk");
            var atJ = j.getJObj("Audittrail");
            var intJ = j.getJObj("Intouch");
            var refName = j.getJStr("ReferenceName");
            // The customer sheet name defaults to the sheet name, and the sheet name defaults to
            // the reference name.
            var sheetName = intJ.getJStrOrSubs("SheetName", refName);
            var intFN = intJ.getJStr("Dateiname");
            return new OptDataGalIntouch(refName, fld,
                nbkJ.getJStr("Dateiname"), nbkJ.getJStrOrSubs("Dateiendung", FileExtEnum.nbk.ToString()).toEnumFileExt(false), 
                intJ.getJStr("Dateiname"), intJ.getJStrOrSubs("Symbole", String.Format("{0}_{1}", intFN.Split('-')[0], intFN.Split('_').Last())), 
                sheetName, intJ.getJStrOrSubs("SheetNameKunde", sheetName),
                atJ.getJStr("Dateiname"), atJ.getJStrOrSubs("Dateiendung", FileExtEnum.csv.ToString()).toEnumFileExt(false),
                SheetToColFlat.loadFLats(atJ.getArr("SheetToColumns")));
        }


        #endregion
        public OptDataGalIntouch(string refname, string fld, 
            string intNBKFN, FileExtEnum intNBKext, 
            string intFN, string intSymFN, string iNTSLSheet, string iNTSLSheetKunde,
            string aTFN, FileExtEnum aTExt, List<SheetToColFlat> stcs) : base(refname, aTFN, aTExt, stcs, new OptFldsInt(fld)) {
            this.IntNBKFN = intNBKFN;
            this.IntNBKext = intNBKext;
            this.IntFNRaw = intFN;
            this.IntSymFN = intSymFN;            
            this.INTSLSheet = iNTSLSheet;
            this.INTSLSheetKunde = iNTSLSheetKunde;
        }

        

        public OptDataIntouch parent { get; set; }
        public CulPair Culs => this.parent.Culs;

        public OptFldsAT getFld(string fld) => this.FldObj;
        public string IntNBKFN { get; }
        public FileExtEnum IntNBKext { get; }
        public string IntFNRaw { get; }
        public string IntFNWExt => this.IntFNRaw + FileExtEnum.xml.toDotEnding();
        /// <summary>
        /// For example, "Panel" gives "&lt;FilteredFolder&gt;\Panel.xml".
        /// </summary>
        public string IntFNFull => Path.Combine(this.FldObj.FilteredFolder, this.IntFNWExt);
        public string IntSymFN { get; }
        public string IntSymFNWExt => this.IntSymFN + FileExtEnum.xml.toDotEnding();
        public string IntSymFNFull => Path.Combine(this.FldObj.FilteredFolder, this.IntSymFNWExt);
        public string INTSLSheet { get; }
        public string INTSLSheetKunde { get; }
        /// <summary>
        /// Falls back to the sheet name only when the constructor is called directly with a null
        /// customer sheet, since FromJson already fills it.
        /// </summary>
        public string INTSLSheetKundeEff => this.INTSLSheetKunde ?? this.INTSLSheet;

    }
}
