/*
 * Groups the files that form one document under a folder path, keyed by file name;
 * FromPartFilename builds each FileInfo by combining that path with a name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>
    /// Dateien, die zusammen ein Dokument bilden; Schluessel ist der Dateiname
    /// </summary>
    public class FileAggregat
    {
        public string pth { get; private set; }
        public Dictionary<string, FileInfo> filegrps { get; private set; }

        public FileAggregat(string pth, List<FileInfo> fis)
        {
            this.pth = pth;
            // ToDictionary throws ArgumentException if two files share a Name, e.g. one name given
            // twice.
            filegrps = fis.ToDictionary(p => p.Name);
        }

        public static FileAggregat FromPartFilename(string pth, List<string> names) =>
            new FileAggregat(pth, names.Select(p => new FileInfo(Path.Combine(pth, p))).ToList());
    }
}
