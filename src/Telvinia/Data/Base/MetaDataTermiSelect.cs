/*
 * Extends MetaDataBaseSelect with a source culture and inserts that culture as column 2 of the
 * row. Base columns 2 and 3 move to columns 3 and 4.
 */
namespace Telvinia.Data.Base
{
    public class MetaDataTermiSelect : MetaDataBaseSelect
    {
        public MetaDataTermiSelect(string name) : base(name) { }

        public MetaDataTermiSelect(string name, int version, Cul srcCul, CreChgUsrDate dates, int txtCnt) : base(name, version, dates, txtCnt)
        {
            SrcCul = srcCul;
        }

        public Cul SrcCul { get; private set; }

        /// <summary>columns: database, version, source culture, text count, date</summary>
        public override object this[int c]
        {
            get
            {
                switch (c)
                {
                    // The indexer calls base[2] and base[3] for columns 3 and 4. Any index other
                    // than 2 to 4 goes to the base unchanged, so columns 0 and 1 stay where the
                    // base puts them.
                    case 2: return SrcCul;
                    case 3: return base[2];
                    case 4: return base[3];
                    default: return base[c];
                }
            }
        }
    }
}
