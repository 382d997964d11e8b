using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// exception must be inside of telvinia.data.base so it is easy to replace the
    /// class in tia for using the same code in different experiments

    /// <summary>
    /// You are trying to create a <see cref="TermSubCellIF"/> outside of a language
    /// </summary>
    public class DSETermiCulMismatch : DataSourceException
    {
        public DSETermiCulMismatch() : base()
        { }

    }
}
