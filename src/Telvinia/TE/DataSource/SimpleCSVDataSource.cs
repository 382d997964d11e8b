using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// A plain CSV file: the header row names the culture of each text column (e.g. "de-DE;en-US"),
    /// other columns are kept as they are.
    /// </summary>
    public class SimpleCSVDataSource : DSCSV2
    {
        public SimpleCSVDataSource(string fn) : base(CSVConf.norm, fn, "SimpleCSVDataSource", ApplicationType.SimpleCSV, FileType.CSV, -1, false, false, false, false)
        { }

        protected override DSColIndices GetCultures()
        {
            List<CulIndTxt> culs = new List<CulIndTxt>();
            for (int i = 0; i < ColCnt; i++)
            {
                string head = doc.Rows[0].Clls[i].Trim();
                if (CulFac.CUL.Match(head).Value == head)
                    culs.Add(new CulIndTxt(CulFac.FromIETF(head), i, head));
            }

            if (culs.Count == 0)
                throw new DataSourceException("Languages could not be found.");

            ExtDSGetTrn.exDSAddCuls(this, culs);
            return new DSColIndices(culs);
        }
    }
}
