/*
 * Top-level RTF document that owns the shared font and color tables. It runs the body's two header
 * passes and then writes the header and the body inside one outer brace group. File, memory
 * stream, clipboard and DataObject output all go through emitToStream. body must be assigned
 * before any output method is called.
 */
using System;
using System.IO;


using System.Windows.Forms;



using Telvinia.TE.Forms;
using Telvinia.Component;
using Telvinia.Data.Base;

using System.Globalization;

using CultureInfo = System.Globalization.CultureInfo;
using System.Dynamic;
using System.ComponentModel;
using Telvinia.Data.RalroRix;

namespace Rtf
{
    public class RtfDoc : BaseElement
    {
        internal Body body;
        internal Header header;
        internal ManageSet mgs;

        protected internal override void terminate(StreamWriter w)
        {

        }
        protected internal override bool mustHaveChildren => false;

        public RtfDoc()
        {
            mgs = new ManageSet();
            // The automatic font and color entries are registered before any body content adds its
            // own entries.
            mgs.font_m.registerByHandle(new AutoFontEntry());
            mgs.color_m.list.Add(new AutoColorTableEntry());

        }

        protected internal virtual void toClipBoard()
        {
            var mstrm = new MemoryStream();
            emitToStream(mstrm);


            DataObject rtfdata = new DataObject();
            rtfdata.SetData(DataFormats.Rtf, mstrm);

            // Passing true keeps the data on the clipboard after the application exits.
            Clipboard.SetDataObject(rtfdata, true);
        }

        protected internal virtual void emitToFile(string path = null, string filename = null, string fileExtension = null)
        {
            // A given path is used as the full file name and the other arguments are ignored.
            // Without a path the file goes to the desktop; for example, fileExtension "txt" with
            // no filename gives testfile.txt.
            var p = path ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), filename ?? "testfile." + (fileExtension ?? "rtf"));
            using (FileStream fs = new FileStream(p, FileMode.Create))
            {
                emitToStream(fs);
                fs.Flush();
                fs.Close();
            }
        }

        protected internal virtual void emitToDataObject(DataObject dataobj)
        {
         
            dataobj.SetData(DataFormats.Rtf, CreateMS());
        }

        public static MemoryStream CreateMS(CnPDataGridView dgv)
        {
            return new RtfDoc() { body = new TranslationsRtfBody(dgv, null) }.CreateMS();
        }
        public MemoryStream CreateMS()
        {
            
            var mstrm = new MemoryStream();
            emitToStream(mstrm);
            // The stream is returned without rewinding, so Position sits at the end of the written
            // data.
            return mstrm;

        }

        protected internal virtual void emitToStream(Stream stream)
        {
            emit(new StreamWriter(stream) { AutoFlush = true });
        }

        protected internal override void emit(StreamWriter w)
        {
            // createHeaderData must run before linkHeaderData, and both must run before the Header
            // is built, so the header contains every font and color the body registered.
            body.createHeaderData(mgs);
            body.linkHeaderData(mgs);
            header = new Header(mgs);
            BaseElement.enBrace(w, header.emit, body.emit);

        }
    }
}
