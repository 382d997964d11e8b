/*
 * Holds the settings shared by data sources: type, version, folder, database access, culture pair
 * and flags. It also derives the paths of the calculation-scheme workbooks from the folder.
 * Subclasses supply the database property list.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.IO;

namespace Telvinia.TE.DataSource.CVMore
{
    public abstract class DataAngBase
    {
        public DataAngBase (string typ,
            double v,
            string fld,
            DBAccess dba,
            string tm,
            string klk,
            CulPair cp,
            bool showMB,
            bool allowDBDrops)
        {
            Typ = typ;
            Version = v;
            Fld = fld;
            // A null klk falls back to the name "Kalkulationsschema".
            FNKalk = klk ?? "Kalkulationsschema";
            this.DBAccess = dba;
            TM = tm;
            ShowMB = showMB;
            this.allowDBDrops = allowDBDrops;
            Culs = cp;
        }
        public string Typ { get; }
        public double Version { get; }
        public bool hasTM => TM != null;
        public bool hasDBA => DBAccess != null;

        public bool ShowMB { get; }
        public bool allowDBDrops { get; }
        public string Fld { get; }
        public DBAccess DBAccess { get; }
        public string TM { get; }
        public string FNKalk { get; }
        public CulPair Culs { get; }
        public abstract List<(string, DBPropertiesEx)> DbPropss { get; }
        public string FNKalkFull => Path.Combine(Fld, FNKalk + FileExtEnum.xlsx.toDotEnding());
        /// <summary>
        /// Same as FNKalkFull but with "_productiv" inserted before the extension, for example
        /// Kalkulationsschema_productiv.
        /// </summary>
        public string FNKalkFullPro => Path.Combine(Fld, FNKalk + "_productiv" + FileExtEnum.xlsx.toDotEnding());
    }
}
