/*
 * Extension methods that convert a string or boxed value to FileType through ExEnum.toEnum.
 */
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public static class ExtFileType
    {

        public static FileType toFileType(this string s) { return Telvinia.Component.ExEnum.toEnum<FileType>(s); }
        public static FileType toFileType(this object s) { return Telvinia.Component.ExEnum.toEnum<FileType>(s); }

    }
}
