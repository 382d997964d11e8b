using System.IO;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.UIForms
{
    /// <summary>
    /// A file name with "..." to pick it: an open dialog when open, else a save dialog. Valid: a name is given;
    /// ValAsFileValid: the file exists.
    /// </summary>
    public class ucRequireFile : ucRequire
    {
        private readonly FileExtEnum ext;
        private readonly bool open;

        public ucRequireFile(bool compact, FileExtEnum ext, string l, bool open = false) : base(compact, l)
        {
            this.ext = ext;
            this.open = open;
        }

        protected override void hSel()
        {
            var f = open ? ExFileDialog.I.ShowOpen(true, ext) : ExFileDialog.I.ShowSave(true, ext);
            if (f != null) Val = f;
        }

        public override bool Valid => !Val.exIsNullOrWS();

        public bool ValAsFileValid => Valid && File.Exists(Val);
    }
}
