/*
 * Singleton factory for term collections, built either from given relations and terms or by
 * filtering the rows of a TBXbody by culture.
 */
namespace Telvinia.Data.Base {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Telvinia.Component;

    public class TermCollFac {
        public static readonly TermCollFac I = new TermCollFac();

        private TermCollFac() {}

        #region termcoll
        public TCIF CreateV2(string name, List<RelIF> trs, List<TrmIF> mts) =>
                        new TermColl(() => name, trs, mts);

        /// <summary>
        /// Each row that holds any source culture becomes one relation whose ID is parsed from the
        /// row's id. The terms of that row's source- and target-culture sections are attached to
        /// the new relation through trans.Last(). Rows without a source culture are skipped but
        /// still counted, so progress reaches rels.Rows.Count. new Guid throws FormatException for
        /// an id that is not a GUID.
        /// </summary>
        public TCIF CreateV2FromLinked(string name, TBXbody rels,
                          List<Cul> src, List<Cul> tgts,
                            PrgSinkIF ps) {
            var trans = new List<RelIF>();
            var terms = new List<TrmIF>();
            ps.Reset("Loading terms", rels.Rows.Count);
            foreach (var ce in rels.Rows) {
                if (src.Any(p => ce.Contains(p))) {
                    trans.Add(new Rel(null, new Guid(ce.id), string.Empty));
                    foreach (var ls in ce.LangSecs) {
                        if (src.Contains(ls.cul) || tgts.Contains(ls.cul)) {
                            foreach (var ts in ls.Terms) {
                                terms.Add(ts.toTrm(trans.Last().RelID, ls.cul));
                            }
                        }
                    }
                }
                ps.Inc();
            }
            return this.CreateV2(name, trans, terms);
        }
        #endregion

        #region old
        public TCIF CreateV2(CulPair cp, string name) =>
                             new TermColl(() => name);
        #endregion
    }
}
