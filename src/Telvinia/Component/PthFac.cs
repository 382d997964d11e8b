/*
 * Builds Pth values; Split keeps empty segments, so "a//b" gives three.
 */
using System.Linq;

namespace Telvinia.Component
{
    public static class PthFac
    {
        public static Pth Split(string s, char sep) => new Pth(sep, s.Split(sep).ToList());

        public static Pth Empty(char sep) => new Pth(sep);
    }
}
