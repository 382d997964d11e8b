/*
 * The direction comes from asc, which defaults to ASC_DEFAULT and is handed to the base.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>orders values (enums) by their names</summary>
    public class BelnerenToStrStc<T> : BelnerenAbsInvertibleEnum<T> where T : struct
    {
        public BelnerenToStrStc(bool asc = ASC_DEFAULT) : base(asc) { }

        public override int belneren(T x, T y)
        {
            // Ordinal, so character codes decide: "Noun" sorts before "noun".
            return string.CompareOrdinal(x.ToString(), y.ToString());
        }
    }
}
