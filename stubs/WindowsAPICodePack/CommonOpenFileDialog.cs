// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (the Windows API Code Pack, not to be
// had here): the folder picker is the WinForms FolderBrowserDialog, the file picker the OpenFileDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2,
    }

    public class CommonOpenFileDialog : System.IDisposable
    {
        public string Title { get; set; }
        public string InitialDirectory { get; set; }
        public bool IsFolderPicker { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            // Title is shown as the folder browser's description text, not as the window caption
            // the Code Pack's dialog gives it.
            if (IsFolderPicker)
                using (var d = new FolderBrowserDialog() { Description = Title, SelectedPath = InitialDirectory })
                    return result(d.ShowDialog(), d.SelectedPath);
            using (var d = new OpenFileDialog() { Title = Title, InitialDirectory = InitialDirectory })
                return result(d.ShowDialog(), d.FileName);
        }

        private CommonFileDialogResult result(DialogResult dr, string fn)
        {
            if (dr != DialogResult.OK) return CommonFileDialogResult.Cancel;
            FileName = fn;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose() { }
    }
}
