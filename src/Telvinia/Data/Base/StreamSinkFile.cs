/*
 * Output sink that opens one file for each entry of an aggregate's file groups.
 */
using Telvinia.Component;
using System.IO;

namespace Telvinia.Data.Base
{
    public class StreamSinkFile : StreamSinkAbs
    {
        /// <summary>
        /// Disposes the previous streams first, then creates each group's file with File.Create,
        /// which overwrites an existing file.
        /// </summary>
        protected override void ResetStream(FileAggregat ss)
        {
            this.DisposeStream();
            stream = ss.filegrps.ExCvValNrm<string, FileInfo, Stream>((k, v) => File.Create(v.FullName));
        }

        public StreamSinkFile(string s, FileAggregatorIF agg) : base(s.toFI(), agg) { }
        public StreamSinkFile(FileInfo s, FileAggregatorIF agg) : base(s, agg) { }
        public StreamSinkFile(FileAggregat ss) : base(ss) { }

    }
}
