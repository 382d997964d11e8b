using System.IO;
using System.Linq;

namespace Telvinia.Component
{
    /// <summary>
    /// alle *.json eines Ordners (eine je Sprache, z.B. de.json)
    /// </summary>
    public class FileAggregatorLokalise : FileAggregatorIF
    {
        public static readonly FileAggregatorLokalise I = new FileAggregatorLokalise();

        public string CacheKey => "lokalise";

        public FileAggregat FileToFileGrp(FileInfo fn) => new FileAggregat(fn.DirectoryName, fn.Directory.GetFiles("*.json").ToList());
    }
}
