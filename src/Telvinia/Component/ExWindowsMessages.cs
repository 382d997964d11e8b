/*
 * Casts between WindowsMessages and int; undefined int values pass unchecked.
 */
namespace Telvinia.Component
{
    public static class ExWindowsMessages
    {
        public static int toInt(this WindowsMessages m) => (int)m;
        public static WindowsMessages toWM(this int i) => (WindowsMessages)i;
    }
}
