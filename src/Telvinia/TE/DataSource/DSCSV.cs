/*
 * Provides three file data sources. DSCSV2 loads a CSV document through a converter built from its
 * configuration and treats row 0 as the header and every later row as one text. It saves by
 * writing changed table rows back into the document and then serialising the document to the work
 * file. DSDummy serves a fixed list of source/target text pairs from memory and rejects every
 * save. DSEplanNeu is a DSCSV2 that reads its three culture columns from the header row and
 * registers them after the base Open has loaded the document.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

using Telvinia.Component;

using Telvinia.Data;

using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{

    public abstract class DSCSV2 : FileDataSource
    {
        /// <summary>
        /// One converter serves both loading and saving, so both use the same CSV configuration.
        /// </summary>
        private readonly CvCSToCsvSimple cv;

        public DSCSV2(CSVConf conf, string fn, string key, ApplicationType app, FileType file, int culs, bool canadd, bool canfont, bool wincc, bool context)
            : base(fn, key, app, file, culs, canadd, canfont, wincc, context)
        {
            cv = new CvCSToCsvSimple(conf);
        }

        public override int GetTextCount(PrgSinkIF ps)
        {
            // Row 0 is the header, so a document with 5 rows holds 4 texts.
            return doc.Rows.Count - 1;
        }


        protected CSVDoc doc { get; private set; }

        public override bool Open(PrgSinkIF ps)
        {
            //Open file, load content
            base.Open(ps);

            // Loading happens under the work file's token. Any failure, not only I/O errors, is
            // rethrown as DataSourceException, and cols is built only once doc is set.
            try
            {
                using ( fss.WToken() ) 
                {
                    doc = OpenCSV2(fss.WorkFN);
                }
            }
            catch (Exception e)
            {
                throw new DataSourceException("Error opening file", e);
            }

            //Load Content
            this.cols = GetCultures();
            return true;
        }

        public CSVDoc OpenCSV2(string name)
        {
            // Only the first document produced by the converter is used; progress goes to a dummy
            // sink.
            return cv.exLoadFromFile(name, PrgSinkDummy.I).First;
        }

        public int ColCnt
        {
            get
            {
                // The count is taken from the header row, so it needs a loaded document with at
                // least one row.
                return doc.Rows[0].Clls.Count;
            }
        }

        private string GetValue(int r, int col)
        {
            return doc.Rows[r].Clls[col];
        }

        private void SetValue(int r, int col, string val)
        {
            doc.Rows[r].Clls[col] = val;
        }

        private string[] GetRow(int r)
        {
            return doc.Rows[r].Clls.ToArray();
        }

        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {

            // Non-table data is rejected, and an empty culture list returns without touching the
            // file.
            if (!(data is DataTable)) throw new DataSourceException("SimpleCSVDataSource: SaveTranslationsTo: Wrong data format.");
            if (cultures.Count == 0) return;
            DataTable table = (DataTable)data;

            //Open File

            using (fss.WToken())
            {
                saveRows(ps, table, ExtDSGetTrn.GetCulsToSave(this, cultures));
            }
        }


        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            // rowi starts at 2 so that saveRow's rowi-1 lands on document row 1, the first after
            // the header. Table row 0 gives rowi 2 and document row 1; table row 3 gives rowi 5
            // and document row 4.
            int rowi = 2;

            ps.Reset(table.Rows.Count);

            foreach (DataRow rowt in table.Rows)
            {
                // Cancelling skips the final file write, so rows already applied are changed only
                // in memory.
                if (ps.CancellationPending)   //Unterbrechung
                {
                    return;
                }

                ExPrgSinkIF.Inc(ps);

                // Only rows flagged as changed are written, but rowi still advances so later rows
                // keep their document position.
                if (rowt.getChg())
                {
                    saveRow(rowt, culs, null, rowi);
                }

                rowi++;
            }

            //Save File
            
            ExtStreamIF.SaveStreams(cv.Vers(new CSVDocAgg(doc), PrgSinkDummy.I), fss.WorkFN.exToList());
        }

        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
           foreach (CulInd cul in culs)
           {
               // A culture with no column in the file has a negative index and is skipped.
               if (cul.Col < 0) continue;
               string value = row.getTxtRaw(cul.Eff);
               SetValue(rowi-1, cul.Col, ExtDSGetTrn.exDSRepLFFLexSave(value));

           }
        }

        protected override void getTrnBWReset(PrgSinkIF ps)
        {
            ExPrgSinkIF.Reset(ps, doc.Rows.Count);
        }

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts tts = new TrnTxts(TEContentType.Text);
            // Each culture's text is read from its own column and passed through
            // exDSRepLFFlexLoad, whereas saveRow applies exDSRepLFFLexSave.
            foreach (CulIndTxt cit in cols.culToCol.Values)
                tts.Add(cit.Eff, ExtDSGetTrn.exDSRepLFFlexLoad(clls[cit.Col]));

            return NewRow(tts, new MiscInfo(rowi, rowi, false, cols, clls));
        }

        protected internal override void loadRows(PrgSinkIF ps)
        {
            string[] line;

            // Starting at 1 skips the header, and the index passed on is rowi-1, so document row 1
            // becomes table row 0.
            for (int rowi = 1; rowi < doc.Rows.Count; rowi++)
            {
                line = GetRow(rowi);

                Tbl.Rows.Add(loadRow(line, rowi - 1));

                ExPrgSinkIF.Inc(ps);
            }
        }
    }

    public class DSDummy : FileDataSource
    {
        /// <summary>
        /// Each shorter constructor wraps its arguments and delegates, ending in the list overload;
        /// a single source/target string pair becomes a one-element list.
        /// </summary>
        public DSDummy(string un, string fn, byte crc, TEContentType ct, CulPair cp, string s, string t) : this(un, fn, crc, ct, cp, new TxtPair(s, t))
        { }

        public DSDummy(string un, string fn, byte crc, TEContentType ct, TxtCulPair tcp) : this(un, fn, crc, ct, tcp.culs, tcp.txts)
        { }

        public DSDummy(string un, string fn, byte crc, TEContentType ct, CulPair cp, params TxtPair[] tp) : this(un, fn, crc, ct, cp, tp.ToList())
        { }

        public DSDummy(string un, string fn, byte crc, TEContentType ct, CulPair cp, List<TxtPair> tps) : base(fn, "", ApplicationType.Unknown, FileType.Unknown, 2, false, false, false, false)
        {
            this.ct = ct;
            this.cp = cp;
            this.tps = tps;
            this.crc = crc;
        }

        private byte crc { get; }

        private TEContentType ct { get; }

        private CulPair cp { get; }

        private List<TxtPair> tps { get; }

        /// <summary>
        /// The single crc byte serves as both the stream bytes and the stream checksum.
        /// </summary>
        public override byte[] StreamBytes => crc.exToArray();

        public override long StreamCRC => crc;

        protected override IniObject CreatNewIniObject()
        {
            return new IniObjectDummy();
        }

        /// <summary>
        /// No file is read; opening only builds the column layout from the culture pair.
        /// </summary>
        public override bool Open(PrgSinkIF ps)
        {
            cols = GetCultures();
            return true;
        }

        protected override DSColIndices GetCultures()
        {

            List<CulIndTxt> culs = DSColIndices.toCITs(cp.asList);

            DSColIndices ret = new DSColIndices(culs);

            // Also registers the pair's cultures on this data source, besides returning the
            // layout.
            ExtDSGetTrn.exDSAddCuls(this, culs);

            return ret;
        }

        public override DataTable GetTranslations(PrgSinkIF ps)
        {
            return base.GetTranslations(ps);
        }

        public override int GetTextCount(PrgSinkIF ps)
        {
            return tps.Count;
        }

        protected override void getTrnBWReset(PrgSinkIF ps)
        {
            ps.Reset(1);
        }

        /// <summary>
        /// Texts exist only in memory, so this and both row-saving overrides below throw.
        /// </summary>
        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            throw new NotSupportedException();
        }

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts t = new TrnTxts(ct);
            t.Add(cp.Src, clls[0]);
            t.Add(cp.Tgt, clls[1]);

            return NewRow(t, new MiscInfo(rowi, rowi, false));
        }

        protected internal override void loadRows(PrgSinkIF ps)
        {
            ps.Reset("Loading Data", tps.Count);

            foreach (TxtPair tp in tps)
            {
                string[] clls = { tp.Src, tp.Tgt };

                // Every row is passed index 0, so all rows built here carry the same index in
                // their MiscInfo.
                Tbl.Rows.Add(loadRow(clls, 0));

                ExPrgSinkIF.Inc(ps);
            }
        }

        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            throw new NotSupportedException();
        }

        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            throw new NotSupportedException();
        }
    }

    public class DSEplanNeu : DSCSV2
    {
        public const string COMMENT = "COMMENT";
        public DSEplanNeu(string fn) : base(CSVConf.eplanneu001, fn, "EPLAN_002", ApplicationType.EPlanNeu, FileType.CSV, 3, false, false, false, false)
        { }

        /// <summary>
        /// Matches a culture header of two lowercase letters, an underscore and two or three
        /// uppercase letters.
        /// </summary>
        public static readonly Regex CUL = new Regex("[a-z]{2}_[A-Z]{2,3}", RegexOptions.Compiled);

        protected override DSColIndices GetCultures()
        {
            //Add cultures to DS

            List<CulIndTxt> culstxt = new List<CulIndTxt>();
            // The first three header cells name the cultures, and each column index equals the
            // cell's position, so the header cell at column 1 becomes the culture for column 1.
            for (int i = 0; i < 3; i++)
            {
                culstxt.Add(new CulIndTxt(parse(doc.Rows[0].Clls[i]), i, doc.Rows[0].Clls[i]));
            }

            return new DSColIndices(culstxt, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 3, -1, -1, -1, -1, -1);
        }

        public override bool Open(PrgSinkIF ps)
        {
            // base.Open loads the document and fills cols through the override above, so the
            // cultures can only be registered afterwards.
            bool ret = base.Open(ps);

            ExtDSGetTrn.exDSAddCuls(this, cols.culToCol.Values);

            return ret;
        }

        private Cul parse(string s)
        {
            // Header names use an underscore, so "de_DE" becomes "de-DE" before IETF parsing.
            return CulFac.FromIETF(s.Replace('_', '-'), false);
        }
    }
}
