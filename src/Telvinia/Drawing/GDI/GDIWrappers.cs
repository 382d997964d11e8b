using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Telvinia.Drawing.GDI
{
    /// <summary>
    /// A class to wrap top level GDI functions.
    /// </summary>
    public sealed class GDIWrappers
    {
        /// <summary>
        /// The SetBkMode function sets the background mix mode of the specified device context.
        /// The background mix mode is used with text, hatched brushes, and pen styles that are not solid lines.
        /// </summary>
        /// <param name="hdc">[in] Handle to the device context.</param>
        /// <param name="mode">[in] Background mode. This parameter can be one of the following values.</param>
        /// <returns>
        /// If the function succeeds, the return value specifies the previous background mode.
        /// If the function fails, the return value is 0.
        /// </returns>
        [DllImport("gdi32.dll")]
        public static extern int SetBkMode(IntPtr hdc, int mode);

        /// <summary>
        /// Selects an object into the specified device context (DC). The new object replaces the previous object of the same type.
        /// </summary>
        /// <param name="hdc">A handle to the DC.</param>
        /// <param name="hgdiObj">
        /// A handle to the object to be selected. The specified object must have been created using one of the following functions.
        /// </param>
        /// <returns>
        /// If the selected object is not a region and the function succeeds, the return value is a handle to the object being replaced.
        /// </returns>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiObj);

        /// <summary>
        /// Deletes a logical pen, brush, font, bitmap, region, or palette, freeing all system resources associated with the object.
        /// After the object is deleted, the specified handle is no longer valid.
        /// </summary>
        /// <param name="hObject">A handle to a logical pen, brush, font, bitmap, region, or palette.</param>
        /// <returns>True if the function succeeds.</returns>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);

        [DllImport("gdi32.dll")]
        public static extern int SetTextColor(IntPtr hdc, int color);


        /// <summary>
        /// Set the color of the background. This is also used by ExtTextOut() as it
        /// requires this to be set prior to the call.
        /// </summary>
        /// <param name="hdc">A handle to the DC.</param>
        /// <param name="color">The new background color.</param>
        [DllImport("gdi32.dll")]
        public static extern int SetBkColor(IntPtr hdc, int color);

        [DllImport("gdi32.dll")]
        public static extern int GetTextExtentPoint32W(IntPtr hdc, byte[] str,
            int len, ref SIZE size);

        [DllImport("gdi32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetTextExtentExPointW(IntPtr hdc, string str, int len,
            int nmax, ref IntPtr fit, [In, Out] int[] pdx, ref SIZE size);

        [DllImport("gdi32.dll")]
        public static extern int ExtTextOutW(IntPtr hdc, int x, int y, uint options,
            ref RECT clip, byte[] str, int len, IntPtr spacings);

        /// <summary>
        ///     The SetTextAlign function sets the text alignment for the
        ///     specified device context.
        /// </summary>
        /// <param name="hdc">[in] Handle to the device context.</param>
        /// <param name="align">[in] Specifies text-alignment setting. This parameter can be one or more
        /// of the following values.</param>
        [DllImport("gdi32.dll")]
        public static extern uint SetTextAlign(IntPtr hdc, uint align);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, DeviceCaps index);

        [DllImport("gdi32.dll")]
        public static extern bool GetTextMetricsW(IntPtr hdc, out TextMetric lptm);

        [DllImport("gdi32.dll")]
        public static extern MapMode SetMapMode(IntPtr hdc, MapMode mode);

        /// <summary>
        /// The InvertRgn function inverts colors in a region.
        /// </summary>
        /// <param name="hdc">[in] Handle to the device context.</param>
        /// <param name="hrgn">[in] Handle to the region to be inverted. The coordinates for the region are
        /// specified in device units.</param>
        [DllImport("gdi32.dll")]
        public static extern bool InvertRgn(System.IntPtr hdc, System.IntPtr hrgn);

        /// <summary>
        /// The InvertRect function inverts a rectangle in a device context
        /// by performing a logical NOT operation on the color values for each pixel in the rectangle's interior.
        /// </summary>
        /// <param name="hdc">[in] Handle to the device context.</param>
        /// <param name="rect">[in] Pointer to a RECT structure that contains the logical
        /// coordinates of the rectangle to be inverted.</param>
        [DllImport("user32.dll")]
        public static extern bool InvertRect(System.IntPtr hdc, ref RECT rect);

        /// <summary>
        ///     This function sets the two-dimensional linear
        ///     transformation between world space and page space for the
        ///     specified device context. This transformation can be used to
        ///     scale, rotate, shear, or translate graphics output.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool SetWorldTransform(System.IntPtr hdc, ref XFORM form);

        /// <summary>
        /// This function retrieves the current world-space to page-space
        /// transformation.
        /// </summary>
        /// <param name="hdc">[in] Device context from which world transformation
        /// data is to be retrieved.</param>
        /// <param name="form">[out] New transformation.</param>
        /// <returns>If the function succeeds, the return value is TRUE.</returns>
        [DllImport("gdi32.dll")]
        public static extern bool GetWorldTransform(System.IntPtr hdc, out XFORM form);
    }
}
