/*
 * JSON document exception naming an unrecognized type and its version number.
 */
namespace Telvinia.Data.Base {
    public class ExcFileJSONTypeRec : ExcJSONDoc
    {
        public ExcFileJSONTypeRec(string typ, double ver) : base($"unknown type or version: {typ} {ver}") { }
    }
}
