/*
 * Base for output sinks that keep one stream per part name of a FileAggregat. Derived classes
 * create the streams in ResetStream. Character sinks made by CreCharSink write into the same
 * dictionary and are remembered here. They are flushed before a snapshot is taken and before the
 * streams are disposed, so their buffered text is not lost.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Ziel-Streams, einer je Teil (Dateiname) eines FileAggregat
    /// </summary>
    public abstract class StreamSinkAbs : StreamSinkIF
    {
        public Dictionary<string, Stream> stream { get; protected set; }
        public List<string> Keys => stream.Keys.ToList();

        private readonly List<CharSinkIF> charSinks = new List<CharSinkIF>();

        public StreamSinkAbs(FileInfo fi, FileAggregatorIF agg) : this(agg.FileToFileGrp(fi)) { }

        /// <summary>
        /// ResetStream runs inside this base constructor, before the derived constructor body, and
        /// it must assign stream.
        /// </summary>
        public StreamSinkAbs(FileAggregat ss)
        {
            ResetStream(ss);
        }

        protected abstract void ResetStream(FileAggregat ss);

        public void DisposeStream()
        {
            if (stream != null)
                foreach (var s in stream.Values)
                    s.Dispose();
        }

        /// <summary>
        /// das bisher Geschriebene als Quelle
        /// </summary>
        public StreamSourceIF CreateSrc()
        {
            // Buffered text must reach the streams before they are copied, or the snapshot would
            // miss it.
            charSinks.ForEach(p => p.Flush());
            return new StreamSourceMem(stream.ToDictionary(p => p.Key, p =>
            {
                var m = new MemoryStream();
                // Each stream is copied from its start. Afterwards the sink stream's position is
                // at its end, so later writes append.
                p.Value.Seek(0, SeekOrigin.Begin);
                p.Value.CopyTo(m);
                return m;
            }));
        }

        public CharSinkIF CreCharSink(Encoding e)
        {
            var cs = new CharSinkStream(stream, e);
            charSinks.Add(cs);
            return cs;
        }

        public CharSinkIF CreCharSinkUTF8() => CreCharSink(Encoding.UTF8);

        public void copyfrom(Dictionary<string, Stream> ss, FileMapperIF fm, PrgSinkIF ps) => ExStream.exResetAndCopyTo(ss, stream, fm);

        /// <summary>
        /// An unknown part name throws KeyNotFoundException from the dictionary.
        /// </summary>
        public void Write(string sub, byte b) => stream[sub].WriteByte(b);
        public void Write(string sub, byte[] bs) => stream[sub].Write(bs, 0, bs.Length);

        /// <summary>
        /// Flushes first, because DisposeStream alone does not flush the character sinks.
        /// </summary>
        public void Dispose()
        {
            charSinks.ForEach(p => p.Flush());
            DisposeStream();
        }
    }
}
