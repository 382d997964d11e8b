/*
 * Checks for updates. It picks a version-file URL from a marker read from a local data file,
 * downloads that file to the temp folder, and parses it into VersionData for the running product
 * version. Start always tries the internal variant first. If that download fails, the completion
 * handler retries once with the external variant, and after the final attempt it raises
 * UpdateInfoAvailable, whether or not data was obtained. VersionData stays null when nothing could
 * be fetched or parsed, and CheckAvailable and ServerMessage reflect that.
 */
namespace Telvinia.Component
{
    using System;
    using System.Windows.Forms;
    using System.Diagnostics;

    using FileDownload;

    using Telvinia.Resources;
    using static Telvinia.Resources.S;

    using System.IO;
    using System.Configuration;

    public class UpdateCheck
    {
        public static string GetVersionFile(bool intern)
        {
            // Stays empty when the data file is missing or unreadable, and an empty file makes
            // ReadLine return null; in both cases no marker matches and the standard URL is used.
            string s = "";
            try
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(System.IO.Path.Combine(Application.StartupPath, "TranslationEditor.dat")))
                {
                    s = sr.ReadLine();
                }
            }
            catch (Exception)
            {
                ErrorManager.Write("TranslationEditor.dat not found. Using fallback.", ErrorType.Info);
            }

            // Only the first line is compared. For the PROVERNET marker the intern flag chooses
            // between two URLs; the other markers ignore it.
            if (s == UPD.PROVEREXT)
                return OnServer(UPD.AVEXT);
            if (s == UPD.PROVERNET && intern)
                return OnServer(UPD.AVINT);
            if (s == UPD.PROVERNET && !intern)
                return OnServer(UPD.AVNETEXT);
            if (s == UPD.PROVERENT)
                return OnServer(UPD.AVENTEXT);

            return OnServer(UPD.AVSTD);
        }

        /// <summary>
        /// the version file on the server named by the setting "UpdateBaseAddress" (appSettings), if there is one
        /// </summary>
        public static string OnServer(string url)
        {
            // When the setting is present, only the path and query of the URL are kept and
            // appended to the base with its trailing slash removed; e.g. base "B/" and path
            // "/p/v.xml" give "B/p/v.xml".
            var b = ConfigurationManager.AppSettings["UpdateBaseAddress"];
            return b == null ? url : b.TrimEnd('/') + new Uri(url).PathAndQuery;
        }

        public VersionData VersionData { get; private set; }

        public event EventHandler UpdateInfoAvailable;

        public bool IsInternal { get; set; }

        public bool CheckAvailable { get { return this.VersionData != null; } }

        public string ServerMessage
        {
            get
            {
                if (this.CheckAvailable)
                {
                    // German text is chosen only when the culture name is exactly "de-DE"; every
                    // other culture gets the English text. The characters of ENL are then trimmed
                    // from both ends.
                    var s = Telvinia.Resources.LanguageTexts.DefaultTexts.CurrentCulture.Name == "de-DE" ? VersionData.de : VersionData.en;
                    return s.Trim(ENL.ToCharArray());
                }
                return null;
            }
        }

        public void Start(bool async)
        {
            // The assignment sets IsInternal to true and passes that value on, so every Start
            // begins with the internal variant whatever the property held before.
            var url = GetVersionFile(this.IsInternal = true);
            var d = new FileDownloader() { Overwrite=true };
            {
                d.DownloadCompleted += hDownloadCompleted;
                Trace.WriteLine("starte versioncheck (" + url + ")");

                // The retry in the handler always uses DownloadAsync, even when Start was called
                // synchronously.
                if (async)
                    d.DownloadAsync(url, System.IO.Path.GetTempPath());
                else
                    d.Download(url, System.IO.Path.GetTempPath());
            }
        }

        private void hDownloadCompleted(object sender, FileDownloadCompletedEventArgs e)
        {
            // Cleared first so that a failed attempt never leaves data from an earlier check in
            // place.
            this.VersionData = null;
            if (e.Error != null)
            {
                ErrorManager.Write("Could not retrieve version file", e.Error);
                // IsInternal also acts as the retry guard. It is set to false before the second
                // download, so a second failure takes the else branch and raises the event instead
                // of retrying again.
                if (this.IsInternal)
                {
                    var url = GetVersionFile(this.IsInternal = false);
                    var d = new FileDownloader() { Overwrite=true };
                    {
                        d.DownloadCompleted += hDownloadCompleted;

                        Trace.WriteLine("starte 2. versioncheck (" + url + ")");
                        d.DownloadAsync(url, System.IO.Path.GetTempPath());
                    }
                }
                else if (this.UpdateInfoAvailable != null)
                    this.UpdateInfoAvailable(this, EventArgs.Empty);
            }
            else
            {
                Trace.WriteLine("versioncheck ok (" + e.Result + ")");
                try { 
                    // A parse failure is logged and leaves VersionData null; the event is still
                    // raised below.
                    this.VersionData = VersionData.V44Find(e.Result.FileToXMLDoc(), new Version(Application.ProductVersion));
                }
                catch (Exception x) { ErrorManager.Write("Could not retrieve version file", x); }

                // The downloaded temp file is deleted whether or not parsing succeeded.
                if (System.IO.File.Exists(e.Result))
                    System.IO.File.Delete(e.Result);

                if (this.UpdateInfoAvailable != null)
                    this.UpdateInfoAvailable(this, EventArgs.Empty);
            }
        }
    }
}
