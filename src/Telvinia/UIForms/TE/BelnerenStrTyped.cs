using Telvinia.Component;

namespace Telvinia.UIForms.TE
{
    /// <summary>orders objects (e.g. terminologies) by their text, ToString()</summary>
    public class BelnerenStrTyped<T> : BelnerenAbsInvertibleCls<T> where T : class
    {
        public BelnerenStrTyped(bool asc) : base(asc) { }

        public override int belneren(T x, T y)
        {
            return string.CompareOrdinal(x.ToString(), y.ToString());
        }
    }
}
