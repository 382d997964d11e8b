/*
 * Lifts a per-cell string transform to whole rows. It applies the transform either to chosen
 * column positions or, when no positions are given, to every cell.
 */
using System.Collections.Generic;
using System.Linq;
using System;

using Telvinia.Component;

namespace Telvinia.Data.Base {
    public abstract class CellTreat {
        protected CellTreat() { }
        public abstract string Vice(string ss);
        public abstract string Vers(string ss);
    }

    public abstract class LineTreatCellWise : LineTreatFiltered {
        /// <summary>
        /// The null array leaves indices null, which selects every cell.
        /// </summary>
        public LineTreatCellWise(CellTreat ct) : base(ct, null) { }
    }

    public class LineTreatFiltered : LineHook {
        public CellTreat ct;
        private readonly Int32[] indices;
        public LineTreatFiltered(CellTreat ct, params Int32[] indices) {
            this.ct = ct;
            this.indices = indices;

        }
        private List<String> applyToCells(List<String> ss, Func<String, String> f) {
            Int32 i = 0;
            
            // i advances only while indices is set; indices {0, 2} on [a, b, c] gives [f(a), b,
            // f(c)].
            return (ss.Select(p => (indices == null || indices.Contains(i++)) ? f(p) : p).ToList());
        }

        public override List<String> Vice(List<String> ss) => applyToCells(ss, ct.Vice);
        public override List<String> Vers(List<String> ss) => applyToCells(ss, ct.Vers);
    }

    public class LineTreatIntouch : LineHookAcc {
        /// <summary>
        /// Built with no hooks, so Vice and Vers return an unchanged copy of the row.
        /// </summary>
        public LineTreatIntouch(DSMetaInfo meta) : base() {
        }

        private static readonly SortedDictionary<string, string> nlcleanup = new SortedDictionary<string, string>() {
            { "\n", "\r\n" }
        };
    }
}
