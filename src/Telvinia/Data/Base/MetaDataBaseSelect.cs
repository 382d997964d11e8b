namespace Telvinia.Data.Base
{
    /// <summary>
    /// What the database lists show of a database: name, version, dates and text count; the
    /// indexer gives the value of a list column.
    /// </summary>
    public class MetaDataBaseSelect
    {
        /// <summary>a database meta_info knows nothing about</summary>
        public MetaDataBaseSelect(string name) : this(name, 0, new CreChgUsrDate(), 0) { }

        public MetaDataBaseSelect(string name, int version, CreChgUsrDate dates, int txtCnt)
        {
            Name = name;
            Version = version;
            CreChgUsrDate = dates;
            TxtCnt = txtCnt;
        }

        public string Name { get; private set; }
        public int Version { get; private set; }
        public CreChgUsrDate CreChgUsrDate { get; private set; }
        public int TxtCnt { get; private set; }

        /// <summary>columns: database, version, text count, date</summary>
        public virtual object this[int c]
        {
            get
            {
                switch (c)
                {
                    case 0: return Name;
                    case 1: return Version;
                    case 2: return TxtCnt;
                    case 3: return CreChgUsrDate.Chd;
                    default: return null;
                }
            }
        }

        public override string ToString() { return Name; }
    }
}
