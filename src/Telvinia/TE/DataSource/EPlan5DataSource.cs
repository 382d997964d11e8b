/*
 * Reads and writes EPLAN 5 comma-separated translation files whose first line names one culture
 * per column as "x:name". GetCultures reads that line to build the mapping from columns to
 * cultures. loadRow then pairs the cells of each later line with cultures by position. saveRow
 * writes one encoded line per row to the work stream, converting text through each culture's OEM
 * code page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
    public class EPlan5DataSource : FileDataSourceCSV
    {
        public static CSVConf2 CSV = new CSVConf2(',', false, false);

        public EPlan5DataSource(string filename)
            : base(filename, "EPlan5DataSource", ApplicationType.EPlan5, FileType.EPLAN5, -1, false, false, false, false)
        {
            FirstLine = 1;
            Sep = ',';
            csvStrip = false;
            CSVQuotes = false;
            csvwrite = CSVQuote.necessity;
            // encoderSave and encoderLoad convert between Unicode and a culture's OEM code page,
            // one for each direction.
            encoderSave = StrCvAll.FromUnicode;
            encoderLoad = StrCvAll.ToUnicode;
        }

        protected override DSColIndices GetCultures()
        {
            // Rewinds the work stream so that the next line read is the header.
            fss.resetWFS();
            string[] langCulIDs = ExtDSGetTrn.ExDSSplitCSVLine(fss.WorkFS.ReadCSVLine(), CSVConf);
            List<CulIndTxt> culLst = new List<CulIndTxt>();

            for (int j = 0; j < langCulIDs.Length; j++ ) {
                string[] ss = langCulIDs[j].Trim('"').Split(':');
                Cul cul = Cul.InvariantCulture;

                // Only the part after the colon is matched. For example, "1:englisch" in the first
                // cell gives en-GB at index 0. Unknown names keep InvariantCulture, and the raw
                // name is kept as the text.
                switch (ss[1].Trim())
                {
                    case "deutsch": cul = CulFac.FromIETF("de-DE", false); break;
                    case "englisch": cul = CulFac.FromIETF("en-GB", false); break;
                    case "russisch": cul = CulFac.FromIETF("ru-RU", false); break;
                }
                culLst.Add(new CulIndTxt(cul, j, ss[1].Trim()));
            }

            DSColIndices ddsi = new DSColIndices(culLst, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 0, -1, -1, -1, -1, -1, -1, -1);
            ExtDSGetTrn.exDSAddCuls(this, culLst);

            return ddsi;
        }

        /// <summary>
        /// Opens the file and loads the culture information from its first line.
        /// </summary>
        /// <param name="ps">The progress reporter</param>
        /// <returns>true, if the file could be opened</returns>
        public override bool Open(PrgSinkIF ps)
        {
            Open__();
            cols = GetCultures();
            return true;
        }

         protected internal override void saveRow(
            DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            int j = 0;
            // Pads the cell array so each culture in culs has a slot. Cells are filled by position
            // in culs, not by Col, and cultures with Col -1 leave their cell unchanged.
            if (clls.Length < culs.Count)
                Array.Resize(ref clls, culs.Count);

            foreach (var culInd in culs)
            {
               if (culInd.Col != -1)
               {
                   string str = row.getTxtRaw(culInd.Eff);
                   clls[j] = encoderSave(str, culInd.Eff.TextInfo.OEMCodePage);
               }
               j++;
            }

            // Each call appends one line to the work stream.
            fss.WorkFS.WriteLine(DSHelpers.BuildCSVLine(clls, Sep, csvwrite));

        }

        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            int j = 0;
            TrnTxts tts = new TrnTxts(TEContentType.Text);

            // Cultures beyond the number of cells get no text.
            foreach (var x in CulCol.getAllCuls())
               if (j < clls.Length)
                  tts.Add(x, hloadCll(clls[j++],x));

            return NewRow(tts,
                new MiscInfo(rowi, rowi, false, null, null, null, null, null, null, null, null,
                null, null,  null, null, null, true, int.MinValue, int.MinValue, null));
        }

        /// <summary>
        /// Strips the surrounding quotes before decoding with the culture's OEM code page, the
        /// reverse of encoderSave.
        /// </summary>
        private string hloadCll(string s, CultureEntry ce) {
            return encoderLoad(s.Trim('"'), ce.EffOEMCodePage);
        }
    }
}
