/*
 * Specializes the shared data-source settings for a source backed by one database. It exposes that
 * database as the only entry of DbPropss, and subclasses list the files to read.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public abstract class DataAngSimple : DataAngBase
    {
        public DataAngSimple(string typ, double ver, DBAccess dba, CulPair cp, DBPropertiesEx db, string fld, List<string> flds, FileExtEnum ext, string tm, string klk, bool allowDBDrops)
            :base(typ, ver, fld, dba, tm, klk, cp, false, allowDBDrops) 
        {
            DBP = db;
            FoldersRaw = flds;
            Ext = ext;
        }

        public DBPropertiesEx DBP { get; }
        public override List<(string, DBPropertiesEx)> DbPropss => ("Datenbank", DBP).exToList();
        /// <summary>
        /// Reads DBP.Name directly, so check hasDBP first when DBP may be null.
        /// </summary>
        public string DB => DBP.Name;
        public bool hasDBP => DBP != null;
        protected List<string> FoldersRaw { get; }
        public FileExtEnum Ext { get; }
        public abstract List<string> Files02 { get; }
    }
}
