/*
 * Adapts a document loaded through a plugin converter into a two-culture translation table and
 * writes edited texts back into that same document. Open loads the document under the work file's
 * token and only then derives the column layout, because GetCultures reads the document's
 * cultures. loadRows flattens each document row into a string array that loadRow turns into a
 * table row. saveRows copies table texts back into document cells by row position, then
 * re-serialises the whole document to the work file. The doc field is shared by all of these, so
 * everything except the constructor needs Open to have run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    public abstract class DSAdapter : FileDataSource
    {
        public DSAdapter(string fn) : base(fn, "IntouchXML", ApplicationType.IntouchXML, FileType.XML, 2, false, false, false, false)
        { }

        private CommonDoc doc;

        public abstract PluginCvIF Plugin { get; }

        /// <summary>
        /// Builds a fresh converter from the plugin and reads the file through a stream source tied
        /// to the converter's aggregate; the using block disposes the file stream once Vice
        /// returns, whether or not it throws.
        /// </summary>
        protected internal static CommonDoc load(PluginCvIF p, string fn, PrgSinkIF ps)
        {
            CommonDoc ret;

            //Setup Depentent Stack
            CvCsToComIF cv = p.CvCre();

            //Load File
            using (StreamSourceFile fs = new StreamSourceFile(fn, cv.agg))
            {
                ret = cv.Vice(fs, ps, null);
            }

            return ret;
        }


        protected override DSColIndices GetCultures()
        {
            //Add cultures to DS
            List<Cul> culs2 = doc.Culs.Select(p => CulFac.FromIETF(p.IetfLanguageTag, false)).ToList();
            
            // Columns 0 and 1 hold the two culture texts, so the extra columns are numbered from
            // 2: c_win gets 2, c_ali 3 and c_com 4. C# evaluates arguments left to right, so the
            // five i++ arguments below receive 5, 6, 7, 8 and 9.
            int i = 2;

            List<CulIndTxt> lt = DSColIndices.toCITsIETF(culs2);

            int c_win = i++;
            int c_ali = i++;

            int c_com = i++;

            DSColIndices ret = new DSColIndices(lt, i++, i++, -1, -1, c_ali, -1, -1, c_com, -1, -1, -1, -1, -1, -1, -1, c_win, -1, -1, -1, i++, i++, i++, -1);

            // Indexes 0 and 1 require the document to declare at least two cultures; with fewer
            // this throws ArgumentOutOfRangeException.
            CulCol.AddInternalCulture(culs2[0], culs2[0].IetfLanguageTag);
            CulCol.AddInternalCulture(culs2[1], culs2[1].IetfLanguageTag);

            return ret;
        }

        public override bool Open(PrgSinkIF ps)
        {
            base.Open(ps);

            // The document is read from the work file while its token is held; cols is computed
            // only afterwards because GetCultures reads doc.
            using (fss.WToken())
            {
                doc = load(Plugin, fss.WorkFN, ps);
            }

            cols = GetCultures();

            return true;
        }

        protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures)
        {
            // Any failure, including a failed cast of data to DataTable, is rethrown as
            // DataSourceException with the original kept as inner exception, so callers handle a
            // single exception type.
            try
            {
                saveRows(ps, (DataTable)data, ExtDSGetTrn.GetCulsToSave(this, cultures));
            }
            catch (System.Exception e)
            {
                throw new DataSourceException(e.Message, e);
            }
        }

        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            ps.Reset(table.Rows.Count);

            int cc = 0;

            // Maps an IETF tag to the cell index of that culture, which is the same in every
            // document row.
            Dictionary<string, int> colMap = doc.getCulMappping();

            foreach (DataRow row in this.Tbl.Rows)
            {
                // Cancelling returns before the file is written, so cells already updated stay
                // changed only in the in-memory document.
                if (ps.CancellationPending) return;

                //All Supported Cultures
                foreach (Cul culEff in culs.Select(p => p.Eff))
                {
                    int colIndex = colMap[culEff.IetfLanguageTag];

                    //Translation Txt
                    string text = (string)row[culEff.ColNameText];

                    // Rows are matched by position: the cc-th table row writes into the cc-th
                    // document row, so the table must keep the order in which loadRows added them.
                    CommonRow cr = doc.Rows[cc];
                    CommonCll cc1 = cr.Clls[colIndex];

                    cc1.setTxt(text);
                }

                ExPrgSinkIF.Inc(ps);

                cc++;
            }

            using (fss.WToken())
            {
                // Serialises the whole document with a newly created converter and writes the
                // result to the work file while holding its token.
                ExtStreamIF.SaveStreams(Plugin.CvCre().Vers(doc, PrgSinkDummy.I), fss.WorkFN.exToList());
            }
        }

        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            // Rows are only written in bulk by saveRows, so saving a single row is rejected.
            throw new NotSupportedException();
        }

        public override int GetTextCount(PrgSinkIF ps)
        {
            return doc.Rows.Count;
        }

        protected override void getTrnBWReset(PrgSinkIF ps)
        {
            ExPrgSinkIF.Reset(ps, doc.Rows.Count);
        }

        protected internal override void loadRows(PrgSinkIF ps)
        {
            int cc = 0;
            ps.Reset("Loading Data");

            List<string> checkedCtxs = new List<string>();

            List<string> allCtxs = new List<string>();

            foreach (var v in doc.Rows)
            {
                string src = v.prps[RowPrpEnum.ctx];

                // The context string is split on ';' and the parts are handed to the
                // IntouchInterpretation helpers below.
                List<string> spl = v.prps[RowPrpEnum.ctx].exSplit(';');

                if (IntouchInterpretation.textcheck(spl)) checkedCtxs.Add(src);

                // The font comes from the first cell's font property; when that property is
                // missing, FontSimpleEx is built from null.
                FontSimpleEx f = new FontSimpleEx(v.Clls[0].prps.ContainsKey(CllPrpEnum.fnt) ? v.Clls[0].prps[CllPrpEnum.fnt] : null);
                // Positions 0 and 1 carry the two cell texts, so the cell indexes from the culture
                // mapping also address this array in loadRow; window name and object stay null
                // when the column layout lacks them.
                string[] s = { v.Clls[0].txt,
                               v.Clls[1].txt,
                               v.prps[RowPrpEnum.rowid],
                               IntouchInterpretation.exDSIntGetTxtTyp(spl),
                               f.ToString(),
                               (cols.hasWinName)?(IntouchInterpretation.exDSIntGetWinName(spl)):(null),
                               (cols.hasObj)?(IntouchInterpretation.exDSIntGetObj(spl)):(null),
                               IntouchInterpretation.exDSIntGetX(spl),
                               IntouchInterpretation.exDSIntGetY(spl),
                               IntouchInterpretation.exDSIntGetTxtTyp(spl)};

                Tbl.Rows.Add(loadRow(s, cc++));

                ExPrgSinkIF.Inc(ps);


                allCtxs.Add(src);
            }
        }

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            TrnTxts t1 = new TrnTxts(TEContentType.Text);
            Dictionary<string, int> colMap = doc.getCulMappping();
            // Each registered culture is looked up by IETF tag; a culture missing from the
            // document's mapping throws KeyNotFoundException.
            foreach (CultureEntry col in CulCol.getAllCuls())
            {
                int colIndex = colMap[col.Int.IetfLanguageTag];
                t1.Add(col, clls[colIndex]);
            }

            //Set Font
            string type = clls[cols.colTxtTyp];
            string win = clls[cols.WinName];
            string obj = clls[cols.colObj];

            FontSimpleEx f = new FontSimpleEx(clls[cols.fnt]);

            // x and y are parsed only when present; non-numeric text makes int.Parse throw
            // FormatException.
            MiscInfo ret = new MiscInfo(
                rowi, 
                rowi, 
                false, 
                win, 
                obj, 
                null, 
                null, 
                null, 
                null, 
                type, 
                clls[cols.linelabel], 
                null, 
                null, 
                f,
                null,
                null, 
                true, 
                (clls[cols.x] == null) ? ((int?)null) : int.Parse(clls[cols.x]), 
                (clls[cols.y] == null) ? ((int?)null) : int.Parse(clls[cols.y]),
                clls[cols.tt2]);

            return NewRow(t1, ret);
        }
    }
}
