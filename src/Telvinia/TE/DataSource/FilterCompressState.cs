using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    /// <summary>rows in one of the chosen compression states (ambiguous, taken out, compressed with others, single)</summary>
    public class FilterCompressState : IFilter
    {
        readonly ComprStateEnum states;
        public FilterCompressState(ComprStateEnum states)
        {
            this.states = states;
        }
        public override bool lineDelegate(DataRow row)
        {
            ComprStateEnum s = row.getBelneren() > 1 ? ComprStateEnum.mul : ComprStateEnum.sgl;
            if (row.getAmb()) s |= ComprStateEnum.amb;
            if (row.getUBelneren()) s |= ComprStateEnum.ucp;
            return (s & states) != 0;
        }
    }
}
