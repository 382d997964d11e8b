/*
 * I/O exception whose message names a folder that is empty.
 */
namespace Telvinia.Data.Base {
    public class ExcFldEmpty : ExcIO
    {
        public ExcFldEmpty(string fld) : base($"folder is empty: {fld}") { }
    }
}
