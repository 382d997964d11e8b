/*
 * Groups a file by itself: the group holds the file's directory and a list with only that file.
 */
using System.Collections.Generic;
using System.IO;

namespace Telvinia.Component
{
    /// <summary>
    /// jede Datei fuer sich
    /// </summary>
    public class FileAggregatorSingleFile : FileAggregatorIF
    {
        public static readonly FileAggregatorSingleFile I = new FileAggregatorSingleFile();

        public string CacheKey => "single";

        public FileAggregat FileToFileGrp(FileInfo fn) => new FileAggregat(fn.DirectoryName, new List<FileInfo> { fn });
    }
}
