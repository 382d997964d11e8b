/*
 * Extends MetaDataBaseSelect with a project number, organisation, finished flag, languages and
 * project type. It keeps the base's first four columns and appends four string columns after them.
 * The flag is stored but is not a column.
 */
namespace Telvinia.Data.Base
{
    public class MetaDataTrnSelect : MetaDataBaseSelect
    {
        public MetaDataTrnSelect(string name) : base(name) { }

        /// <summary>
        /// The five extra values are stored as given, with no checks, so null strings stay null.
        /// Name, version, dates and text count go to the base.
        /// </summary>
        public MetaDataTrnSelect(string name, int version, CreChgUsrDate dates, int txtCnt, string prjNo, string org, bool finished, string lng, string art)
            : base(name, version, dates, txtCnt)
        {
            PrjNo = prjNo;
            Org = org;
            Finished = finished;
            Lng = lng;
            Art = art;
        }

        public string PrjNo { get; private set; }
        public string Org { get; private set; }
        public bool Finished { get; private set; }
        /// <summary>the languages of the database</summary>
        public string Lng { get; private set; }
        /// <summary>the project type</summary>
        public string Art { get; private set; }

        /// <summary>columns: database, version, text count, date, project no., organisation, languages, project type</summary>
        public override object this[int c]
        {
            get
            {
                switch (c)
                {
                    // Columns 4 to 7 are answered here. Every other index, including 0 to 3, is
                    // passed to the base indexer.
                    case 4: return PrjNo;
                    case 5: return Org;
                    case 6: return Lng;
                    case 7: return Art;
                    default: return base[c];
                }
            }
        }
    }
}
