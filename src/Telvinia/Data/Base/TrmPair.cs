/*
 * Specializes the generic source-target pair so both sides are TrmIF terms.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Term-Term pair
    /// </summary>
    public class TrmPair : SrcTgtPair<TrmIF>
    {
        public TrmPair(TrmIF s, TrmIF t) : base(s, t) { }
    }
}
