/*
 * Output sink that keeps each file group's content in its own MemoryStream instead of writing it
 * to disk.
 */
using System.Collections.Generic;
using System.IO;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    public class StreamSinkMem : StreamSinkAbs
    {
        protected override void ResetStream(FileAggregat ss)
        {
            // The old streams are disposed before new empty ones replace them.
            this.DisposeStream();
            stream = ss.filegrps.ExCvValNrm<string, FileInfo, Stream>((k, v) => new MemoryStream());
        }


        public StreamSinkMem(string s, FileAggregatorIF agg) : base(s.toFI(), agg) {}
        public StreamSinkMem(FileAggregat ss) : base(ss) { }

        /// <summary>
        /// Builds the aggregate by passing the given app keys to FileAggregat.FromPartFilename as
        /// part filenames, with an empty base name.
        /// </summary>
        public static StreamSinkMem FromAppKeys(List<string> ss) {
            return new StreamSinkMem(FileAggregat.FromPartFilename(string.Empty, ss));
        }



    }
}
