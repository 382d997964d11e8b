using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

using Telvinia.Data.Base;
using Telvinia.TE.Forms;

namespace Rtf
{
    class Pict : BodyElement
    {
        [DllImport("gdi32")]
        public static extern int GetEnhMetaFileBits(int hemf, int cbBuffer, byte[] lpbBuffer);

        readonly Image img;

        protected void getData(StreamWriter w)
        {
            w.Write(pics.VAR);
        }

        public enum PictType
        {
            emfblip, //enhanced metafile (Windows).
            pngblip,  //Portable Network Graphics (PNG).
            jpegblip, //JPEG image.
            macpict,    //Mac OS PICT format.
            pmmetafileN, //OS/2 metafile N.
            wmetafileN, //Windows metafile N.
            dibitmap0, //Windows device-independent bitmap with header, followed by the written bits.
            wbitmap0  //Windows device-dependent bitmap; all bits are contained in the written data. 
        }

        internal Pict(FieldImageIF iimg, PictType typ = PictType.wmetafileN)
        {
            this.type = typ;
            Graphics SomeGraph = Graphics.FromHwnd(IntPtr.Zero);
            var size = iimg.GetSize(SomeGraph);
            SomeGraph.Dispose();
            img = new Bitmap(size.Width, size.Height);
            using (var imgGraph = Graphics.FromImage(img))
                iimg.DrawGDI(imgGraph, 0, 0,new Rectangle(Point.Empty,size));
            children = new List<BaseElement>() { new PictSize(size) };
        }

        protected internal override void emit(StreamWriter w)
        {
            getData(w);
        }

        [DefaultTag("pict")]
        protected internal bool pict => true;

        [DefaultValue(null)]
        [EnumTag]
        protected internal PictType? type { get; set; }
    }
}
