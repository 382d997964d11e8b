/*
 * Asserts the helpers' results on small fixed inputs: string truncation, splitting and line
 * endings, collecting words, classifying text sections, mapping file extensions, telling the
 * encoding from a byte order mark, copying streams under a file name mapping, checking folders and
 * files, and progress. Files are written by temp and read back through FileReaderWriter. Progress
 * goes from a PrgSinkIF, taken from WorkArgs, to the ProgressChanged event of a BGW.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Telvinia.Belneren.IOStream;
using Telvinia.Component;
using Xunit;

namespace TelviniaTE.Tests
{
    // Text and file helpers (Telvinia.Component, Telvinia.Belneren.IOStream) the data sources rest on: string conversions, text files with a
    // byte order mark, stream copies, file checks, progress.
    public class ComponentIOTests
    {
        [Fact]
        public void StringConversions()
        {
            // The dots count toward the limit, so 6 leaves 3 letters plus "...", and a limit of 2
            // leaves only dots.
            Assert.Equal("Mot...", "Motorstart".exMaxLenEllipsis(6));
            Assert.Equal("..", "Motorstart".exMaxLenEllipsis(2));
            // A length past the end is cut to what remains instead of throwing.
            Assert.Equal("bc", "abc".exSubStringSafe(1, 10));
            // exSplit keeps the empty segment between two separators, and exSplitNoEmpties drops
            // it.
            Assert.Equal(new[] { "a", "", "b" }, "a;;b".exSplit(';'));
            Assert.Equal(new[] { "a", "b" }, "a;;b".exSplitNoEmpties(';'));
            // A lone \n becomes \r\n, while an existing \r\n is not doubled.
            Assert.Equal("x\r\ny\r\nz", "x\ny\r\nz".useLF_RN());
            Assert.Equal("x\\r\\n", "x\r\n".MaskLFs());
            // The brackets, the number and the period do not appear among the words.
            Assert.Equal(new[] { "Motor", "an" }, "(Motor 12 an.)".SplitWords(true));
        }

        [Fact]
        public void TermWordsAreCollectedOncePerLowerCaseKey()
        {
            // Keys are the lower-cased words in the order first met, and each value is the
            // spelling first met: "motor" keeps "Motor" and the later "motor" adds nothing.
            var d = new List<string> { "Motor an", "motor AUS" }.TxtsToBelnerenTrmWrds(PrgSinkDummy.I, CultureInfo.InvariantCulture, true);
            Assert.Equal(new[] { "motor", "an", "aus" }, d.Keys);
            Assert.Equal("Motor", d["motor"]);
        }

        [Fact]
        public void TextSectionTypeOfCharsAndRuns()
        {
            Assert.Equal(TxtSecType.letter, 'a'.exToTxtSecType());
            Assert.Equal(TxtSecType.number, "42".exToTxtSecType());
            Assert.Equal(TxtSecType.special, "#!".exToTxtSecType());
            // A run mixing a letter and a digit has no single section type, so NONE.
            Assert.Equal(TxtSecType.NONE, "a1".exToTxtSecType());
            // TRANSLATABLE covers txt but not num.
            Assert.True(TxtSecType.TRANSLATABLE.ExCovering(TxtSecType.txt));
            Assert.False(TxtSecType.TRANSLATABLE.ExCovering(TxtSecType.num));
        }

        [Fact]
        public void FileExtensionsAreLowerCaseNames()
        {
            Assert.Equal(FileExtEnum.xlsx, ".xlsx".toEnumFileExt());
            // With true an upper-case ending is not matched and gives NONE.
            Assert.Equal(FileExtEnum.NONE, ".XLSX".toEnumFileExt(true));
            Assert.Equal(".tebak", FileExtEnum.tebak.toDotEnding());
            // Only the last extension is replaced, so a.b.txt becomes a.b.csv in the same folder.
            Assert.Equal(Path.Combine("d", "a.b.csv"), FileExtEnum.csv.exReplaceExtension(Path.Combine("d", "a.b.txt")));
        }

        static string temp(byte[] bytes)
        {
            var fn = Path.GetTempFileName();
            File.WriteAllBytes(fn, bytes);
            return fn;
        }

        [Fact]
        public void ReaderTellsEncodingFromByteOrderMarkAndReadsLines()
        {
            // The UTF-16 little-endian preamble is followed by a CSV record whose quoted field
            // spans a line break.
            var fn = temp(Encoding.Unicode.GetPreamble().Concat(Encoding.Unicode.GetBytes("Motor;\"an\r\naus\"\r\nZeile 2\r\n")).ToArray());
            using (var r = new FileReaderWriter(fn, true))
            {
                Assert.Equal(FileEncoding.UCS2LittleEndian, r.FileEncoding);
                Assert.False(r.IsEmpty);
                // ReadCSVLine keeps the quoted line break inside one record. ReadLine then returns
                // the next line, and null at the end.
                Assert.Equal("Motor;\"an\r\naus\"", r.ReadCSVLine());
                Assert.Equal("Zeile 2", r.ReadLine());
                Assert.Null(r.ReadLine());
            }
            var big = temp(new byte[] { 0xFE, 0xFF, 0, (byte)'x' });
            using (var r = new FileReaderWriter(big, true))
                Assert.Equal(FileEncoding.UCS2BigEndian, r.FileEncoding);
            var bomOnly = temp(new byte[] { 0xEF, 0xBB, 0xBF });
            // A file holding only the UTF-8 mark counts as empty.
            using (var r = new FileReaderWriter(bomOnly, true))
                Assert.True(r.FileEncoding == FileEncoding.UTF8 && r.IsEmpty);
            using (var s = new MemoryStream(Encoding.ASCII.GetBytes("ab")))
            {
                // Without a byte order mark UTF8 is reported, and the position is back at 0, so
                // reading starts at the first byte.
                Assert.Equal(FileEncoding.UTF8, ExStream.getEncoding(s));
                Assert.Equal(0, s.Position);
            }
        }

        [Fact]
        public void StreamsAreCopiedFromTheirStartUnderMappedKeys()
        {
            var src = new Dictionary<string, Stream> { { "apo.xlsx", new MemoryStream(new byte[] { 1, 2 }) } };
            // The source sits at its end, so the full copy shows that it is rewound before
            // copying.
            src["apo.xlsx"].Position = 2;
            var tgt = new Dictionary<string, Stream> { { "tei.xlsx", new MemoryStream() } };
            src.exResetAndCopyTo(tgt, new FileMapperSingle("apo.xlsx", "tei.xlsx"));
            Assert.Equal(new byte[] { 1, 2 }, ((MemoryStream)tgt["tei.xlsx"]).ToArray());
            // The inverted mapper maps b back to a and passes a name it does not know through
            // unchanged.
            Assert.Equal("x", new FileMapperSingle("a", "b").invert().map("x"));
            Assert.Equal(new[] { "a" }, new FileMapperSingle("a", "b").invert().map(new List<string> { "b" }));
        }

        [Fact]
        public void FileChecksReportOrThrow()
        {
            var missing = Path.Combine(Path.GetTempPath(), "no-such-folder-4711");
            // One missing folder among several sets hasError, and an existing folder alone gives
            // an empty result.
            Assert.True(ChecksFile.CheckFolders(Path.GetTempPath(), missing).hasError);
            Assert.True(ChecksFile.CheckFolder(Path.GetTempPath()).isEmpty);
            Assert.Throws<FileNotFoundException>(() => ChecksFile.CheckFilesThrow(Path.Combine(missing, "x")));
        }

        [Fact]
        public void WorkerReportsProgressInPercent()
        {
            var bw = new BGW { WorkerReportsProgress = true };
            var seen = new List<(int, object)>();
            bw.ProgressChanged += (o, e) => seen.Add((e.ProgressPercentage, e.UserState));
            PrgSinkIF ps = new WorkArgs(() => bw).ps;
            ps.Reset("Lesen");
            // The text and the step count of 4 are set first. Each Inc then adds 25 percent, and
            // the last event still carries the text.
            ps.Reset(4);
            for (int i = 0; i < 4; i++) ps.Inc();
            Assert.Equal(new[] { 0, 25, 50, 75, 100 }, seen.Skip(1).Select(p => p.Item1));
            Assert.Equal("Lesen", seen.Last().Item2);
            // Without a worker the sink is the shared dummy.
            Assert.Same(PrgSinkDummy.I, new WorkArgs(() => null).ps);
        }
    }
}
