/*
 * Database exception for an existing database; the parameterless form leaves the name empty.
 */
namespace Telvinia.Data.Base {
    public class ExcDBExists : ExcDB
    {
        public ExcDBExists() : this(string.Empty) { }
        public ExcDBExists(string db) : base($"database exists already: {db}") { }
    }
}
