/*
 * Reads and writes a CSV text list in which a header row containing "Text-ID" names one language
 * per column after the first, and every later row holds one text in each language. GetCultures
 * scans for that header and turns each column name into a culture. loadRow and saveRow then
 * address cultures by position, so column j+1 belongs to the j-th culture. saveRows rewrites the
 * file line by line, pairing each data line with the next table row, so the table must keep the
 * order in which rows were loaded.
 */
namespace Telvinia.TE.DataSource
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Threading;

    using Telvinia.Component;
    using Telvinia.Data.Base;
    using Telvinia.Str;

    public class WinCCTLDataSource : FileDataSourceCSV
    {
        public WinCCTLDataSource(string filename)
            : base
            (
                filename,
                "WinCCTLDataSource", ApplicationType.WinCCTL, FileType.CSV,
                3, false, false, false, false
            )
        {
            // The first four lines, empty ones included, are header lines that saveRows copies
            // unchanged.
            FirstLine = 4;
            csvStrip = CSVQuotes = true;
            csvwrite = CSVQuote.necessity;
            encoderSave = StrCvAll.FromUnicode;
            encoderLoad = StrCvAll.ToUnicode;
        }


        protected override DSColIndices GetCultures()
        {
            string tmpTxt = "";
            fss.resetWFS();
            List<CulIndTxt> __targetCils = new List<CulIndTxt>();

            // The text Text-ID followed by the separator may sit anywhere in the line; reaching
            // the end of the stream without it is an error.
            while (tmpTxt.IndexOf("Text-ID" + Sep.ToString()) == -1)
            {
                tmpTxt = ExtDSGetTrn.exDSReadCSVLineThrow(this);
                if (tmpTxt == null)
                {
                    throw new DataSourceException("Languages could not be found.");
                }
            }

            string[] __info = ExtDSGetTrn.ExDSSplitCSVLine(tmpTxt, CSVConf);
            // The first column is skipped. An unresolvable name falls back to the invariant
            // culture but keeps its column and header text.
            for (int coli = 1; coli < __info.Length; coli++)
            {
                Cul tmpCul = ResolveLanguage(__info[coli], coli);
                var conCulture = (tmpCul == null) ? Cul.InvariantCulture : tmpCul.CreateSafeCulture;
                __targetCils.Add(new CulIndTxt(conCulture, coli, __info[coli]));
            }

            ExtDSGetTrn.exDSAddCuls(this, __targetCils);

            return new DSColIndices
            (
                __targetCils,
                -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 0
            );
        }


        /// <summary>
        /// Matches a header name to a culture in stages: an exact lowercased hit in
        /// Cul.DisplayCultures returns at once; otherwise installed Win32 cultures are compared by
        /// English, native and display name, each with and without its parenthesised suffix, and
        /// then neutral cultures by the name before '('. Later matches overwrite earlier ones, so
        /// for "German (Germany)" a neutral culture named "German" would replace the specific
        /// match. Returns null when nothing matches.
        /// </summary>
        protected Cul ResolveLanguage(string lang, int coli)
        {
            Cul found = null;

            if (Cul.DisplayCultures.ContainsKey(lang.ToLowerInvariant()))
            {
                return CulFac.FromIETF(Cul.DisplayCultures[lang.ToLowerInvariant()], false);
            }

            foreach (Cul cul in Cul.GetCultures(CultureTypes.InstalledWin32Cultures))
            {
                string englishName = cul.EnglishName.Split('(')[0].Trim();
                string displayName = cul.DisplayName.Split('(')[0].Trim();
                string nativeName = cul.NativeName.Split('(')[0].Trim();

                if (cul.EnglishName == lang || englishName == lang
                    || cul.NativeName == lang || nativeName == lang
                    || cul.DisplayName == lang || displayName == lang)
                {
                    found = CulFac.FromIETF(cul.Name, false);
                }
            }

            string baseName = lang.Split('(')[0].Trim();
            foreach (Cul cul in Cul.GetCultures(CultureTypes.NeutralCultures))
            {
                if (cul.EnglishName == baseName || cul.NativeName == baseName || cul.DisplayName == baseName)
                {
                    found = CulFac.FromIETF(cul.Name, false);
                }
            }

            // A Chinese match is passed with its column index to ExDS.getAsian, whose result
            // replaces it.
            if (found != null && found.Name.StartsWith("zh-"))
            {
                found = ExDS.getAsian(this, found, coli);
            }

            return found;
        }


        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            string opls;
            int rowccount = 0;
            int linecount = 0;

            while ((opls = fss.MainFS.ReadCSVLine()) != null)
            {
                ps.reportFS(fss.MainFS);
                // Yields the rest of the time slice to other threads on every line.
                Thread.Sleep(0);

                // Header and empty lines use up no table row.
                if (opls.Length == 0 || linecount < FirstLine)
                {
                    fss.WorkFS.WriteLine(opls);
                    linecount++;
                    continue;
                }

                // Data lines take table rows strictly in order, so rowccount also advances for
                // unchanged rows.
                var row = table.Rows[rowccount++];
                if (!ExDataRow.getChg(row))
                {
                    fss.WorkFS.WriteLine(opls);
                    continue;
                }

                string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(opls, CSVConf);
                // Short lines are padded with null cells to one cell per culture plus the first
                // column, so saveRow can write column j+1 for every culture.
                if (clls.Length < CulCol.Count + 1)
                {
                    string[] padded = new string[CulCol.Count + 1];
                    clls.CopyTo(padded, 0);
                    clls = padded;
                }

                saveRow(row, culs, clls, rowccount - 1);
            }
        }


        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            // j follows the culture's place in culs, not its Col. A culture with Col -1 leaves its
            // cell as read but still uses up a column: with three cultures and the second skipped,
            // columns 1 and 3 are written.
            int j = 0;
            foreach (var cil in culs)
            {
                if (cil.Col != -1)
                {
                    string txt = ExDataRow.getTxtRaw(row, cil.Eff);
                    // Text is encoded with the ANSI code page of the culture it belongs to.
                    clls[j + 1] = encoderSave(txt, cil.Eff.TextInfo.ANSICodePage);
                }

                j++;
            }

            fss.WorkFS.WriteLine(DSHelpers.BuildCSVLine(clls, Sep, csvwrite));
        }


        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            int j = 0;
            var txts = new TrnTxts(TEContentType.Text);

            foreach (var culi in CulCol.getAllCuls())
            {
                // Missing cells give empty texts: on a line of two cells, only the first culture
                // reads column 1.
                if (clls.Length - 1 <= j)
                {
                    txts.Add(culi, "");
                }
                else
                {
                    txts.Add(culi, encoderLoad(clls[j + 1], culi.EffANSICodePage));
                }

                j++;
            }

            return NewRow(
                txts,
                mi: new MiscInfo(rowi, rowi, false, ll: clls[cols.linelabel])
            );
        }

        public override string LineLabel => "Text-ID";
    }
}
