using System.Runtime.InteropServices;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// Win32 SIZE: the width and height of a rectangle (GetTextExtentPoint32W).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct SIZE
    {
        public int cx;
        public int cy;
    }
}
