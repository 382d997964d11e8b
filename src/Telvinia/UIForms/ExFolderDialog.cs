/*
 * Shows folder pickers and returns the chosen path, or null. ShowFld with path arguments and
 * ShowFldPth go through ShowWACP, a Windows API Code Pack folder picker. ShowFld(), ShowFldDscKey
 * and ShowFldDsc use the Windows Forms FolderBrowserDialog instead. ShowFldPth starts at a given
 * path and stores a chosen folder as the session's LastDirectory.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using System;
using System.Collections.Concurrent;
using static Telvinia.Component.ExString;

namespace Telvinia.UIForms {
    public class ExFolderDialog : ExFolderDialogIF {

        public static readonly ExFolderDialog I = new ExFolderDialog();

        public string ShowFld(SessionIF1 s) => ShowFldPth(s, s.UserSettings.LastDirectory);

        public string ShowFld() {
            return ShowFldDsc(null);
        }

        public string ShowFldDscKey(string dscKey) {
            // The key is looked up as text through ExLngTxts before it becomes the description.
            return ShowFldDsc(ExLngTxts.ExlngDefTxt(dscKey));
        }

        public string ShowFldDsc(string dscKey) {
            var x = new System.Windows.Forms.FolderBrowserDialog() {
                Description = dscKey
            };
            // Only OK returns a path; any other result returns null.
            return x.ShowDialog() == System.Windows.Forms.DialogResult.OK ? x.SelectedPath : null;
        }

        public string ShowFldPth(SessionIF1 s, string path) {
            string x = ShowFld(null, path);
            // On cancel this returns null and leaves LastDirectory unchanged. Otherwise the value
            // of the assignment, the chosen path, is returned.
            return x == null ? null : s.UserSettings.LastDirectory = x;
        }

        public string ShowFld(string dsc = null, string path = null, Boolean showBtn = true) => ShowWACP(dsc, path, showBtn);

        private string ShowForms(string dsc = null, string path = null, Boolean showBtn = true) {
            var x = new System.Windows.Forms.FolderBrowserDialog() {
                Description = dsc,
                SelectedPath = path,
                ShowNewFolderButton = showBtn
            };
            return x.ShowDialog() == System.Windows.Forms.DialogResult.Cancel ? null : x.SelectedPath;
        }
        private string ShowWACP(string dsc = null, string path = null, Boolean showBtn = true) {
            using (var x = new Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog() {
                Title = dsc,
                InitialDirectory = path,
                IsFolderPicker = true,
            }) {
                // Only Cancel gives null; any other result returns FileName, which with
                // IsFolderPicker is the chosen folder. The using block disposes the dialog.
                return x.ShowDialog() == Microsoft.WindowsAPICodePack.Dialogs.CommonFileDialogResult.Cancel ? null : x.FileName;
            }
        }
    }
}
