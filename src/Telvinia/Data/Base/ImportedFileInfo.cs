/*
 * Immutable summary of one imported file: its name, application and file type, cultures and text
 * count.
 */
using System;

namespace Telvinia.Data.Base
{
    public class ImportedFileInfo
    {
        public ImportedFileInfo(string fileName, ApplicationType appType, FileType fileType, CulEntryColl cultures, int textCount)
        {
            this.FileName = fileName;
            this.AppType = appType;
            this.FileType = fileType;
            this.Cultures = cultures;
            this.TextCount = textCount;
        }

        public string FileName { get; }
        public ApplicationType AppType { get; }
        public FileType FileType { get; }
        public CulEntryColl Cultures { get; }
        public int TextCount { get; }
        /// <summary>
        /// E.g. AppType WinCC7 gives "WinCC 7.0 (" plus the FileType name and ")". An AppType that
        /// toNameFull cannot map, such as NULL, makes this throw.
        /// </summary>
        public string TypeFull =>  String.Format("{0} ({1})", AppType.toNameFull(), FileType);
    }
}
