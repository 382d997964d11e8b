/*
 * Shows the installed version beside the released version reported by an update check, and offers
 * a download link and an update button. The constructor starts the check, and its completion
 * handler fills in the labels and enables the button only when a newer release exists. The button
 * handler first asks the registered observers to close the viewer, then copies the updater to the
 * temp folder, launches it with the stored download URL and exits the application.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace Telvinia.UIForms.TE
{
    /// <summary>
    /// used to check the current version of the application
    /// </summary>
    public partial class frmVersionCheck : Form
    {
        /// <summary>
        /// download path of latest version
        /// </summary>
        private string dlurl;

        /// <summary>
        /// Initializes a new instance of the <see cref="frmVersionCheck"/> class.
        /// </summary>
        public frmVersionCheck()
        {
            this.InitializeComponent();
            // Localization runs first, so the texts assigned below replace whatever it set on
            // those controls.
            Resources.ExLngTxts.LocalizeControl(this);
            this.CancelButton = this.btnClose;
            this.btnUpdateVersion.Enabled = false;
            this.lblInstalledVersion.Text = Application.ProductVersion;
            this.lblLinkLatest.Text = "";
            this.lblLinkLatest.LinkClicked += this.hcLblLinkLatest;
            Component.UpdateCheck uc = new Component.UpdateCheck();
            // The handler is subscribed before Start so that a completion raised during Start is
            // not missed.
            uc.UpdateInfoAvailable += this.hUpdateInfoAvailable;
            uc.Start(true);
        }

        private void hUpdateInfoAvailable(object sender, EventArgs e)
        {
            var uc = sender as Component.UpdateCheck;
            // On failure the link stays empty and the update button stays disabled, as the
            // constructor left them.
            if (!uc.CheckAvailable)
            {
                Component.ExTEMessageBoxIF.ActiveUIFB.ShowInfo(
                    "info.FileNotRetrieved");
                this.lblReleasedVersion.Text = Resources.ExLngTxts.ExlngDefTxt("info.VersionNotAvailable");
                return;
            }

            this.lblReleasedVersion.Text = uc.VersionData.last.ToString();
            this.lblLinkLatest.Text = uc.VersionData.txt;
            // The URL is kept on the link for clicks and in dlurl for the updater launch.
            this.lblLinkLatest.Links[0].LinkData = this.dlurl = uc.VersionData.url;
            Version instv = new Version(Application.ProductVersion);
            if (instv < uc.VersionData.last)
            {
                this.richTextBox1.Rtf = uc.ServerMessage;
                this.btnUpdateVersion.Enabled = true;
                this.btnUpdateVersion.Focus();
            }
            else
            {
                this.richTextBox1.Text = Resources.ExLngTxts.ExlngDefTxt(instv > uc.VersionData.last
                    ? "info.MessageInstalledVersionNewer"
                    : "info.MessageInstalledVersionEqual");
            }
        }

        private void hcLblLinkLatest(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Only absolute http or https link data is opened; any other value is ignored
                // without a message.
                if (e.Link.LinkData is string target
                    && Uri.TryCreate(target, UriKind.Absolute, out Uri uri)
                    && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                {
                    Process.Start(uri.AbsoluteUri);
                }
            }
            catch (System.ComponentModel.Win32Exception ee)
            {
                Component.ErrorManager.Write("Could not start the browser", ee);
            }
        }

        private void hcBtnUpdateVersion(object sender, EventArgs e)
        {
            if (!Component.ExTEMessageBoxIF.ActiveUIFB.ShowYesNo("frmVersionCheck.UpdateVersionShort",
                "frmVersionCheck.UpdateVersion"))
            {
                return;
            }

            // An observer must set the flag to true to allow the update; with no observers
            // registered, the handler returns here.
            var isSpexViewer = new Component.State<bool>(false);
            this.Notify(Component.WindowInfo.CloseViewer, isSpexViewer);
            if (!isSpexViewer.Value)
            {
                return;
            }

            // The updater and its DLL are run from copies in the temp folder, overwriting earlier
            // copies. Only a missing source file is handled here.
            string tempPath = Path.GetTempPath();
            string updaterFn = Path.Combine(tempPath, "TeUpdater.exe");
            string fileDownLoadFn = Path.Combine(tempPath, "FileDownload.dll");
            try
            {
                string path = Application.StartupPath;
                File.Copy(Path.Combine(path, "TeUpdater.exe"), updaterFn, true);
                File.Copy(Path.Combine(path, "FileDownload.dll"), fileDownLoadFn, true);
            }
            catch (FileNotFoundException ee)
            {
                Component.ErrorManager.Write("Could not create update exe", ee);
                Component.ExTEMessageBoxIF.ActiveUIFB.ShowError(
                    "frmVersionCheck.UpdaterNotFound");
                return;
            }

            // Quotes are percent-encoded so the URL stays one quoted argument, e.g. a"b becomes
            // a%22b; a null URL becomes an empty argument.
            string safeUrl = (this.dlurl ?? string.Empty).Replace("\"", "%22");
            // Arguments are the quoted startup path, the quoted URL and the current culture name,
            // such as de-DE.
            Process.Start(updaterFn, "\"" + Application.StartupPath + "\"" + " " + "\"" + safeUrl + "\"" + " " + 
                                     Data.Base.ExtLanguageText.getCurrentCulture(Resources.LanguageTexts.DefaultTexts).Name);
            Application.Exit();
        }

        #region IObservable
        private readonly System.Collections.Generic.List<Component.IObserver> observers = 
            new System.Collections.Generic.List<Component.IObserver>();

        public void Add(Component.IObserver ob)
        {
            this.observers.Add(ob);
        }

        public void Remove(Component.IObserver ob)
        {
            this.observers.Remove(ob);
        }

        /// <summary>
        /// Each observer gets the form's name, the window info and the same data array, in the
        /// order the observers were added.
        /// </summary>
        public void Notify(Component.WindowInfo info, params object[] data)
        {
            foreach (var ob in this.observers)
            {
                ob.Update(nameof(frmVersionCheck), info, data);
            }
        }
        #endregion  // IObservable
    }
}
