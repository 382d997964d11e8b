/*
 * Writes data through CompressedFileStream, then reads it back and checks it byte for byte; the
 * compressed file must be smaller than the raw data. A missing file throws on Open, an empty file
 * yields no data, and bytes not written by WriteCompressedData make GetUncompressedData throw
 * IOException. For plain text the file and memory streams both throw with the same message.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Telvinia.Belneren.IOStream;
using Xunit;

namespace TelviniaTE.Tests
{
    // Compressed files (CompressedFileStream) through the native Telvinia.IO.Compression library.
    public class CompressionTests
    {
        [Fact]
        public void WrittenDataReadsBackByteForByte()
        {
            string file = Path.GetTempFileName();
            byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("Motor läuft\0Pumpe aus;", 500)));
            using (var fs = new CompressedFileStream(file, FileMode.Open, FileAccess.ReadWrite))
            {
                // Two writes in a row, yet the read below returns only data, so the zero block
                // from the first write does not come back.
                fs.WriteCompressedData(new byte[100000]);
                fs.WriteCompressedData(data);
            }
            // The repeated text must take fewer bytes on disk than its raw size.
            Assert.True(new FileInfo(file).Length < data.Length);
            using (var fs = new CompressedFileStream(file, FileMode.Open, FileAccess.Read))
                Assert.Equal(data, fs.GetUncompressedData());
            File.Delete(file);
        }

        [Fact]
        public void EmptyOrMissingFileHasNoDataAndDamagedDataThrows()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cmp");
            // FileMode.Open on a missing file throws instead of creating it.
            Assert.Throws<FileNotFoundException>(() => new CompressedFileStream(file, FileMode.Open));
            using (var fs = new CompressedFileStream(file, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                Assert.Empty(fs.GetUncompressedData());
                // These bytes go in through plain Write, not WriteCompressedData, and reading them
                // must throw.
                fs.Write(new byte[] { 3, 0, 0, 0, 1, 2, 3 }, 0, 7);
                Assert.Throws<IOException>(() => fs.GetUncompressedData());
            }
            File.Delete(file);
        }

        // a file that is not compressed: its first bytes are no length to allocate ("Grü" would be 3.2 GB)
        [Fact]
        public void PlainTextIsNoCompressedData()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "Grün: Pumpe läuft\r\n");
            using (var fs = new CompressedFileStream(file, FileMode.Open, FileAccess.Read))
                Assert.Equal("could not decompress the data", Assert.Throws<IOException>(() => fs.GetUncompressedData()).Message);
            // The memory stream throws with the same message for the same bytes.
            using (var ms = new CompressedMemoryStream(File.ReadAllBytes(file)))
                Assert.Equal("could not decompress the data", Assert.Throws<IOException>(() => ms.GetUncompressedData()).Message);
            File.Delete(file);
        }
    }
}
