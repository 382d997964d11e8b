using System;

namespace Telvinia.Component
{
    public static class ExEnum
    {
        /// <summary>The enum member of this name (or number).</summary>
        public static T toEnum<T>(this string s) where T : struct => (T)Enum.Parse(typeof(T), s);

        /// <summary>The enum member of a stored value: its name or its number.</summary>
        public static T toEnum<T>(this object o) where T : struct => o.ToString().toEnum<T>();
    }
}
