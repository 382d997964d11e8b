/*
 * I/O exception for a file; the protected constructor puts a given message before the name.
 */
namespace Telvinia.Data.Base {
    public class ExcFile : ExcIO
    {
        public ExcFile(string fn) : base($"file not found: {fn}") { }
        protected ExcFile(string fn, string msg) : base($"{msg}: {fn}") { }
    }
}
