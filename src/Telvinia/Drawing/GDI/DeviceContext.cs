using System;
using System.Linq;
using System.Drawing;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// A .NET Device Context based on DCs from Win32 GDI
    /// </summary>
    public sealed class DeviceContext
    {
        /// <summary>
        /// Set the back color of a Win32 Device Context from a .NET Color
        /// </summary>
        /// <param name="hdc">Handle to a DC to set</param>
        /// <returns>The prior background color</returns>
        public static Color SetBkColor(IntPtr hdc, Color color)
        {
            var rgb = (((color.B & 0xFF) << 16) | ((color.G & 0xFF) << 8) | ((color.R & 0xFF)));
            int retVal = GDIWrappers.SetBkColor(hdc, rgb);
            return Color.FromArgb(retVal & 0xFF, (retVal >> 8) & 0xFF, (retVal >> 16) & 0xFF);
        }

        /// <summary>
        /// Set the background color of a System.Drawing.Graphics object to a .NET Color
        /// </summary>
        /// <param name="g">The Graphics object to set the background color on</param>
        /// <param name="color">The color to set as the background color</param>
        /// <returns>The prior background color</returns>
        public static Color SetBkColor(System.Drawing.Graphics g, Color color)
        {
            IntPtr hdc = g.GetHdc();
            Color rVal = SetBkColor(hdc, color);
            g.ReleaseHdc(hdc);
            return rVal;

        }

        /// <summary>
        /// Set the text color of a Win32 Device Context from a .NET Color
        /// </summary>
        public static Color SetTextColor(IntPtr hdc, Color color)
        {
            int rgb = (((color.B & 0xFF) << 16) | ((color.G & 0xFF) << 8) | ((color.R & 0xFF)));
            int retVal = GDIWrappers.SetTextColor(hdc, rgb);
            return Color.FromArgb(retVal & 0xFF, (retVal >> 8) & 0xFF, (retVal >> 16) & 0xFF);
        }

        /// <summary>
        /// Set the text color on a .NET graphics object
        /// </summary>
        public static Color SetTextColor(Graphics g, Color color)
        {
            IntPtr hdc = g.GetHdc();
            Color rVal = SetTextColor(hdc, color);
            g.ReleaseHdc(hdc);
            return rVal;
        }

        public static TextAlign SetTextAlign(IntPtr hdc, TextAlign align)
        {
            return (TextAlign)GDIWrappers.SetTextAlign(hdc, (uint)align);
        }

        public static TextAlign SetTextAlign(Graphics g, TextAlign align)
        {
            IntPtr hdc = g.GetHdc();
            TextAlign rv = SetTextAlign(hdc, align);
            g.ReleaseHdc(hdc);
            return rv;
        }

        public static int GetDeviceCaps(IntPtr hdc, DeviceCaps index)
        {
            return GDIWrappers.GetDeviceCaps(hdc, index);
        }

        public static int GetDeviceCaps(Graphics g, DeviceCaps index)
        {
            IntPtr hdc = g.GetHdc();
            int rv = GetDeviceCaps(hdc, index);
            g.ReleaseHdc(hdc);
            return rv;
        }

        public static MapMode SetMapMode(IntPtr hdc, MapMode mode)
        {
            if (mode == MapMode.INVALID)
                throw new ArgumentException("mode must not be MapMode.INVALID");
            return GDIWrappers.SetMapMode(hdc, mode);
        }

        public static MapMode SetMapMode(Graphics g, MapMode mode)
        {
            IntPtr hdc = g.GetHdc();
            MapMode rv = SetMapMode(hdc, mode);
            g.ReleaseHdc(hdc);

            return rv;
        }

        /// <summary>
        /// Invert a region in a System.Drawing.Graphics object
        /// </summary>
        /// <param name="g">The Graphics object to operate on</param>
        /// <param name="region">The region to invert</param>
        public static void InvertRegion(System.Drawing.Graphics g, System.Drawing.Region region)
        {
            System.IntPtr hrgn = region.GetHrgn(g);
            System.IntPtr hdc = g.GetHdc();
            DeviceContext.InvertRegion(hdc, hrgn);
            g.ReleaseHdc(hdc);
            region.ReleaseHrgn(hrgn);
        }

        /// <summary>
        /// Invert a region of a Win32 Device Context
        /// </summary>
        /// <param name="hdc">The Device Context to operate on</param>
        /// <param name="hrgn">The region to invert</param>
        public static void InvertRegion(System.IntPtr hdc, System.IntPtr hrgn)
        {
            GDIWrappers.InvertRgn(hdc, hrgn);
        }

        public static void InvertRect(System.IntPtr hdc, RECT r)
        {
            GDIWrappers.InvertRect(hdc, ref r);
        }

        public static void InvertRect(System.Drawing.Graphics g, Rectangle rect)
        {
            IntPtr hdc = g.GetHdc();
            RECT r = new RECT(rect.Left, rect.Right, rect.Top, rect.Bottom);
            DeviceContext.InvertRect(hdc, r);
            g.ReleaseHdc(hdc);
        }

        /// <summary>
        /// This function sets the two-dimensional linear
        ///     transformation between world space and page space for the
        ///     specified device context. This transformation can be used to
        ///     scale, rotate, shear, or translate graphics output.
        /// </summary>
        public static bool SetWorldTransform(System.IntPtr hdc, XFORM form)
        {
            return GDIWrappers.SetWorldTransform(hdc, ref form);
        }

        /// <summary>
        /// This function sets the two-dimensional linear
        ///     transformation between world space and page space for the
        ///     specified device context. This transformation can be used to
        ///     scale, rotate, shear, or translate graphics output.
        /// </summary>
        public static bool SetWorldTransform(System.Drawing.Graphics g, XFORM form)
        {
            bool rv = SetWorldTransform(g.GetHdc(), form);
            g.ReleaseHdc();
            return rv;
        }

        /// <summary>
        /// This function retrieves the current world-space to page-space
        /// transformation.
        /// </summary>
        /// <param name="hdc">[in] Device context from which world transformation
        /// data is to be retrieved.</param>
        /// <param name="form">[out] New transformation.</param>
        /// <returns>If the function succeeds, the return value is TRUE.</returns>
        public static bool GetWorldTransform(System.IntPtr hdc, out XFORM form)
        {
            return GDIWrappers.GetWorldTransform(hdc, out form);
        }

        /// <summary>
        /// This function retrieves the current world-space to page-space
        /// transformation.
        /// </summary>
        /// <param name="g">[in] Graphics object from which world transformation
        /// data is to be retrieved.</param>
        /// <param name="form">[out] New transformation.</param>
        /// <returns>If the function succeeds, the return value is TRUE.</returns>
        public static bool GetWorldTransform(System.Drawing.Graphics g, out XFORM form)
        {
            bool rv = GetWorldTransform(g.GetHdc(), out form);
            g.ReleaseHdc();
            return rv;
        }
    }
}
