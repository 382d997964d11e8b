/*
 * Shows the standard Windows open and save file dialogs and returns the chosen path or paths, or
 * null on Cancel. The filters are built from FileExtEnum values. Overloads that take a session
 * open in that session's last directory and, after a choice, store the chosen file's folder back
 * into it. Overloads that take a bool instead choose between two filter builders and set the
 * default extension from the first listed type. EXTWfSdDEBUG adds bitmap helpers: saving to the
 * desktop, loading a .bmp from path fragments, and turning a bitmap into an icon.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Telvinia.UIForms
{
    public class ExFileDialog : ExFileDialogIF
    {
        /// <summary>
        /// Shared instance, exposed through the interface.
        /// </summary>
        public static readonly ExFileDialogIF I = new ExFileDialog();
        public List<string> ShowOpenMulti(SessionIF1 s, params FileExtEnum[] exts)
        {
            // With no extensions, the filter falls back to the wildcard form. Otherwise each
            // extension's filter text is joined in the order given.
            string filter = exts.Count() > 0 ? exts.Aggregate(string.Empty, (seed, p) => seed + p.CreateFileFilterWithKey()) : ExFileExtEnum.CreateDialogFilterAsterisk();
            OpenFileDialog fd = new OpenFileDialog()
            {
                Multiselect = true
              ,
                RestoreDirectory = true
              ,
                InitialDirectory = (s != null) ? s.UserSettings.LastDirectory : null
              ,
                Filter = filter
            };
            // Any result other than Cancel is treated as a confirmed choice.
            if (fd.ShowDialog() == DialogResult.Cancel) { return null; }
            // FileName holds the first selected file, so that file's folder becomes the last
            // directory.
            if (s != null) { s.UserSettings.LastDirectory = Path.GetDirectoryName(fd.FileName); }
            return fd.FileNames.ToList();
        }

        public string ShowOpen(SessionIF1 s, params FileExtEnum[] exts)
        {
            return ShowOpen(s, exts.ToList());
        }
        public string ShowOpen(SessionIF1 s, List<FileExtEnum> exts)
        {
            OpenFileDialog fd = new OpenFileDialog()
            {
                RestoreDirectory = true
              ,
                InitialDirectory = (s != null) ? s.UserSettings.LastDirectory : null
              ,
                Filter = ExFileExtEnum.CreateDialogFilterWithKey(exts, true, "All Types")
            };
            if (fd.ShowDialog() == DialogResult.Cancel) { return null; }
            if (s != null) { s.UserSettings.LastDirectory = Path.GetDirectoryName(fd.FileName); }
            return fd.FileName;
        }

        public string ShowOpen(bool useKey, params FileExtEnum[] e)
        {
            return ShowOpen(useKey, e.ToList());
        }
        /// <summary>
        /// exts must have at least one element, because exts[0] throws on an empty list. The
        /// default extension is the first enum value's ToString().
        /// </summary>
        public string ShowOpen(bool useKey, List<FileExtEnum> exts)
        {
            OpenFileDialog fd = new OpenFileDialog()
            {
                DefaultExt = exts[0].ToString(),
                InitialDirectory = null,
                RestoreDirectory = true,
                Multiselect = false,
                Filter = (useKey) ? ExFileExtEnum.CreateDialogFilterWithKey(exts, true, true, true) : ExFileExtEnum.CreateDialogFilterWithOKey(exts, true, true, true)
            };
            // Unlike the session overloads, this one records no last directory.
            if (fd.ShowDialog() == DialogResult.Cancel) { return null; }

            return fd.FileName;
        }

        public string ShowSave(SessionIF1 s, params FileExtEnum[] exts)
        {
            return ShowSave(s, null, exts);
        }

        public string ShowSave(SessionIF1 s, string suggestedName, params FileExtEnum[] exts)
        {
            SaveFileDialog fd = new SaveFileDialog()
            {
                RestoreDirectory = true,
                InitialDirectory = (s != null) ? s.UserSettings.LastDirectory : null,
                Filter = ExFileExtEnum.CreateDialogFilterWithKey(exts, true, true, false)
            };
            // Set before the dialog is shown, so it opens with the suggested name already filled
            // in.
            fd.FileName = suggestedName;
            if (fd.ShowDialog() == DialogResult.Cancel) { return null; }
            if (s != null) { s.UserSettings.LastDirectory = Path.GetDirectoryName(fd.FileName); }
            return fd.FileName;
        }

        public string ShowSave(bool useKey, FileExtEnum e, string title = null)
        {
            // exToList turns the single type into a list, so the list overload and its non-empty
            // rule apply.
            return ShowSave(useKey, e.exToList(), title);
        }
        public string ShowSave(bool useKey, string title, params FileExtEnum[] exts)
        {
            return ShowSave(useKey, exts.ToList(), title);
        }
        /// <summary>
        /// Same non-empty rule as the open overload. A null title leaves the dialog's default
        /// caption.
        /// </summary>
        public string ShowSave(bool useKey, List<FileExtEnum> exts, string title = null)
        {
            SaveFileDialog fd = new SaveFileDialog() { Title = title };
            fd.DefaultExt = exts[0].ToString();
            fd.RestoreDirectory = true;

            fd.Filter = (useKey) ? ExFileExtEnum.CreateDialogFilterWithKey(exts, true, true, true) : ExFileExtEnum.CreateDialogFilterWithOKey(exts, true, true, true);
            if (fd.ShowDialog() == DialogResult.Cancel) { return null; }
            return fd.FileName;
        }
    }
    public static class EXTWfSdDEBUG
    {
        public static void saveToDesktop(this System.Drawing.Bitmap bm)
        {
            // Always writes to the same fixed file name on the desktop.
            string destFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "test.bmp");
            bm.Save(destFile);
        }
        public static System.Drawing.Bitmap load(this string s, params string[] frgs)
        {
            string f = s;
            // Fragments are joined onto s as path segments, and ".bmp" is appended. For example, s
            // "C:\img" with "a" and "b" gives C:\img\a\b.bmp.
            for (int i = 0; i < frgs.Length; ++i) { f = Path.Combine(f, frgs[i]); }
            f += ".bmp";

            System.Drawing.Image img = System.Drawing.Image.FromFile(f);
            // Returns null when the loaded image is not a Bitmap, such as a metafile.
            if (img is System.Drawing.Bitmap) { return img as System.Drawing.Bitmap; }
            return null;
        }
        public static System.Drawing.Icon toIcon(this System.Drawing.Bitmap i)
        {
            // GetHicon creates a native handle, and Icon.FromHandle does not take ownership of it.
            // The icon is therefore cloned before DestroyIcon frees the handle in finally.
            IntPtr h = i.GetHicon();
            try
            {
                using (System.Drawing.Icon tmp = System.Drawing.Icon.FromHandle(h)) { return (System.Drawing.Icon)tmp.Clone(); }
            }
            finally { DestroyIcon(h); }
        }
        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);
    }
}
