/*
 * Holds the data that describes one audit-trail source: base file name, extension, reference name,
 * a typed folder object and optional sheet-to-column mappings. The vtr, pro and krz stage file
 * paths are derived from these by adding the xlsx ending and joining with a stage folder from the
 * folder object.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    public abstract class OptDataGalBase<F> where F : OptFldsAT
    {
        /// <summary>
        /// All three stage names start as the same aTFN, and a null stcs leaves ATSheetToCols null.
        /// </summary>
        public OptDataGalBase(string refName, string aTFN, FileExtEnum aTExt, List<SheetToColFlat> stcs, F fld)
        {
            ATFN = ATFNVtr = ATFNPro = ATFNKrz = aTFN;
            ATExt = aTExt;
            RefName = refName;
            FldObj = fld;
            ATSheetToCols = stcs == null ? null : new sheetToColDiff(stcs);
        }
        public sheetToColDiff ATSheetToCols { get; }
        public bool hasAT => ATFN.exIsNotNullOrWS();
        public string ATFN { get; }
        public FileExtEnum ATExt { get; }
        public string ATFNVtr { get; }
        /// <summary>
        /// A null name propagates through the wExt and Full properties as null instead of producing
        /// a bare ending or folder. The ending always comes from FileExtEnum.xlsx, not ATExt.
        /// </summary>
        public string ATFNVtrwExt => ATFNVtr is null ? null
            : ATFNVtr + FileExtEnum.xlsx.toDotEnding();
        public string ATFNVtrFull => ATFNVtrwExt is null ? null
            : Path.Combine(FldObj.atvtr02, ATFNVtrwExt);
        public string ATFNPro { get; }
        public string ATFNProwExt => ATFNPro is null ? null
            : ATFNPro + FileExtEnum.xlsx.toDotEnding();
        /// <summary>
        /// For example, ATFNPro "abc" gives Path.Combine(FldObj.atpro02, "abc" plus the xlsx dot
        /// ending).
        /// </summary>
        public string ATFNProFull => ATFNProwExt is null ? null
            : Path.Combine(FldObj.atpro02, ATFNProwExt);
        public string ATFNKrz { get; }
        public string ATFNKrzwExt => ATFNKrz is null ? null
            : ATFNKrz + FileExtEnum.xlsx.toDotEnding();
        /// <summary>
        /// Unlike vtr and pro, which use their 02 folders, the krz path is placed in atpro06.
        /// </summary>
        public string ATFNKrzFull => ATFNKrzwExt is null ? null
            : Path.Combine(FldObj.atpro06, ATFNKrzwExt);
        public string RefName { get; }
        public F FldObj { get; }
        public string FldStr => FldObj.Main;

    }

}
