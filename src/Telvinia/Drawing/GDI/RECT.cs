using System.Runtime.InteropServices;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// Win32 RECT: the edges of a rectangle, in the field order the API expects.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public RECT(int left, int right, int top, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
