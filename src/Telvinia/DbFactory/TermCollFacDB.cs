/*
 * Loads terminology collections (TCIF) by pulling terms and relations through AdaDBTerm.I and
 * assembling them with TermCollFac.I.CreateV2. A load can cover all data or only one culture pair.
 * The loadTerminology2 overloads open a connection from a DbFacIF, forward to the matching
 * loadTermCollv2 overload, and dispose the connection on return. loadTCIFOLD instead fills a
 * TerminologyData by hand.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Npgsql;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory {
    public class TermCollFacDB {

        private TermCollFacDB() { }

        public static readonly TermCollFacDB I = new TermCollFacDB();

        public TCIF loadTermCollv2(DbConnection dbc, Action a) {
            // Terms load before relations, and the same action is passed to both loads. The
            // relation filter argument is null.
            List<TrmIF> lt = AdaDBTerm.I.loadTrmsAll(dbc, a);
            List<RelIF> lr = AdaDBTerm.I.loadRelsAll(dbc, null, a);
            return TermCollFac.I.CreateV2(null, lr, lt);
        }

        public TCIF loadTermCollv2(string shrt, DbConnection dbc, Action a) {
            List<TrmIF> lt = AdaDBTerm.I.loadTrmsAll(dbc, a);
            List<RelIF> lr = AdaDBTerm.I.loadRelsAll(dbc, null, a);
            return TermCollFac.I.CreateV2(shrt, lr, lt);
        }

        /// <summary>
        /// Relations load first, on their own connection, because the term query receives the
        /// relation map. Terms then load on a second connection.
        /// </summary>
        public TCIF loadTCIFOLD(DbFacIF dbf, CulPair cp, bool useChkCul, Action a, PrgSinkIF ps) {
            TCIF tc = new TerminologyData();

            Dictionary<Guid, TrmIF> lt = new Dictionary<Guid, TrmIF>();
            SortedDictionary<Guid, RelIF> lr = new SortedDictionary<Guid, RelIF>();

            using (DbConnection dbc = dbf.OpenConnection())
                foreach (RelIF r in AdaDBTerm.I.loadRelsByCulPair(dbc, tc, null, cp))
                    lr.Add(r.RelID, r);

            using (DbConnection dbc = dbf.OpenConnection())
                foreach (TrmIF t in AdaDBTerm.I.loadTrmsByCulPairOLD(dbc, lr, useChkCul, null, cp))
                    lt.Add(t.UID, t);

            // SortedDictionary enumerates by Guid, so relations enter tc in Guid order. Terms
            // enter in Dictionary enumeration order.
            foreach (RelIF r in lr.Values) tc.AddRel(r);
            foreach (TrmIF t in lt.Values) {
                tc.AddTrm(t);
                // A term whose Dsc is not blank is also indexed in tc.Dscs under its dscobj key.
                if (!ExString.exIsNullOrWS(t.Dsc)) tc.Dscs.Add(t.dscobj, t);
            }
            return tc;
        }

        /// <summary>
        /// Unlike loadTCIFOLD, this overload loads terms before relations and runs both queries on
        /// the caller's connection.
        /// </summary>
        public TCIF loadTermCollv2(string shrt, DbConnection dbc, Action a, CulPair cp, bool useCulOnly) {
            List<TrmIF> lt = AdaDBTerm.I.loadTrmsByCulPair(dbc, useCulOnly, a, cp);
            List<RelIF> lr = AdaDBTerm.I.loadRelsByCulPair(dbc, null, a, cp);
            return TermCollFac.I.CreateV2(shrt, lr, lt);
        }

        public TCIF loadTerminology2(DbFacIF dbf, Action a) {
            using (DbConnection dbc = dbf.OpenConnection()) return loadTermCollv2(dbc, a);
        }

        public TCIF loadTerminology2(string name, DbFacIF dbf, Action a) {
            using (DbConnection dbc = dbf.OpenConnection()) return loadTermCollv2(name, dbc, a);
        }

        public TCIF loadTerminology2(string name, DbFacIF dbf, Action a, CulPair cp, bool useCulOnly) {
            using (DbConnection dbc = dbf.OpenConnection()) return loadTermCollv2(name, dbc, a, cp, useCulOnly);
        }
    }

}
