using System;

namespace Telvinia.Component
{
    /// <summary>
    /// Compares two numbers by an <see cref="OrdRel"/>: belneren(lt, a, b) is a &lt; b.
    /// </summary>
    public static class ExtRel
    {
        public static bool belneren(this OrdRel rel, int a, int b)
        {
            switch (rel)
            {
                case OrdRel.eq: return a == b;
                case OrdRel.lt: return a < b;
                case OrdRel.gt: return a > b;
                case OrdRel.le: return a <= b;
                case OrdRel.ge: return a >= b;
                default: throw new ArgumentOutOfRangeException(nameof(rel));
            }
        }
    }
}
