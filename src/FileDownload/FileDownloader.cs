/*
 * Downloads a URL into a folder, either on the calling thread or on a thread-pool thread. Each
 * call raises DownloadCompleted once, on the thread that ran it, whether it succeeded or failed.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;

namespace FileDownload
{
    /// <summary>Fetches a URL into a folder, under the URL's file name; reports the outcome through DownloadCompleted.</summary>
    public class FileDownloader
    {
        /// <summary>
        /// Passed to the request in milliseconds; the default is 100 seconds.
        /// </summary>
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(100);

        public bool Overwrite { get; set; }

        public event EventHandler<FileDownloadCompletedEventArgs> DownloadCompleted;

        public void Download(string url, string folder)
        {
            string fn = null;
            Exception error = null;
            try
            {
                fn = Path.Combine(folder, Path.GetFileName(new Uri(url).LocalPath));
                // An existing file without Overwrite is an error, and it is reported, not thrown.
                if (File.Exists(fn) && !Overwrite)
                    throw new IOException("File exists: " + fn);
                var rq = WebRequest.Create(url);
                rq.Timeout = (int)Timeout.TotalMilliseconds;
                using (var rs = rq.GetResponse())
                using (var src = rs.GetResponseStream())
                using (var dst = File.Create(fn))
                    src.CopyTo(dst);
            }
            catch (Exception x)
            {
                // Any failure is captured; fn may already be set, so Result can name a file that
                // was never written.
                error = x;
            }
            DownloadCompleted?.Invoke(this, new FileDownloadCompletedEventArgs(error, fn));
        }

        public void DownloadAsync(string url, string folder)
        {
            // Returns at once, and the event is raised later on a pool thread.
            ThreadPool.QueueUserWorkItem(_ => Download(url, folder));
        }
    }
}
