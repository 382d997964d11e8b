/*
 * Parses a string into EnumFilterResultSL through the generic toEnum helper.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public static class ExtFilterResult
    {
        public static EnumFilterResultSL toEnumFilterResult(this string s) => s.toEnum<EnumFilterResultSL>();
    }
}
