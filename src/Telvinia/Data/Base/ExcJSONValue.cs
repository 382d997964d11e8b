/*
 * JSON document exception that quotes a field name and shows its invalid value.
 */
namespace Telvinia.Data.Base {
    public class ExcJSONValue : ExcJSONDoc
    {
        public ExcJSONValue(string name, string val) : base($"invalid value of \"{name}\": {val}") { }
    }
}
