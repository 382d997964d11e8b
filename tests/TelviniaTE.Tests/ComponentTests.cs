/*
 * Asserts the helpers' results on small fixed inputs: Pth values split from a path and cut, joined
 * and compared segment by segment, list and dictionary extensions, parsing enums, flag covering
 * over TxtSecType, the sectioned licence file read by LicenseFile, and FileDownloader fetching a
 * file URI into a folder. The licence and download tests write temp files and delete them again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FileDownload;
using Telvinia.Component;
using Telvinia.TE.LicenseCheck;
using Xunit;

namespace TelviniaTE.Tests
{
    // Telvinia.Component: paths, collection/dictionary helpers, flag covering, the licence file reader (ConfigFile), downloads.
    public class ComponentTests
    {
        [Fact]
        public void PthCutsAndJoinsSegments()
        {
            var p = PthFac.Split(@"C:\prj\01\apo.xlsx", '\\');
            // SubtractFromBack drops segments from the end, FromBack keeps the last n, and
            // SubtractFromFrnt drops them from the start. conc joins the segments with the
            // separator given to Split.
            Assert.Equal(@"C:\prj\01", p.SubtractFromBack(1).conc);
            Assert.Equal(@"01\apo.xlsx", p.FromBack(2).conc);
            Assert.Equal(@"prj\01\apo.xlsx", p.SubtractFromFrnt(1).conc);
            // Append works on the shortened result. p still holds all four segments afterwards, as
            // LastOrEmpty shows.
            Assert.Equal(@"C:\prj\02", p.SubtractFromBack(2).Append("02").conc);
            Assert.Equal("apo.xlsx", p.LastOrEmpty);
            Assert.Equal("", PthFac.Empty('/').FirstOrEmpty);
        }

        [Fact]
        public void PthAncestryAndRelativePath()
        {
            var root = PthFac.Split("a/b", '/');
            var deep = PthFac.Split("a/b/c/d", '/');
            Assert.True(root.isAncestor(deep));
            Assert.False(deep.isAncestor(root));
            // isAncestor is strict, so a path is not its own ancestor. isChild holds only one
            // segment deeper.
            Assert.False(root.isAncestor(root));
            Assert.True(root.isChild(root.Append("c")));
            Assert.False(root.isChild(deep));
            // SubtractFromFrnt with a path removes that prefix and leaves the relative part.
            Assert.Equal("c/d", root.SubtractFromFrnt(deep).conc);
            // inCommon counts the shared leading segments, a and b.
            Assert.Equal(2, BelnerenPth.I.inCommon(deep, PthFac.Split("a/b/x", '/')));
        }

        [Fact]
        public void BelnerenPthKeysPathsBySegments()
        {
            // With BelnerenPth.I as comparer, keys are equal by their segments, so a path built by
            // Append matches one built by Split.
            var d = new Dictionary<Pth, int>(BelnerenPth.I) { { PthFac.Split("a/b", '/'), 1 } };
            Assert.True(d.ContainsKey(PthFac.Empty('/').Append("a").Append("b")));
            Assert.False(d.ContainsKey(PthFac.Split("a/c", '/')));
        }

        [Fact]
        public void ListHelpers()
        {
            var l = new List<string> { "a", "b" };
            // Pads the list in place with the given value up to a length of 4.
            l.exExpandLength(4, "");
            Assert.Equal(new[] { "a", "b", "", "" }, l);
            Assert.Equal(new[] { "a", "b", "x" }, l.exRangeTrimEnd(2).exAppendNew("x"));
            Assert.Equal(new[] { "b", "", "" }, l.exRngFromStart(1));
            // exZip walks three sequences in step.
            Assert.Equal(new[] { "1a+", "2b-" }, new[] { 1, 2 }.exZip(new[] { "a", "b" }, new[] { "+", "-" }, (i, s, t) => i + s + t));
            // exAddToList appends the value the given number of times.
            Assert.Equal(new[] { "", "-", "-" }, ExIenumerable.exToList("").exAddToList("-", 2));
            Assert.True(new[] { "x", "x" }.exAllEqual(StringComparer.Ordinal));
            Assert.False(ExIenumerable.exEqual((p, q) => p == q, new[] { 1, 2 }, new[] { 1 }));
            // exAppendParam joins both into one object array and keeps the null.
            Assert.Equal(new object[] { null, "t", 3 }, new string[] { null, "t" }.exAppendParam(new object[] { 3 }));
        }

        [Fact]
        public void DictionaryHelpers()
        {
            var d = new Dictionary<string, int> { { "b", 2 }, { "a", 1 } };
            // Values are converted and the pairs come sorted by key, so a comes before b although
            // b was added first.
            Assert.Equal(new[] { "a1", "b2" }, d.ExCvValSrt(v => v.ToString()).Select(p => p.Key + p.Value));
            Assert.Equal("b", d.ExInvertSrt()[2]);
            // The converter gets key and value, so for b it gives 1 + 2 + 1 = 4.
            Assert.Equal(4, d.ExCvValNrm((k, v) => k.Length + v + 1)["b"]);
            // Each item is keyed by what the selector returns, and bb has length 2.
            Assert.Equal("bb", new[] { "a", "bb" }.ExExpandValsNrm(p => p.Length)[2]);
            Assert.Equal(new[] { "A", "B" }, d.ExCvKeySrt(k => k.ToUpper()).Keys);
            d.ExAdd(("c", 3));
            Assert.Equal(3, new List<(string, int)> { ("c", 3) }.ExtoDicNrm()["c"]);
        }

        [Fact]
        public void EnumsFromStoredValues()
        {
            Assert.Equal(DiaIcon.Warning, "Warning".toEnum<DiaIcon>());
            // A stored int converts by value. Parsing a name is case-sensitive, so "warning"
            // throws.
            Assert.Equal(DiaIcon.Question, ((object)2).toEnum<DiaIcon>());
            Assert.Throws<ArgumentException>(() => "warning".toEnum<DiaIcon>());
        }

        [Fact]
        public void FlagCoveringAndTextSections()
        {
            // The union of the four non-tag kinds covers num and txt with ws, but not tag.
            var nonTag = (int)(TxtSecType.letter | TxtSecType.number | TxtSecType.whitespace | TxtSecType.special);
            Assert.True(((int)TxtSecType.num).ExCovered(nonTag));
            Assert.False(((int)TxtSecType.tag).ExCovered(nonTag));
            Assert.True(nonTag.ExCovering((int)(TxtSecType.txt | TxtSecType.ws)));

            // Taking 2 characters from position 6 of the text gives Txt "12".
            var sec = new TxtSec02(TxtSecType.num, 1, 6, 2, "Motor 12 an");
            Assert.Equal("12", sec.Txt);
            Assert.True(sec.IsNum && sec.IsNotTag);
        }

        [Fact]
        public void LicenceFileIsReadBySectionsAndKeyValueLines()
        {
            var fn = Path.GetTempFileName();
            // Lines before the first section are ignored, names and values are trimmed, and the
            // empty line is skipped. A language line without '=' gets an empty key.
            File.WriteAllLines(fn, new[] { "ignored", "[LicName]", "ACME", "", "[LicKey_Language] ", " de-DE = K1 ", "fr-FR", "[LicServer]", "host:1" });
            var lic = new LicenseFile(fn);
            File.Delete(fn);
            Assert.True(lic.Exists);
            Assert.Equal("ACME", lic.LicenseName);
            Assert.Equal(new[] { ("de-DE", "K1"), ("fr-FR", "") }, lic.Languages);
            Assert.Equal("host:1", lic.LicenseServer);
            // Once the file is deleted, a new reader reports Exists as false instead of throwing.
            Assert.False(new LicenseFile(fn).Exists);
        }

        [Fact]
        public void DownloaderFetchesIntoFolderAndKeepsExistingFiles()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            var src = Path.Combine(Path.GetTempPath(), "version.xml");
            File.WriteAllText(src, "<v/>");
            // With Overwrite false, the second download into the same folder fails, and the
            // IOException is reported in the event's Error.
            var d = new FileDownloader { Overwrite = false };
            FileDownloadCompletedEventArgs got = null;
            d.DownloadCompleted += (o, e) => got = e;

            // The completed event has already fired when Download returns, and its Result is the
            // path of the written file.
            d.Download(new Uri(src).AbsoluteUri, dir);
            Assert.Null(got.Error);
            Assert.Equal("<v/>", File.ReadAllText(got.Result));

            d.Download(new Uri(src).AbsoluteUri, dir);
            Assert.IsType<IOException>(got.Error);
            Directory.Delete(dir, true);
        }
    }
}
