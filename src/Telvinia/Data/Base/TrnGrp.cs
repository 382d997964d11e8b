using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    /// <summary>translations of the reference culture, grouped for the compression of a database</summary>
    public class TrnGrp
    {
        public List<Trn> trns { get; } = new List<Trn>();

        public void Add(Trn t) { trns.Add(t); }
    }
}
