/*
 * Fetches the metadata records for the stored session's TEMaster and exposes the same list both as
 * the run's result and through Data.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.DbFactory;

namespace Telvinia.TE.Ops
{
    public class AsyncLoadTMMEtadata : BWEventHandlerEmpty
    {
        private SessionIF1 s;
        public AsyncLoadTMMEtadata(SessionIF1 s): base()
        {
            this.s = s;
        }
        public List<TMMetaData> Data { get; private set; }
        public override void Run2(WorkArgs e)
        {
            // Data stays null until this assignment runs; e.ps is passed to the query unchanged.
            e.Result = Data = AdaDBMetaInfo.I.getTMMetaDatasViaDB(s.TEMaster, e.ps);
        }
    }
}
