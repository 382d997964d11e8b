using System.Runtime.InteropServices;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// Win32 XFORM: the world-space to page-space transformation (Set/GetWorldTransform).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct XFORM
    {
        public float eM11;
        public float eM12;
        public float eM21;
        public float eM22;
        public float eDx;
        public float eDy;
    }
}
