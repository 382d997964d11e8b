/*
 * Carries the outcome of one download: the exception if it failed, else null, and the target file
 * path.
 */
using System;

namespace FileDownload
{
    public class FileDownloadCompletedEventArgs : EventArgs
    {
        public FileDownloadCompletedEventArgs(Exception error, string result)
        {
            Error = error;
            Result = result;
        }

        public Exception Error { get; }

        /// <summary>The downloaded file.</summary>
        public string Result { get; }
    }
}
