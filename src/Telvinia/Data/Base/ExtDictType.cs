/*
 * Extension methods that convert a string or boxed value to DictionaryType through ExEnum.toEnum.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public static class ExtDictType
    {

        public static DictionaryType toDictType(this string s) { return Telvinia.Component.ExEnum.toEnum<DictionaryType>(s); }
        public static DictionaryType toDictType(this object s) { return Telvinia.Component.ExEnum.toEnum<DictionaryType>(s); }

    }
}
