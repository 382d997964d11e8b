using System.Collections.Generic;
using System.IO;

namespace Telvinia.Component
{
    public static class ExStream
    {
        /// <summary>Length of the byte order mark of each encoding.</summary>
        public static readonly Dictionary<FileEncoding, int> encToLen = new Dictionary<FileEncoding, int>
        {
            { FileEncoding.ERROR, 0 },
            { FileEncoding.UCS2BigEndian, 2 },
            { FileEncoding.UCS2LittleEndian, 2 },
            { FileEncoding.UTF8, 3 },
            { FileEncoding.Other, 0 },
        };

        /// <summary>Tells the encoding from the byte order mark and leaves the stream just behind it (at 0 without one).
        /// Without one the file is read and written byte by byte, as UTF8 is: ANSI and OEM files, decoded by the data source.</summary>
        public static FileEncoding getEncoding(Stream s)
        {
            var bom = new byte[3];
            s.Seek(0, SeekOrigin.Begin);
            int n = s.Read(bom, 0, 3);
            bool utf8 = n >= 3 && bom[0] == 0xEF && bom[1] == 0xBB && bom[2] == 0xBF;
            FileEncoding enc =
                n >= 2 && bom[0] == 0xFF && bom[1] == 0xFE ? FileEncoding.UCS2LittleEndian :
                n >= 2 && bom[0] == 0xFE && bom[1] == 0xFF ? FileEncoding.UCS2BigEndian :
                FileEncoding.UTF8;
            s.Seek(enc == FileEncoding.UTF8 && !utf8 ? 0 : encToLen[enc], SeekOrigin.Begin);
            return enc;
        }

        /// <summary>Copies every source stream from its start into the target stream of the same (or mapped) key.</summary>
        public static void exResetAndCopyTo(this Dictionary<string, Stream> src, Dictionary<string, Stream> tgt, FileMapperIF fm = null)
        {
            foreach (var k in src.Keys)
            {
                src[k].Seek(0, SeekOrigin.Begin);
                src[k].CopyTo(tgt[fm == null ? k : fm.map(k)]);
            }
        }
    }
}
