/*
 * Stores a byte payload in a file in compressed form and reads it back expanded, using the native
 * routines in CompressionWrappers. Both methods work on the whole file from offset zero: the
 * writer replaces the file's contents and the reader decompresses all of it.
 */
using System;
using System.IO;

namespace Telvinia.Belneren.IOStream
{
    public class CompressedFileStream : FileStream
    {
        public CompressedFileStream(String path, FileMode mode) : base(path,mode) {}
        public CompressedFileStream(String path, FileMode mode, FileAccess access) : base(path,mode,access) {}
        public CompressedFileStream(String path, FileMode mode, FileAccess access, FileShare share) : base(path,mode,access,share) {}

        public byte[] GetUncompressedData()
        {
            Seek(0, SeekOrigin.Begin);
            var filedata = new Byte[Length];
            // Reads the entire file in one call; insize is the byte count Read returned, while the
            // size query below is given Length.
            var insize =(uint) Read(filedata, 0,(int) Length);
            var outsize = CompressionWrappers.CalcDecompressSize(filedata, (uint) Length);
            var uncompressedData = new byte[outsize];
            if (!CompressionWrappers.DecompressData(filedata, insize, uncompressedData,ref outsize))
                throw new IOException("could not decompress the data");
            return uncompressedData;
        }

        public void WriteCompressedData(byte[] data)
        {
            Seek(0, SeekOrigin.Begin);
            uint datalen;
            datalen = CompressionWrappers.CalcCompressSize(data, (uint)data.Length);
            var CompressedData = new Byte[datalen];
            if(!CompressionWrappers.CompressData(data,(uint)data.Length,CompressedData,ref datalen))
                throw new IOException("could not compress the data");
            // datalen now holds the size CompressData reported, so truncating to it drops any
            // bytes left over from longer earlier contents.
            SetLength(datalen);
            Write(CompressedData, 0,(int) datalen);
        }
    }
}
