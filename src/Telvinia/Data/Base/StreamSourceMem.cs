/*
 * Builds a stream source from data held in memory, either streams or strings encoded as UTF-8. Its
 * wrkpth is empty and its full keys equal the plain keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Quell-Streams im Speicher; Texte werden UTF-8-kodiert
    /// </summary>
    public class StreamSourceMem : StreamSourceFile
    {
        public StreamSourceMem(Dictionary<string, MemoryStream> ss)
            : base(ss.ToDictionary(p => p.Key, p => (Stream)p.Value))
        {
        }

        public StreamSourceMem(Dictionary<string, string> ss)
            : this(ss.ToDictionary(p => p.Key, p => new MemoryStream(Encoding.UTF8.GetBytes(p.Value))))
        {
        }

        public StreamSourceMem(string key, string text)
            : this(new Dictionary<string, string> { { key ?? string.Empty, text } })
        {
        }
    }
}
