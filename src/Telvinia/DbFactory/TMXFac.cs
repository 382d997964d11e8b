/*
 * Reads translation-memory entries for one culture pair into a TmxBody, all over a single
 * connection. A count query with the same join and filter runs first to size the optional progress
 * sink. The data query then streams rows, and each row becomes a TUTMX holding a source variant
 * and a target variant. The origin name and source culture are set once the connection is
 * disposed.
 */
using System;
using System.Data;
using System.Data.Common;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory {

    public class TMXFac {
        public static TmxBody GetTMX(DbFacIF dbf, string name, CulPair cp, PrgSinkIF ps = null) {
            TmxBody t = new TmxBody();
            using (DbConnection dbc = dbf.OpenConnection()) {
                // substr(culture, 1, 2) is 1-based and compares only the first two characters. A
                // stored "de-DE" or "de-AT" therefore matches a parameter value of "de".
                DbCommand ccmd = dbc.CreateCommand(
@"
select count(*)
from tbl_tm_entries t, tbl_tm_texts ts, tbl_tm_texts tt
where t.sourceid=ts.id and substr(ts.culture, 1, 2)=@srclng and t.targetid=tt.id and substr(tt.culture, 1, 2)=@tgtlng");
                ccmd.Parameters.Add(dbf.CreateParameter("srclng", DbType.String, cp.Src.LngStr));
                ccmd.Parameters.Add(dbf.CreateParameter("tgtlng", DbType.String, cp.Tgt.LngStr));
                int cnt = Convert.ToInt32(ccmd.ExecuteScalar());
                DbCommand cmd = dbc.CreateCommand(
@"
select t.id, t.contenttype as ct, t.projectname as prj, t.changedate as chd, t.createdate as crd, t.changeid as chu, t.createid as cru, 
t.istemporary as tmp, ts.txt as src,tt.txt as tgt, ts.culture as srcul, tt.culture as tgtcul
from tbl_tm_entries t, tbl_tm_texts ts, tbl_tm_texts tt
where t.sourceid=ts.id and substr(ts.culture, 1, 2)=@srclng and t.targetid=tt.id and substr(tt.culture, 1, 2)=@tgtlng");
                cmd.Parameters.Add(dbf.CreateParameter("srclng", DbType.String, cp.Src.LngStr));
                cmd.Parameters.Add(dbf.CreateParameter("tgtlng", DbType.String, cp.Tgt.LngStr));
                // Reset receives the row total before reading begins, and Inc then runs once per
                // row. A null sink skips both calls.
                ps?.Reset(null, cnt);
                using (DbDataReader r = cmd.ExecuteReader())
                    while (r.Read()) {
                        ps?.Inc();
                        // These direct casts expect non-null values, so a DBNull in any of the
                        // read columns raises InvalidCastException.
                        System.Guid id = (System.Guid)r["id"];
                        TEContentType ct = r.getCT();
                        bool tmp = (bool)r["tmp"];
                        string prj = (string)r["prj"];
                        TUIF tc = new TUTMX(id, ct, tmp);
                        // Both variants share the entry's change and create dates, user ids and
                        // project name. Only the text and the culture differ between them.
                        tc.Add(CulFac.FromIETF((string)r["srcul"], false), TUV.FromPG(ct, (string)r["src"], (System.DateTime)r["chd"], (string)r["chu"], (System.DateTime)r["crd"], (string)r["cru"], prj));
                        tc.Add(CulFac.FromIETF((string)r["tgtcul"], false), TUV.FromPG(ct, (string)r["tgt"], (System.DateTime)r["chd"], (string)r["chu"], (System.DateTime)r["crd"], (string)r["cru"], prj));
                        t.tus.Add(tc);
                    }
            }
            t.TMOrigin = name;
            t.SrcCul = cp.Src;
            return t;
        }
    }

}
