using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
    public class ColFac
    {
        public static List<ColDef> forTM(CulPair cp)
        {
            return new List<ColDef>()
            {
                new ColDef("id", ColDefTbl.TransOfDs, "id", "", "", false),
                new ColDef("contenttype", ColDefTbl.TransOfDs, "contenttype", "", "", false),
                new ColDef("sourceculture", ColDefTbl.TransOfDs, "sourceculture", "", "", false),
                new ColDef(cp.Src.ColNameText, ColDefTbl.TransOfDs, cp.Src.DisplayName, "", "", false),
                new ColDef("targetculture", ColDefTbl.TransOfDs, "targetculture", "", "", false),
                new ColDef(cp.Tgt.ColNameText, ColDefTbl.TransOfDs, cp.Tgt.DisplayName, "", "", false),
                new ColDef("changedate", ColDefTbl.TransOfDs, "changedate", "", "", false),
                new ColDef("source", ColDefTbl.TransOfDs, "source", "", "", false),
            };
        }
        public List<ColDef> Rows { get; private set; }
        public ColFac(IEnumerable<ColDef> cols)
        {
            Rows = cols.ToList();
        }
    }
}
