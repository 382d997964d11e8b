/*
 * Builds column definitions: either the fixed translation memory column layout for a language
 * pair, or a list copied from any column sequence.
 */
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
    public class ColFac
    {
        /// <summary>
        /// Returns eight columns in table tm. Fixed metadata columns sit alongside one text column
        /// each for source and target, named by the pair's ColNameText and shown with DisplayName.
        /// </summary>
        public static List<ColDef> forTM(CulPair cp)
        {
            return new List<ColDef>()
            {
                new ColDef("id", ColDefTbl.tm, "id", "", "", false),
                new ColDef("contenttype", ColDefTbl.tm, "contenttype", "", "", false),
                new ColDef("sourceculture", ColDefTbl.tm, "sourceculture", "", "", false),
                new ColDef(cp.Src.ColNameText, ColDefTbl.tm, cp.Src.DisplayName, "", "", false),
                new ColDef("targetculture", ColDefTbl.tm, "targetculture", "", "", false),
                new ColDef(cp.Tgt.ColNameText, ColDefTbl.tm, cp.Tgt.DisplayName, "", "", false),
                new ColDef("changedate", ColDefTbl.tm, "changedate", "", "", false),
                new ColDef("source", ColDefTbl.tm, "source", "", "", false),
            };
        }
        public List<ColDef> Rows { get; private set; }
        public ColFac(IEnumerable<ColDef> cols)
        {
            // ToList makes a new list, so later changes to the cols sequence do not change Rows.
            Rows = cols.ToList();
        }
    }
}
