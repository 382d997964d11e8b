/*
 * Reads the parts of a FileAggregat, one read-only file stream per part name, byte by byte or
 * through a character source. For each part it remembers the last byte read, starting at 0.
 * PopByte advances the stream and updates that byte, and getCurr returns it again without reading.
 * The protected constructor takes streams directly, as StreamSourceMem does. In that case agg
 * stays null, so wrkpth is empty and full keys equal the plain keys.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base
{
    /// <summary>
    /// Quell-Streams, einer je Teil (Dateiname) eines FileAggregat; byteweise oder als Zeichenquelle lesbar
    /// </summary>
    public class StreamSourceFile : StreamSourceIF
    {
        public Dictionary<string, Stream> stream { get; private set; }
        public List<string> Keys => stream.Keys.ToList();
        public SrcData Src { get; set; }

        private readonly FileAggregat agg;
        private readonly Dictionary<string, byte> curr;

        public StreamSourceFile(string fn, FileAggregatorIF agg) : this(new FileInfo(fn), agg) { }
        public StreamSourceFile(FileInfo fi, FileAggregatorIF agg) : this(agg.FileToFileGrp(fi)) { }

        public StreamSourceFile(FileAggregat agg)
            : this(agg.filegrps.ToDictionary(p => p.Key, p => (Stream)File.OpenRead(p.Value.FullName)))
        {
            this.agg = agg;
        }

        protected StreamSourceFile(Dictionary<string, Stream> stream)
        {
            this.stream = stream;
            curr = stream.ToDictionary(p => p.Key, p => (byte)0);
            Src = new SrcData(stream.Keys, FmtEnum.file);
        }

        public string wrkpth => agg == null ? string.Empty : agg.pth;
        public List<string> FullKeys => Keys.Select(getFullKey).ToList();
        public string getFullKey(string k) => agg == null ? k : agg.filegrps[k].FullName;

        public CharSourceIF CreCharSource() => new CharSourceFile(this);

        #region bytes
        public byte getCurr(string sub) => curr[sub];
        /// <summary>
        /// ReadByte returns -1 at the end, which the cast stores as 255.
        /// </summary>
        public byte PopByte(string sub) => curr[sub] = (byte)stream[sub].ReadByte();
        public bool isEOF(string sub) => stream[sub].Position >= stream[sub].Length;

        public List<byte> readuntil(string sub, byte b, bool useCurr = true, bool uselast = false) =>
            readuntil(sub, new[] { b }, useCurr, uselast);

        /// <summary>
        /// liest bis zu einem der Bytes bs (mit ihm, falls uselast) oder bis zum Ende
        /// </summary>
        public List<byte> readuntil(string sub, byte[] bs, bool useCurr = true, bool uselast = false)
        {
            var r = new List<byte>();
            // useCurr includes the byte already popped, which a previous call may have left there
            // as its stop byte.
            if (useCurr) r.Add(getCurr(sub));
            while (!isEOF(sub))
            {
                byte b = PopByte(sub);
                if (bs.Contains(b))
                {
                    if (uselast) r.Add(b);
                    break;
                }
                r.Add(b);
            }
            return r;
        }
        #endregion

        public void Dispose()
        {
            foreach (var s in stream.Values)
                s.Dispose();
        }
    }
}
