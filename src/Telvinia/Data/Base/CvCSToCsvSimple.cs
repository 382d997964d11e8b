/*
 * Converts between keyed character streams and an aggregate of CSV documents, one document per
 * stream key, using the separator, quote, newline and encoding from CSVConf. Vers quotes each cell
 * through viceCell and writes every row as one line into the memory sink under its key. Vice reads
 * each key's stream line by line into rows until a read comes back empty at the stream's end.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia;
using Telvinia.Component;

namespace Telvinia.Data.Base {
    public class CvCSToCsvSimple : CvDocAbs<StreamSourceIF, CSVDocAgg> {
        public CSVConf conf { get; protected set; }
        public CvCSToCsvSimple(CSVConf conf) : base(CvConf.getFromCS(FileExtEnum.csv)) {
            this.conf = conf;
        }

        /// <summary>
        /// Wraps a cell in quotes and doubles any inner quote when it holds the newline, separator
        /// or quote; with ',' and '"', a"b becomes "a""b", while abc passes unchanged.
        /// </summary>
        private string viceCell(string s) {
            return s.Contains(conf.NL) || s.IndexOf(conf.Sep) >= 0 || s.IndexOf(conf.Quote) >= 0 ?
              (char.ToString(conf.Quote) + s.Replace(char.ToString(conf.Quote), new String(conf.Quote, 2))
              + conf.Quote) : s
              ;
        }

        public override StreamSourceIF Vers(CSVDocAgg ds, PrgSinkIF ps) {
            // The sink is built from the source's keys so that each document key gets its own
            // stream.
            var ssm = StreamSinkMem.FromAppKeys(ds.Src.All);
            var sw = ssm.CreCharSink(conf.Enc);
            foreach(var k in ds.Keys) {
                foreach(var row in ds[k].Rows) {
                    var s = conf.Sep.exJoin(row.Clls.Select((p) => viceCell(p)).ToArray());
                    sw.WriteLine(s, k);
                }
            }
            // Flushing before CreateSrc pushes buffered text into memory so the returned source
            // holds every line.
            sw.Flush();
            return ssm.CreateSrc();
        }

        public override CSVDocAgg Vice(StreamSourceIF ss, PrgSinkIF ps, DocHook<StreamSourceIF, CSVDocAgg> hook = null) {
            var rdict = new Dictionary<string, CSVDoc>();
            using (var sr = ss.CreCharSource()) {
                foreach(var k in ss.Keys)
                {
                    var ds = new List<StrRow>();
                    // The first read starts at the stream's beginning (useCurr false), and its row
                    // is kept even when empty.
                    var strs = sr.ReadUntilNL(k, conf, useCurr: false, useNL: false);
                    ds.Add(new StrRow(strs));
                    while (true)
                    {
                        // Later reads continue from the reader's current position.
                        strs = sr.ReadUntilNL(k, conf, useCurr: true, useNL: false);
                        // A single cell that is empty once NUL characters are trimmed counts as an
                        // empty line.
                        if (strs.Count < 2 && strs[0].Trim('\0').exIsNullOrEmpty())
                        {
                            if (sr.Curr[k] != '\0') continue; // a blank line inside the file
                            // The document is stored only when the reader's current character for
                            // the key is NUL.
                            rdict.Add(k, new CSVDoc(k, ds)); break;
                        }
                        ds.Add(new StrRow(strs));
                    }
                }
            };
            return new CSVDocAgg(rdict);
        }
    }
}
