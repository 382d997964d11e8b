using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// The translation columns of a data source, in grid order; Misc columns live in the row's
    /// MiscInfo, the others (conc) in the DataTable and before them in the grid.
    /// </summary>
    public class ColDefGrp
    {
        public List<ColDef> all { get; } = new List<ColDef>();

        public List<ColDef> conc { get { return all.Where(p => !DFC.MiscCols.Contains(p.Name)).ToList(); } }
        public List<ColDef> Misc { get { return all.Where(p => DFC.MiscCols.Contains(p.Name)).ToList(); } }

        public ColDef Add(ColDef cd)
        {
            all.Insert(DFC.MiscCols.Contains(cd.Name) ? all.Count : conc.Count, cd);
            return cd;
        }

        public ColDef Find(string name) { return all.FirstOrDefault(p => p.Name == name); }

        public ColDef this[string name] { get { return Find(name); } }
        public ColDef this[int i] { get { return all[i]; } }
    }
}
