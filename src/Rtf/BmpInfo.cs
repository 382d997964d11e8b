/*
 * Describes bitmap header values as tagged properties. Bits-per-pixel and width bytes carry an
 * attribute default of 24, and the plane count is fixed. The element has no children and writes
 * nothing to close.
 */
using Telvinia.Data.Base;

using System.ComponentModel;
using System.IO;


namespace Rtf
{
    /// <summary>
    /// see https://learn.microsoft.com/en-us/windows/win32/api/wingdi/ns-wingdi-bitmapinfoheader
    /// </summary>
    class BmpInfo : BaseElement
    {
        protected internal override bool mustHaveChildren => false;

        internal BmpInfo(int wbmwidthbytesN)
        {
            this.wbmwidthbytesN = wbmwidthbytesN;
        }
        protected internal override void terminate(StreamWriter w)
        {
         
        }

        [DefaultTag("wbmbitspixel"), DefaultValue(24)]
        protected internal int? wbmbitspixelN { get; set; }


        [DefaultTag("wbmplanes")]
        protected internal int? wbmplanesN { get { return 1; } }

        [DefaultTag("wbmwidthbytes"), DefaultValue(24)]
        protected internal int? wbmwidthbytesN { get; set; }




    }
}
