/*
 * Maps each EnumTelviniaDBType to a name prefix and prepends it, e.g. AddPrefix(Translation, "de")
 * gives "trans_de", while All adds nothing; any other value throws.
 */
namespace Telvinia.Data.Base
{
    public static class ExEnumTelviniaDBType
    {
        public static string ToPrefix(this EnumTelviniaDBType t)
        {
            switch (t)
            {
                case EnumTelviniaDBType.Translation: return "trans_";
                case EnumTelviniaDBType.Terminology: return "term_";
                case EnumTelviniaDBType.TranslationMemory: return "tm_";
                case EnumTelviniaDBType.All: return string.Empty;
            }
            throw null;
        }
        public static string AddPrefix(this EnumTelviniaDBType t, string s) { return t.ToPrefix() + s; }
    }
}
