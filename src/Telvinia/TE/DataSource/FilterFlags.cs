/*
 * Builds a filter over a row's flag bits for tgtCul: a row matches when it has every bit of the
 * active mask and none of the invert mask.
 */
using Telvinia.Data.Base;
using System.Data;

namespace Telvinia.TE.DataSource
{
    public class FilterFlags : IFilter
    {
        readonly long activeMaske;
        readonly Cul tgtCul;
        readonly long InvertMask;
        public FilterFlags(long activeMask, long invertMask, Cul tgtCul)
        {
            this.tgtCul = tgtCul;
            activeMaske = activeMask;
            InvertMask = invertMask;
        }
        public override bool lineDelegate(DataRow row)
        {
            long t = row.getFlags(tgtCul);
            // Example: flags 0110, active 0010, invert 1000 give 0110&1000=0 and 0110&0010=0010,
            // so the row matches. An active mask of 0 requires no bits.
            return (t & InvertMask) < 1 && (t & activeMaske) == activeMaske;//active maske is subset of t
        }
    }
}
