using System.Drawing;

namespace Telvinia.Drawing.GDI
{
    public static class GDIHelpers
    {
        /// <summary>
        /// An extension method that converts a .NET Color type to a colorref used in Win32 GDI API calls.
        /// </summary>
        /// <param name="color">The .NET color to convert</param>
        /// <returns>A GDI compatible colorref</returns>
        public static uint GetRBGFromColor(this System.Drawing.Color color)
        {

            uint rgb = (uint)(color.R + (color.G << 8) + (color.B << 16));
            return rgb;
        }
    }
}
