/*
 * File exception whose message says the named file cannot be created.
 */
namespace Telvinia.Data.Base {
    public class ExcFileCre : ExcFile
    {
        public ExcFileCre(string fn) : base(fn, "cannot create") { }
    }
}
