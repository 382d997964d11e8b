/*
 * Groups a file with every file in its folder that fits the pattern Dictionary.??.xaml; the file
 * passed in is part of the group only if GetFiles returns it too.
 */
using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>
    /// alle Dictionary.??.xaml eines Ordners (eine je Sprache)
    /// </summary>
    public class FileAggregatorXBraberix : FileAggregatorIF
    {
        public static readonly FileAggregatorXBraberix I = new FileAggregatorXBraberix();

        public string CacheKey => "xbraberix";

        public FileAggregat FileToFileGrp(FileInfo fn) => new FileAggregat(fn.DirectoryName, fn.Directory.GetFiles("Dictionary.??.xaml").ToList());
    }
}
