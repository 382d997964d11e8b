/*
 * Reads and writes delimited text in three passes. CSVSequencerRaw groups consecutive characters
 * of the same class (quote, separator, newline character, content) into runs. CSVSequencerAdv
 * turns those runs into field-level states: it resolves quote runs by their length being odd or
 * even and splits newline and separator runs into single units. CSVSequencerFin walks those states
 * to build rows of cell strings, and CvCSToCsvAdv chains the passes for each named stream when
 * reading, and quotes and joins cells when writing. Each pass throws on a state pair it does not
 * handle, since throw null raises a NullReferenceException.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
   
    /// <summary>
    /// Raw-level sequence; the parameterless constructor starts with state nl2 and no text.
    /// </summary>
    public class CSVSeqRaw : CSVSeq<CSVStateRaw>
    {
        public CSVSeqRaw() : base(CSVStateRaw.nl2)
        { }
    }
    /// <summary>
    /// Advanced-level counterpart of CSVSeqRaw, also starting with state nl2 and no text.
    /// </summary>
    public class CSVSeqAdv : CSVSeq<CSVStateAdv>
    {
        public CSVSeqAdv() : base(CSVStateAdv.nl2) { }
    }
    /// <summary>
    /// A run of text tagged with a state; the passes grow it through append, and ToString prints
    /// state and text together.
    /// </summary>
    public class CSVSeq<T>
    {
        public override string ToString()
        {
            return $"{typ}: {txt}";
        }
        public string txt { get; protected set; }
        public T typ { get; protected set; }
        public CSVSeq(T typ, char c) : this(typ, c.ToString()) { }
        public CSVSeq(T typ, string c) : this(typ)
        {
            this.txt = c;
        }
        public CSVSeq(T typ)
        {
            this.typ = typ;
        }

        /// <summary>
        /// String concatenation treats a null txt as empty, so the first append on a sequence
        /// created without text simply sets it.
        /// </summary>
        public void append(string c)
        {
            this.txt += c;
        }
        public void append(char c)
        {
            this.txt += c.ToString();
        }

    }
    /// <summary>
    /// Second pass: it reads raw runs in order and decides what each one means from the state of
    /// the last advanced sequence, so a quote or separator is read differently inside and outside a
    /// quoted field.
    /// </summary>
    public class CSVSequencerAdv
    {
        private readonly CSVConf cfg;
        public CSVSequencerAdv(CSVConf cfg)
        {
            this.cfg = cfg;
        }

        #region -----------------------------------------------
        void pipe(CSVSeqCol<CSVStateAdv> seqs, string s, CSVStateAdv typ)
        {
            seqs.add(s, typ);
        }
        /// <summary>
        /// Extends the current sequence only when it already has the expected state; any other
        /// state throws, which keeps one quoted field's content in a single sequence.
        /// </summary>
        void attachlast(CSVSeqCol<CSVStateAdv> seqs, string s, CSVStateAdv typ)
        {
            if (seqs.last.typ == typ) seqs.last.append(s);
            else throw null;
        }
        #endregion
        /// <summary>
        /// The first raw entry is skipped, and each later run is interpreted against ret.last, so
        /// the result only ever grows at its end.
        /// </summary>
        public CSVSeqCol<CSVStateAdv> run(CSVSeqCol<CSVStateRaw> raws)
        {
            var ret = new CSVSeqCol<CSVStateAdv>(CSVStateAdv.nl2, CSVStateAdv.docstart);

            bool first = true;
            foreach (var c in raws.seqs)
            {
                if (first) { first = false; continue; }

                disp(ret, c.txt, c.typ);
            }
            
            return ret;
        }

        /// <summary>
        /// Splits a newline run into one nl2 sequence per newline, using altNL only when it is set
        /// and the run does not begin with NL. Example: with NL \r\n, the run \r\n\r\n gives two
        /// nl2 sequences, and a unit that differs from the chosen newline throws.
        /// </summary>
        void pipeNLs(CSVSeqCol<CSVStateAdv> ret, string s)
        {
            var nl = cfg.altNL != null && !s.StartsWith(cfg.NL) ? cfg.altNL : cfg.NL;
            var sp = nl.Length;
            for (int i = 0; i < s.Length / sp; i++)
            {
                if (!s.Substring(i * sp, sp).Equals(nl))
                    throw null;

                pipe(ret, s.Substring(i * sp, sp), CSVStateAdv.nl2);
            }
        }

        /// <summary>
        /// State table keyed by the raw class of the run and the previous advanced state: after an
        /// opening quote or inside quoted content, content, newlines and separators all become
        /// quoted content; outside quotes they become unquoted content, row breaks or separators.
        /// </summary>
        void disp(CSVSeqCol<CSVStateAdv> ret, string s, CSVStateRaw raw)
        {
            var last = ret.last.typ;

            // Content right after a closing quote is not in the table and throws, so text between
            // a closing quote and the next separator is rejected.
            if (raw == CSVStateRaw.cont)
            {
                if (last == CSVStateAdv.sep
                    || last == CSVStateAdv.docstart
                    || last == CSVStateAdv.nl2)
                {

                    pipe(ret, s, CSVStateAdv.contquotno);
                }
                else if (last == CSVStateAdv.quoteopn)
                {
                    pipe(ret, s, CSVStateAdv.contquotys);
                }
                else if (last == CSVStateAdv.contquotys)
                {
                    attachlast(ret, s, CSVStateAdv.contquotys);
                }
                else throw null;
            }
            else if (raw == CSVStateRaw.nl2)
            {
                if (last == CSVStateAdv.sep
                    || last == CSVStateAdv.docstart)
                {
                    ret.last.append(string.Empty);
                    pipeNLs(ret, s);
                }
                else if (last == CSVStateAdv.quotecls
                         || last == CSVStateAdv.contquotno)
                {
                    pipeNLs(ret, s);
                }
                else if (last == CSVStateAdv.contquotys)
                {
                    attachlast(ret, s, CSVStateAdv.contquotys);
                }
                else if (last == CSVStateAdv.quoteopn)
                {
                    pipe(ret, s, CSVStateAdv.contquotys);
                }
                else throw null;
            }
            else if (raw == CSVStateRaw.sep)
            {
                if (last == CSVStateAdv.docstart
                    || last == CSVStateAdv.nl2
                    || last == CSVStateAdv.contquotno
                    || last == CSVStateAdv.quotecls)
                {
                    // Each separator character becomes its own sep sequence, so two commas in a
                    // row give two, and the final pass records an empty cell between them.
                    for (int i = 0; i < s.Length; i++)
                    {
                        pipe(ret, s[i].ToString(), CSVStateAdv.sep);
                    }
                }
                else if (last == CSVStateAdv.contquotys)
                {
                    attachlast(ret, s, CSVStateAdv.contquotys);
                }
                else if (last == CSVStateAdv.quoteopn)
                {
                    pipe(ret, s, CSVStateAdv.contquotys);
                }
                else throw null;
            }
            else if (raw == CSVStateRaw.quote)
            {
                // At a field start, the first quote opens the field and each following pair stands
                // for one literal quote. An even run also closes it: four quotes give open, one
                // literal quote, close, and two quotes give an empty cell. An odd run leaves it
                // open: three quotes give open plus one literal quote.
                if (last == CSVStateAdv.docstart
                    || last == CSVStateAdv.nl2
                    || last == CSVStateAdv.sep)
                {
                    if (s.Length % 2 == 0)
                    {
                        pipe(ret, s[0].ToString(), CSVStateAdv.quoteopn);
                        if (s.Length > 2) pipe(ret, s.Substring(1, (s.Length) / 2 - 1), CSVStateAdv.contquotys);
                        pipe(ret, s[s.Length - 1].ToString(), CSVStateAdv.quotecls);
                    }
                    else
                    {
                        pipe(ret, s[0].ToString(), CSVStateAdv.quoteopn);
                        if (s.Length > 1) pipe(ret, s.Substring(1, (s.Length - 1) / 2), CSVStateAdv.contquotys);
                    }
                }
                else if (last == CSVStateAdv.contquotys)
                {
                    // Inside quoted content, pairs add literal quotes and an odd run's last quote
                    // closes the field: two quotes append one quote and stay open, while three
                    // append one quote and then close.
                    if (s.Length % 2 == 0)
                    {
                        ret.last.append(s.Substring(s.Length / 2));
                    }
                    else
                    {
                        ret.last.append(s.Substring(0, s.Length / 2));
                        pipe(ret, s.Last().ToString(), CSVStateAdv.quotecls);
                    }
                }
                else throw null;
            }
            else throw null;
        }
    }

    public class CSVSequencerFin
    {
        private CSVSequencerFin() { }
        /// <summary>
        /// Example for a,b followed by a newline: docstart opens a row, a and b add cells, the
        /// separator between them adds nothing, and nl2 opens a second row that the final check
        /// removes, giving one row [a, b]. A separator or newline right after another boundary adds
        /// an empty cell, so a trailing comma still yields an empty last cell.
        /// </summary>
        public List<List<string>> run(CSVSeqCol<CSVStateAdv> d)
        {
            var ret = new List<List<string>>();
            CSVStateAdv prev = CSVStateAdv.none;
            foreach (var c in d.seqs)
            {
                CSVStateAdv typ = c.typ;

                if (typ == CSVStateAdv.docstart)
                {
                    ret.Add(new List<string>());
                }
                else if (typ == CSVStateAdv.nl2)
                {
                    if (prev == CSVStateAdv.docstart
                        || prev == CSVStateAdv.nl2
                        || prev == CSVStateAdv.sep)
                    {
                        ret.Last().Add(string.Empty);
                        ret.Add(new List<string>());
                    }
                    else if (prev == CSVStateAdv.contquotno
                            || prev == CSVStateAdv.quotecls)
                    {
                        ret.Add(new List<string>());
                    }
                    else throw null;
                }
                else if (typ == CSVStateAdv.sep)
                {
                    if (prev == CSVStateAdv.docstart
                        || prev == CSVStateAdv.nl2
                        || prev == CSVStateAdv.sep)
                    {
                        ret.Last().Add(string.Empty);
                    }
                    else if (prev == CSVStateAdv.contquotno
                             || prev == CSVStateAdv.quotecls)
                    { }
                    else throw null;
                }
                else if (typ == CSVStateAdv.quoteopn)
                {
                    if (prev == CSVStateAdv.docstart
                        || prev == CSVStateAdv.nl2
                        || prev == CSVStateAdv.sep)
                    { }
                    else throw null;
                }
                else if (typ == CSVStateAdv.quotecls)
                {
                    if (prev == CSVStateAdv.contquotys)
                    { }
                    else if (prev == CSVStateAdv.quoteopn)
                    {
                        ret.Last().Add(string.Empty);
                    }
                    else throw null;
                }
                else if (typ == CSVStateAdv.contquotno)
                {
                    if(prev == CSVStateAdv.docstart||prev == CSVStateAdv.nl2||prev == CSVStateAdv.sep)
                    {
                        ret.Last().Add(c.txt);
                    }
                    else throw null;
                }
                else if (typ == CSVStateAdv.contquotys)
                {
                    if (prev == CSVStateAdv.quoteopn)
                    {
                        ret.Last().Add(c.txt);
                    }
                    else throw null;
                }
                else throw null;

                prev = typ;
            }

            // Ending on docstart or nl2 leaves an empty row, which is dropped, so empty input
            // gives no rows and a final newline adds none. Input a followed by two newlines gives
            // [[a], [""]], because the second newline first closes an empty cell.
            if (prev == CSVStateAdv.docstart || prev == CSVStateAdv.nl2)
            {
                ret.RemoveAt(ret.Count - 1);
            }
            return ret;
        }
        public static readonly CSVSequencerFin I = new CSVSequencerFin();

    }

    /// <summary>
    /// First pass: it classifies each character of one named stream and merges neighbours of the
    /// same class into one run. Every character found in conf.NL counts as a newline character, so
    /// with NL \r\n both \r and \n join nl2 runs that pipeNLs later splits.
    /// </summary>
    public class CSVSequencerRaw
    {
        public CSVConf conf { get; protected set; }
        public CSVSequencerRaw(CSVConf conf)
        {
            this.conf = conf;
        }

        /// <summary>
        /// Appends to the last run when the class repeats and otherwise starts a new run, so a, two
        /// quotes, b gives three runs.
        /// </summary>
        void dispatch(CSVSeqCol<CSVStateRaw> ret, char c, CSVStateRaw typ)
        {
            if (typ == ret.last.typ) ret.last.append(c);
            else ret.add(c, typ);
        }

        /// <summary>
        /// Reads characters of stream sub until PopBool reports none left, testing quote, then
        /// separator, then newline membership; a character configured as more than one of these
        /// takes the earliest match.
        /// </summary>
        public CSVSeqCol<CSVStateRaw> run(CharSourceIF cs, string sub)
        {
            var ret = new CSVSeqCol<CSVStateRaw>(
                CSVStateRaw.nl2,
                CSVStateRaw.docstart);

            while (cs.PopBool(sub))
            {
                var c = cs.Curr[sub];

                if (c == this.conf.Quote) dispatch(ret, c, CSVStateRaw.quote);
                else if (c == this.conf.Sep) dispatch(ret, c, CSVStateRaw.sep);
                else if (this.conf.NL.Contains(c)) dispatch(ret, c, CSVStateRaw.nl2);
                else dispatch(ret, c, CSVStateRaw.cont);

            }

            return ret;
        }
    }

   

    /// <summary>
    /// Converts between named character streams and CSV document aggregates: Vice parses and Vers
    /// serializes, both with the same CSVConf.
    /// </summary>
    public class CvCSToCsvAdv : CvDocAbs<StreamSourceIF, CSVDocAgg>
    {
        public CSVConf conf { get; protected set; }
        public AllowEnum quote { get; protected set; }
        public CvCSToCsvAdv(CSVConf conf, AllowEnum quote) : base(CvConf.getFromCS(FileExtEnum.csv))
        {
            this.quote = quote;
            this.conf = conf;
        }

        private void VersHead(System.Text.StringBuilder sb, StrRow row)
        {
            VersRow(sb, row, false);
        }

        /// <summary>
        /// Doubles every quote character, then wraps by mode. Disallow returns the doubled text
        /// unwrapped, allow wraps only when the cell holds a quote, separator or newline character,
        /// and always wraps. Example with allow: a"b becomes "a""b", while ab stays ab.
        /// </summary>
        private string VersCll(string cll)
        {
            string rep2 = (new string(this.conf.Quote, 2));
            string rep1 = new string(this.conf.Quote, 1);
            string ret = cll.Replace(rep1, rep2);

            switch (this.quote)
            {
                case AllowEnum.disallow: break;
                case AllowEnum.allow:
                    if (!ret.Contains(this.conf.Quote) && !ret.Contains(this.conf.Sep) && ret.IndexOfAny(this.conf.NL.ToCharArray()) < 0) break;
                    return string.Format("{0}{1}{0}", this.conf.Quote, ret);
                case AllowEnum.always:
                    return string.Format("{0}{1}{0}", this.conf.Quote, ret);
                default: throw null;
            }

            return ret;
        }

        /// <summary>
        /// Writes conf.NL before the row unless nl is false, then the cells joined by the
        /// separator; a row with no cells adds nothing more.
        /// </summary>
        private void VersRow(System.Text.StringBuilder sb, StrRow row,bool nl=true)
        {
            if(nl)sb.Append(this.conf.NL);
            if (row.Clls.Count > 0)
                sb.Append(VersCll(row.Clls[0]));
            for (int i = 1; i < row.Clls.Count; i++)
            {
                sb.Append(this.conf.Sep.ToString() + VersCll(row.Clls[i]));
            }
        }

        /// <summary>
        /// Serializes each named document, putting the newline between rows and never after the
        /// last, so parsing the text again gives no extra row. The texts are kept in memory under
        /// the same names.
        /// </summary>
        public override StreamSourceIF Vers(CSVDocAgg ds, PrgSinkIF ps)
        {
            var ori = new Dictionary<string, string>();
           
            foreach (var n in ds.Keys)
            {
                var doc = ds[n];
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                int cnt = 0;
                foreach (var row in doc.Rows)
                {
                    VersRow(sb, row, cnt++ != 0);
                }
                ori.Add(n,sb.ToString());
            }

            return new StreamSourceMem(ori);
        }

        /// <summary>
        /// Parses each named stream through the raw, advanced and final passes and reports each
        /// name to the progress sink. Each row's cell list is wrapped in a StrRow, and a malformed
        /// stream throws, ending the whole call.
        /// </summary>
        public override CSVDocAgg Vice(StreamSourceIF d, PrgSinkIF ps, DocHook<StreamSourceIF, CSVDocAgg> hook = null)
        {
            var seqer_raw = new CSVSequencerRaw(this.conf);
            var seqer_adv = new CSVSequencerAdv(this.conf);
            var seqer_fin = CSVSequencerFin.I;

            var roots = new Dictionary<string, CSVDoc>();

            ps.Reset("", d.Keys.Count);

            foreach (var n in d.Keys)
            {
                ps.SetTxt(n);

                var raw = seqer_raw.run(d.CreCharSource(), n);
                var adv = seqer_adv.run(raw);

                var rows = seqer_fin.run(adv).Select(p => new StrRow(p)).ToList();
                var root = new CSVDoc(n, rows);
                roots.Add(n, root);
            }
            return new CSVDocAgg(roots);
        }

    }
}
