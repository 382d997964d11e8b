using System.IO;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>
    /// A TIA Openness (JCATIA) export is a folder of XML documents, one per screen or text list:
    /// any file of it stands for all XML files of its folder.
    /// </summary>
    public class FileAggregatorJCATIA : FileAggregatorIF
    {
        public FileAggregat FileToFileGrp(FileInfo fn)
            => new FileAggregat(fn.DirectoryName, fn.Directory.GetFiles("*" + FileExtEnum.xml.toDotEnding()).OrderBy(p => p.Name).ToList());

        public string CacheKey => "JCATIA";
    }
}
