/*
 * Wraps each named stream in a StreamWriter that uses one shared encoding, and routes each write
 * to the writer of the given part name. Keys lists the part names, while Flush and Dispose act on
 * every writer.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// schreibt Zeichen, kodiert mit e, in einen Stream je Teil
    /// </summary>
    public class CharSinkStream : CharSinkAbs
    {
        private readonly Dictionary<string, StreamWriter> sw;

        public override List<string> Keys => sw.Keys.ToList();

        public CharSinkStream(Dictionary<string, Stream> ss, Encoding e)
        {
            sw = ss.ToDictionary(p => p.Key, p => new StreamWriter(p.Value, e));
        }

        /// <summary>
        /// A sub with no writer throws KeyNotFoundException from the dictionary.
        /// </summary>
        public override void Write(char c, string sub) => sw[sub].Write(c);
        public override void Write(string s, string sub) => sw[sub].Write(s);

        public override void Flush()
        {
            foreach (var w in sw.Values)
                w.Flush();
        }

        public override void Dispose()
        {
            // Disposing a StreamWriter built this way also closes the stream it wraps.
            foreach (var w in sw.Values)
                w.Dispose();
        }
    }
}
