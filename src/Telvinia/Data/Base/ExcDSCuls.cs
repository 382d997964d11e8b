/*
 * Database exception with a fixed message about mismatched data source cultures.
 */
namespace Telvinia.Data.Base {
    public class ExcDSCuls : ExcDB
    {
        public ExcDSCuls() : base("cultures of the data source do not match") { }
    }
}
