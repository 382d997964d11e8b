/*
 * Supplies bitmaps for completion entries, looked up by index or by object, at a settable size.
 */
using System;
using System.Drawing;

namespace Telvinia.AutoCompletion
{
    public interface IIconProvider
    {
        System.Drawing.Bitmap getIcon(Int32 n);
        System.Drawing.Bitmap getIcon(Object o);

        Size Size { get; set; }
    }
}
