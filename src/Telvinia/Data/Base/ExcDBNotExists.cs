/*
 * Database exception whose message names a database that does not exist.
 */
namespace Telvinia.Data.Base {
    public class ExcDBNotExists : ExcDB
    {
        public ExcDBNotExists(string db) : base($"database does not exist: {db}") { }
    }
}
