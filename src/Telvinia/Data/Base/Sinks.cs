/*
 * Writes and reads characters over several named sub-streams at once, each keyed by a string.
 * Sinks copy a source key by key until it reports '\0', and the string sink buffers per key and
 * can become a source again. Sources keep a current and a peeked character per key, and
 * ReadUntilNL parses one CSV record with quoting on top of PopBool. The stream source reads one
 * character per load, keeping Peek one character ahead of Curr.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Telvinia.Component;
using System.Linq;
using System.Data;
using System.Text;

namespace Telvinia.Data.Base {
    public abstract class CharSinkAbs : CharSinkIF {
        public abstract List<string> Keys { get; }
        public virtual void Write(StreamSourceIF ss, FileMapperIF fm, PrgSinkIF ps) {
            // The created source is disposed when copying ends, also when an exception is thrown.
            using (var cs = ss.CreCharSource()) {
                Write(cs, fm, ps);
            }
        }

        public virtual void Write(CharSourceIF cs, FileMapperIF fm, PrgSinkIF ps) {
            ps?.Reset("Writing to File...");
            foreach(string k in Keys) {
                // The sink key k is mapped back to the source's key; '\0' ends copying for a key,
                // so a NUL inside the data stops it early.
                string ks = fm.invert().map(k);
                while (cs.PopBool(ks)) {
                    Write(cs.Curr[ks], k);
                }
            }
        }

        public abstract void Write(char c, string sub);
        public abstract void Write(string s, string sub);

        public void WriteLine(string sub) {
            WriteLine(null, sub);
        }

        public void WriteLine(string s, string sub) {
            // A null string writes only the "\r\n" line end.
            Write(s ?? "", sub);
            Write("\r\n", sub);
        }

        public abstract void Dispose();

        public abstract void Flush();
    }

    public class CharSinkFileUTF8 : CharSinkFile {
        public CharSinkFileUTF8(string s, FileAggregatorIF agg) : this(new FileInfo(s), agg) { }
        public CharSinkFileUTF8(FileInfo fi, FileAggregatorIF agg) : base(fi, System.Text.Encoding.UTF8, agg) { }
    }

    public class CharSinkFile : CharSinkStream {
        public CharSinkFile(FileInfo fi, Encoding e, FileAggregatorIF agg) : this(agg.FileToFileGrp(fi), e) { }
        public CharSinkFile(FileAggregat filetoFile, Encoding e) : base(
            filetoFile.filegrps.ExCvValNrm<string, FileInfo, Stream>(p => File.Create(p.FullName)), e) { }
    }

    public class CharSinkString : CharSinkAbs {
        private readonly Dictionary<String, System.Text.StringBuilder> sb;

        public string Result {
            get {
                // Joins the per-key buffers in the dictionary's enumeration order.
                return string.Concat(sb.Values);
            }
        }

        private readonly List<string> keys__;
        public override List<string> Keys => keys__;

        public CharSinkString(IEnumerable<string> ss) {
            keys__ = new List<string>(ss);
            sb = this.Keys.ExExpandKeysNrm(p => new StringBuilder());
        }

        public override void Dispose() { }

        public override void Flush() { }

        public override void Write(char c, string sub) {
            this.sb[sub].Append(c);
        }

        public override void Write(string s, string sub) {
            this.sb[sub].Append(s);
        }

        public CharSourceString CreateSrc() {
            return new CharSourceString(sb.ExCvValNrm(p => p.ToString()));
        }
    }

    public abstract class CharSourceAbs : CharSourceIF {
        public abstract bool EOF(string sub);

        public SrcData Src { get; set; }

        public CharSourceAbs(IEnumerable<String> fn, FmtEnum fmt) {
            this.Src = new SrcData(fn, fmt);
            // Curr and Peek start as '\0' for every key until the first read.
            Curr = fn.ExExpandKeysNrm<string, char>(p => '\0');
            this.Peek = fn.ExExpandKeysNrm<string, char>(p => '\0');
        }

        public string readRest(string sub, bool useCurr = false) {
            var sb = new StringBuilder();
            // Reads the rest of the sub-stream; useCurr first includes the character already in
            // Curr.
            if (useCurr) {
                sb.Append(Curr[sub]);
            }
            while(PopBool(sub)) {
                sb.Append(Curr[sub]);
            }
            return sb.ToString();
        }


        /// <summary>
        /// Handles the character in Curr for one CSV record. A quote opens an escape only at the
        /// start of a field, and a doubled quote inside an escape yields one literal quote. Any
        /// other character after a quote closes the escape and is handled again by the recursive
        /// call. Newline characters outside an escape collect in seqNLHits, and an incomplete match
        /// is put back into the field as text.
        /// </summary>
        private void hCurrChar(string sub, CSVConf cnf, ref string seqNLHits, ref bool inEsc, ref bool EscClosed, List<StringBuilder> sbs) {
            char ch = Curr[sub];
            bool newArr = false;
            if (ch == cnf.Quote) { // START OR CONTINUE ESC...
                if (!inEsc) { // START ESC Standalone
                    // A quote is allowed only when the current field is empty or holds just the
                    // separator.
                    if(sbs.Last().Length > 0) {
                        if (sbs.Last().ToString() != cnf.Sep.ToString()) {
                            throw new ArgumentException($"Unexpected Separator char: {ch}");
                        }
                    }
                    inEsc = true;
                    return;
                }
                else if (EscClosed) { // WRONG
                    throw new ArgumentException($"Unexpected Separator char: {ch}");
                }
                else if (!PopBool(sub)) { EscClosed = true; return; }
                else {// ESC PENDING
                    if (Curr[sub] == cnf.Quote) {
                        ch = cnf.Quote;
                    } else {
                        EscClosed = true;
                        inEsc = false;
                        hCurrChar(sub, cnf, ref seqNLHits, ref inEsc, ref EscClosed, sbs);
                        return;
                    }
                }
            }
            // END OR CONTINU ESC...

            if (!inEsc && ch == cnf.NL[seqNLHits.Count()]) { // NL hit
                seqNLHits += ch.ToString();
                return;
            }
            else if (ch == cnf.Sep && !inEsc) { // SEPARATOR
                newArr = true;
                inEsc = EscClosed = false;
                sbs.Add(new StringBuilder());
            }
            else if (EscClosed) { // WRONG
                throw new ArgumentException($"Unexpected Content @{Curr}");
            }
            sbs.Last().Append(seqNLHits);
            if(!newArr) { sbs.Last().Append(ch); }
            seqNLHits = "";
        }

        /// <summary>
        /// With Sep ',', Quote '"' and NL "\r\n", reading a,"b""c",d followed by \r\n yields the
        /// fields a, b"c and d.
        /// </summary>
        public List<String> ReadUntilNL(String sub, CSVConf cnf, bool useCurr = true, bool useNL = false) {
            var sbs = new StringBuilder().exToList();
            var seqNLHits = "";
            bool inEsc = false;
            bool EscClosed = false;
            if (useCurr) {
                hCurrChar(sub, cnf, ref seqNLHits, ref inEsc, ref EscClosed, sbs);
            }
            // PopBool runs before the length check, so the character after a completed newline is
            // already in Curr when the loop stops; the next call's useCurr handles it first.
            while (PopBool(sub) && seqNLHits.Count() < cnf.NL.Length) {
                hCurrChar(sub, cnf, ref seqNLHits, ref inEsc, ref EscClosed, sbs);
            }
            // useNL keeps the newline characters at the end of the last field.
            if (useNL) { sbs.Last().Append(seqNLHits); }
            return sbs.Select(p => p.ToString()).ToList();
        }

        public char PopChar(string sub) => Curr[sub] = popchar(sub);
        protected abstract char popchar(string sub);

        public bool PopBool(String sub) => PopChar(sub) != '\0';

        public System.Collections.Generic.Dictionary<string, char> Curr { get; protected set; }
        public virtual void Dispose() { }

        public Dictionary<string, char> Peek { get; protected set; }
    }

    public class CharSourceFile : CharSourceStream {
        public override string ToString() => "File: ?";
        public CharSourceFile(FileAggregat agg) : base(new StreamSourceFile(agg)) { }
        public CharSourceFile(StreamSourceFile fs) : base(fs) { }
    }

    public abstract class CharSourceStream : CharSourceAbs {
        private const int bufsiz = 1;
        /// <summary>
        /// EOF looks at Peek, so it is already true while Curr still holds the last character.
        /// </summary>
        public override bool EOF(string sub) => Peek[sub] == '\0';

        private readonly Dictionary<string, int> count;
        private readonly Dictionary<string, int> bufPos;
        private readonly Dictionary<string, char[]> buf;

        private bool BufEnd(string sub) => bufPos[sub] == count[sub];

        private void setPeek(string sub) { 
            // With bufsiz 1, a consumed buffer after a short read means end of data and Peek
            // becomes '\0'; otherwise Peek takes the next buffered character.
            Peek[sub] = BufEnd(sub) && count[sub] != bufsiz ? '\0' : buf[sub][bufPos[sub]++];
        }
        protected override char popchar(string sub) {
            // Returns the peeked character and advances Peek; for "ab", priming sets Peek to 'a',
            // and the pops give 'a', then 'b', then '\0' once Read returns 0 characters.
            if (BufEnd(sub)) { load(sub); }
            char c = Peek[sub];
            setPeek(sub);
            return c;
        }

        private StreamSourceIF ss { get; set; }
        private Dictionary<string, StreamReader> sr { get; set; }

        public CharSourceStream(StreamSourceIF s) : this(s.Keys, s) { }

        public CharSourceStream(List<string> fn, StreamSourceIF s) : base(fn, FmtEnum.file) {
            ss = s;
            bufPos = ss.stream.ExCvValNrm(p => 0);
            count = ss.stream.ExCvValNrm(p => 0);
            buf = ss.stream.ExCvValNrm(p => new char[bufsiz]);
            // Every stream is rewound, so it must support seeking; Curr and Peek use the keys in
            // fn while the buffers use ss.stream's keys, so the two key sets must agree.
            ss.stream.Keys.exForEach(p => ss.stream[p].Seek(0, SeekOrigin.Begin));
            sr = ss.stream.ExCvValNrm(p => new StreamReader(p));
            // Priming loads the first character and sets Peek, so an empty stream gives '\0' on
            // the first pop.
            sr.Keys.exForEach(p => load(p));
            sr.Keys.exForEach(p => setPeek(p));
        }

        void load(string sub) { 
            bufPos[sub] = 0;
            count[sub] = sr[sub].Read(buf[sub], 0, buf[sub].Length);
        }

        public override void Dispose() { }
    }
}
