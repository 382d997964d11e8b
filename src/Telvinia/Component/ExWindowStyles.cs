/*
 * Casts WindowStyles to and from int; toWS has no range check.
 */
namespace Telvinia.Component
{
    public static class ExWindowStyles
    {
        public static int toInt(this WindowStyles m) { return (int)m; }

        public static WindowStyles toWS(this int i) { return (WindowStyles)i; }
    }
}
