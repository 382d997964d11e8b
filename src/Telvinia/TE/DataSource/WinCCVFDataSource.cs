/*
 * Reads and writes a CSV export built from bracketed sections. A [Languages] section lists each
 * language with its LCID. Each [Picture:...] block has one header line, then object rows up to
 * [EndPicture]. Text rows give every language six columns from column 2 (the text, then five font
 * fields), while tooltip rows, marked "T" in column 1, hold one text per language in consecutive
 * columns from 2. GetCultures fixes these positions, and the other methods walk the blocks with
 * the same in-block flag; saveRows pairs each block line with the next table row in load order.
 */
namespace Telvinia.TE.DataSource
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;

    using Telvinia.Component;
    using Telvinia.Data.Base;
    using Telvinia.Resources;
    using Telvinia.Str;

    public class WinCCVFDataSource : FileDataSourceCSV
    {
        /// <summary>
        /// A line starting with TAGOPEN also ends the language list in GetCultures.
        /// </summary>
        public const string HEADER = "[Header]";
        public const string LANGUAGES = "[Languages]";
        public const string PICTURES = "[Pictures]";
        public const string PICTURE = "[Picture:";
        public const string TAGOPEN = "[";
        /// <summary>
        /// Picture blocks open with a line starting with this tag and close with DATAEND.
        /// </summary>
        private const string DATASTART = "[Picture:";
        private const string DATAEND = "[EndPicture]";
        /// <summary>
        /// Picks the picture tag out of a block's first cell; loadRows takes the picture name from
        /// the match.
        /// </summary>
        private static readonly Regex rx = new Regex(@"\[Picture:.+(.pdl])", RegexOptions.IgnoreCase | RegexOptions.Compiled);

        /// <summary>
        /// Picture whose block loadRows is reading; loadRow stores it in each row's MiscInfo.
        /// </summary>
        private string lastimg;

        public WinCCVFDataSource(string filename)
            : base
            (
                filename,
                "WinCCVFDataSource", ApplicationType.WinCCVF, FileType.CSV,
                3, false, true, false, false
            )
        {
            // Quotes are kept as they stand. On load, cells pass through hcllLoad, which turns '|'
            // back into line breaks, and saveRow turns them into '|' again.
            csvStrip = false;
            CSVQuotes = false;
            csvwrite = CSVQuote.necessity;
            encoderSave = StrCvAll.FromUnicode;
            encoderLoad = StrCvAll.ToUnicode;
            linFixLoad = ExtDSGetTrn.exDSRepLFFlexLoad;
            cllFixLoad = hcllLoad;
        }


        protected override DSColIndices GetCultures()
        {
            string? tmpTxt = "";
            List<CulIndTxt> __targetCils = new List<CulIndTxt>();

            fss.resetWFS();
            // Skips lines until the [Languages] tag; reaching the end of the stream first is an
            // error.
            while (!tmpTxt.StartsWith(LANGUAGES))
            {
                tmpTxt = ExtDSGetTrn.exDSReadCSVLineThrow(this);
                if (tmpTxt == null)
                {
                    throw new DataSourceException("Languages could not be found.");
                }
            }

            tmpTxt = ExtDSGetTrn.exDSReadCSVLineThrow(this);
            if (tmpTxt == null)
            {
                throw new DataSourceException("Languages could not be found.");
            }
            // Each non-empty line up to the next '[' tag is one language, with its name in the
            // first cell and its LCID in the second.
            do
            {
                string[] __info = ExtDSGetTrn.ExDSSplitCSVLine(tmpTxt!, CSVConf);

                if (__info.Length != 0)
                {
                    // Each language takes six columns, starting at column 2: the third language
                    // listed gets 2 + 2*6 = 14.
                    int coli = 2 + (__targetCils.Count * 6); // Fonts!
                    // The position is saved and restored so that whatever ResolveLanguage reads
                    // does not shift the line-by-line scan.
                    long pos = fss.WorkFS.Position;
                    Cul? tmpCul = ResolveLanguage(__info[0], __info[1], coli);
                    fss.WorkFS.Position = pos;
                    var conCulture = (tmpCul == null) ? Cul.InvariantCulture : tmpCul.CreateSafeCulture;
                    __targetCils.Add(new CulIndTxt(conCulture, coli, __info[0]));
                }

                tmpTxt = ExtDSGetTrn.exDSReadCSVLineThrow(this);
                if (tmpTxt == null)
                {
                    throw new DataSourceException("Languages could not be found.");
                }
            }
            while (!tmpTxt.StartsWith(TAGOPEN));
            var __culToCol = new DSColIndices
            (
                __targetCils,
                0, -1, -1, -1, 1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, 0,
                cllFnts: int.MaxValue
            );

            ExtDSGetTrn.exDSAddCuls(this, __culToCol.culToCol.Values);

            return __culToCol;
        }


        protected Cul? ResolveLanguage(string cul, string lcid, int coli)
        {
            // An LCID that is not an integer yields null, which GetCultures replaces with the
            // invariant culture.
            if (int.TryParse(lcid, out int int_lcid))
            {
                var lcidCul = CulFac.FromLCID(int_lcid, false);
                // The name "Chinese (PRC)" maps straight to zh-CN; other Chinese cultures go to
                // ExDS.getAsian with their column index.
                if (lcidCul.Name.StartsWith("zh-"))
                {
                    if (cul == "Chinese (PRC)")
                        return CulFac.FromIETF("zh-CN", false);

                    // Find the proper chinese culture, the LCID would not tell us the country variaty
                    return ExDS.getAsian(this, lcidCul, coli);
                }

                return lcidCul;
            }

            return null;
        }


        private string? hcllLoad(string s)
        {
            return s.Replace("|", "\r\n");
        }


        public override bool Open(PrgSinkIF ps)
        {
            Open__();

            try
            {
                // The separator is detected first because GetCultures splits lines with it.
                Sep = fss.WorkFS.GetSeparator();
                cols = GetCultures();
            }
            catch (IOException exc)
            {
                // On an IO failure the source is closed before the error is rethrown, wrapped in a
                // DataSourceException.
                Close();
                throw new DataSourceException(exc.Message, exc);
            }

            return true;
        }


        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
        {
            int rowccount = 0;
            string opls;

            // inpicdef tells whether a line lies inside a picture block; only such lines, when not
            // empty, are data rows.
            bool inpicdef = false;
            while ((opls = fss.MainFS.ReadCSVLine()!) != null)
            {
                ps.reportFS(fss.MainFS);

                if (inpicdef && opls.StartsWith(DATAEND))
                {
                    inpicdef = !inpicdef;
                    fss.WorkFS.WriteLine(opls);
                    continue;
                }

                // The opening tag and the header line after it are copied as they are. Since the
                // tag toggles the flag, each block must close before the next one opens.
                if (opls.StartsWith(DATASTART))
                {
                    inpicdef = !inpicdef;
                    fss.WorkFS.WriteLine(opls);
                    opls = fss.MainFS.ReadCSVLine();
                    if (opls != null)
                    {
                        fss.WorkFS.WriteLine(opls);
                    }

                    continue;
                }

                if (!inpicdef || opls.Length == 0)
                {
                    fss.WorkFS.WriteLine(opls);
                    continue;
                }

                // Data lines take table rows strictly in order, so the table must keep the order
                // loadRows gave it.
                var row = table.Rows[rowccount++];
                string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(opls, CSVConf);

                if (!ExDataRow.getChg(row))
                {
                    fss.WorkFS.WriteLine(opls);
                    continue;
                }

                saveRow(row, culs, clls, rowccount - 1);
            }
        }


        /// <summary>
        /// For tooltip rows, the n-th culture in culs writes column 2+n, stopping at the first
        /// column past the line's end. For other rows the column comes from cols.culToCol, looked
        /// up through the culture's CulEntry, so each element of culs must be a CulInfoEntry. With
        /// three cultures, a tooltip row writes columns 2, 3 and 4, while a text row for the second
        /// language writes column 8.
        /// </summary>
        protected internal override void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi)
        {
            int opli = 0;
            int coli = 2;

            foreach (var tgtCul in culs)
            {
                if (clls[1] == "T")
                {
                    opli = coli;
                    if (opli >= clls.Length)
                    {
                        break;
                    }
                }
                else
                {
                    opli = ((CulInd)cols.culToCol[((CulInfoEntry)tgtCul).CulEntry.Eff]).Col;
                }

                if (tgtCul.Col != -1)
                {
                    string txt = ExDataRow.getTxtRaw(row, tgtCul.Eff);
                    
                    string enc = encoderSave(txt, tgtCul.Eff.TextInfo.ANSICodePage);
                    clls[opli] = enc;
                    // Line breaks go back to '|', the form hcllLoad expects when loading.
                    clls[opli] = clls[opli].Replace("\r\n", "|");
                }

                coli++;
            }

            fss.WorkFS.WriteLine(DSHelpers.BuildCSVLine(clls, Sep, CSVQuote.necessity));
        }


        /// <summary>
        /// Walks the blocks the way loadRows does and counts their data rows, but leaves out
        /// tooltip rows whose language cells hold nothing but spaces.
        /// </summary>
        public override int GetTextCount(PrgSinkIF ps)
        {
            fss.resetWFS();

            string[] opls = ExtDSGetTrn.exDSParseCSVLine(this);
            while (!opls[0].StartsWith(DATASTART))
            {
                opls = ExtDSGetTrn.exDSParseCSVLine(this);
            }

            bool inpicdef = false;
            int count = 0;
            while (opls != null)
            {
                if (opls[0].StartsWith(DATAEND))
                {
                    inpicdef = false;
                }

                // An opening tag skips itself and the header line below it before counting starts.
                if (opls[0].StartsWith(DATASTART) && !inpicdef)
                {
                    opls = ExtDSGetTrn.exDSParseCSVLine(this);
                    opls = ExtDSGetTrn.exDSParseCSVLine(this);
                    inpicdef = true;
                    continue;
                }

                if (!inpicdef)
                {
                    opls = ExtDSGetTrn.exDSParseCSVLine(this);
                    continue;
                }

                if (opls[1] == "T")
                {
                    bool foundsomething = false;
                    for (int i = 0; i < cols.CulCnt; i++)
                    {
                        // Only spaces are removed, so a cell holding just a tab still counts as
                        // text.
                        if ((i + 2 < opls.Length) && (opls[i + 2].Replace(" ", "") != ""))
                        {
                            foundsomething = true;
                            break;
                        }
                    }

                    if (!foundsomething)
                    {
                        opls = ExtDSGetTrn.exDSParseCSVLine(this);
                        continue;
                    }
                }

                count++;
                opls = ExtDSGetTrn.exDSParseCSVLine(this);
                ps.reportFS(fss.WorkFS);
            }

            return count;
        }


        protected override void getTrnBefHook()
        {
            // Rewinds the work stream so loadRows starts reading from the top.
            fss.resetWFS();
        }


        protected internal override void loadRows(PrgSinkIF ps)
        {
            int index = 0;

            // index runs on across pictures, so row numbers are unique over the whole file.
            string[] opls = ExtDSGetTrn.exDSParseCSVLine(this);
            while (true)
            {
                // run to datastart
                while (opls != null && !opls[0].StartsWith(DATASTART))
                {
                    opls = ExtDSGetTrn.exDSParseCSVLine(this);
                }

                if (opls == null)
                {
                    break;
                }

                // Drops the first ten characters of the matched tag and the closing bracket; the
                // rest names the picture for the rows that follow.
                lastimg = rx.Match(opls[0]).Value.Substring(10).TrimEnd(']');
                // The header line after the tag is read and discarded.
                ExtDSGetTrn.exDSParseCSVLine(this);
                opls = ExtDSGetTrn.exDSParseCSVLine(this);

                // Every line up to [EndPicture] becomes a row, so each block needs its closing
                // tag.
                while (!opls[0].StartsWith(DATAEND))
                {
                    Tbl.Rows.Add(loadRow(opls, index++));
                    opls = ExtDSGetTrn.exDSParseCSVLine(this);
                    ps.reportFS(fss.WorkFS);
                }
            }
        }


        protected internal override DataRow loadRow(string[] clls, int rowi)
        {
            var fonts = new Dictionary<Cul, FontSimpleEx>();
            var txts = new TrnTxts(TEContentType.Text);

            bool isTooltip = clls[cols.colTxtTyp] == "T";
            if (isTooltip)
            {
                int coli = 2;

                foreach (var cul in cols.Culs)
                {
                    // Tooltip texts sit in consecutive columns from 2, and missing cells give
                    // empty texts.
                    txts.Add(cul, encoderLoad(coli < clls.Length ? clls[coli] : "", cul.TextInfo.ANSICodePage));
                    coli++;
                }
            }
            else
            {
                foreach (var cul in cols.Culs)
                {
                    int coli = ((CulInd)cols.culToCol[cul]).Col;
                    txts.Add(cul, encoderLoad(clls[coli], cul.TextInfo.ANSICodePage));
                    // The five cells after the text are a string, an integer and three booleans,
                    // parsed strictly and passed to FontSimpleEx in that order; a malformed cell
                    // throws. A language at column 2 has these cells in columns 3 to 7.
                    int i = coli + 1;
                    fonts.Add(cul,
                       new FontSimpleEx(clls[i++], int.Parse(clls[i++]), bool.Parse(clls[i++]), bool.Parse(clls[i++]), bool.Parse(clls[i++])));
                }
            }

            return NewRow(
                txts,
                mi: new MiscInfo(rowi, rowi, false, lastimg, tt: isTooltip ? "Tooltip" : "Text",
                    ll: clls[cols.linelabel], cllFnts: isTooltip ? null : fonts)
            );
        }

        public override string LineLabel => "Object";

        /// <summary>
        /// Saves the translations for the given cultures first. It then copies the work stream into
        /// the main stream, changing only the font-name cells of non-tooltip rows inside picture
        /// blocks, and finally copies Filename over the work file. Failures other than
        /// DataSourceException are wrapped in one, and the streams are reacquired in finally either
        /// way.
        /// </summary>
        public override void SetFonts(Dictionary<CultureEntry, FontSimpleEx> fonts, bool backup, BackupFileFormat format, PrgSinkIF ps)
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException("ChangeFonts: File is readonly");
            }

            try
            {
                // backup file, etc.
                SaveTranslations(fonts.Keys.Select(ce => ce.Eff).ToList(), backup, format, ps);

                string opls;
                bool inpicdef = false;
                var fontlines = new Dictionary<Cul, int>();
                fss.resetFS();
                fss.resetWFS();
                while ((opls = fss.WorkFS.ReadCSVLine()!) != null)
                {
                    ps.reportFS(fss.WorkFS);
                    if (opls.StartsWith(DATASTART) || (inpicdef && opls.StartsWith(DATAEND)))
                    {
                        inpicdef = !inpicdef;
                        fss.MainFS.WriteLine(opls);

                        if (opls.StartsWith(DATASTART))
                        {
                            opls = fss.WorkFS.ReadCSVLine();
                            if (opls != null)
                                fss.MainFS.WriteLine(opls);

                            // Within each culture's six-column block, the header cell reading
                            // "FontName" marks the column to change: a culture at column 8 with
                            // FontName at offset 1 gets column 9.
                            string[] headerClls = ExtDSGetTrn.ExDSSplitCSVLine(opls!, CSVConf);
                            foreach (Cul cul in cols.Culs)
                            {
                                for (int j = 0; j < 6; j++)
                                {
                                    if (headerClls[((CulInd)cols.culToCol[cul]).Col + j] == "FontName")
                                    {
                                        fontlines[cul] = ((CulInd)cols.culToCol[cul]).Col + j;
                                        break;
                                    }
                                }
                            }
                        }

                        continue;
                    }

                    if (!inpicdef || opls.Length == 0)
                    {
                        fss.MainFS.WriteLine(opls);
                        continue;
                    }

                    string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(opls!, CSVConf);

                    if (clls[1] == "T")
                    {
                        fss.MainFS.WriteLine(opls);
                        continue;
                    }

                    // A culture whose block had no FontName header has no entry, so this lookup
                    // throws and surfaces as the wrapped DataSourceException.
                    foreach (var kvp in fonts)
                    {
                        // The new font name is encoded with the ANSI code page of the culture it
                        // is written for.
                        clls[fontlines[kvp.Key.Eff]] = kvp.Value.Name.FromUnicode(kvp.Key.EffANSICodePage);
                    }

                    fss.MainFS.WriteLine(DSHelpers.BuildCSVLine(clls, Sep, csvwrite));
                }

                // Streams are released before the copy and reacquired in finally.
                fss.ReleaseStreams();
                File.Copy(Filename, fss.WorkFN, true);
            }
            catch (Exception e)
            {
                if (e is DataSourceException)
                {
                    throw;
                }

                throw new DataSourceException("Saving the DataSource failed.", e);
            }
            finally
            {
                fss.AcquireStreams();
            }
        }

        /// <summary>
        /// Makes the same pass as SetFonts, but in each non-tooltip row it copies the font-name
        /// cell of cp.Src into that of cp.Tgt and writes lines without quoting.
        /// </summary>
        public override void CopyFonts(CulPair cp, bool backup, BackupFileFormat format, PrgSinkIF ps)
        {
            if (IsReadOnly)
            {
                throw new InvalidOperationException("ChangeFonts: File is readonly");
            }

            try
            {
                // backup file, etc.
                SaveTranslations(cp.Tgt.exToList(), backup, format, ps);

                string opls;
                bool inpicdef = false;
                var fontlines = new Dictionary<Cul, int>();
                fss.resetFS();
                fss.resetWFS();
                while ((opls = fss.WorkFS.ReadCSVLine()!) != null)
                {
                    ps.reportFS(fss.WorkFS);
                    if (opls.StartsWith(DATASTART) || (inpicdef && opls.StartsWith(DATAEND)))
                    {
                        inpicdef = !inpicdef;
                        fss.MainFS.WriteLine(opls);

                        if (opls.StartsWith(DATASTART))
                        {
                            opls = fss.WorkFS.ReadCSVLine();
                            if (opls != null)
                                fss.MainFS.WriteLine(opls);

                            string[] headerClls = ExtDSGetTrn.ExDSSplitCSVLine(opls!, CSVConf);
                            foreach (Cul cul in cols.Culs)
                            {
                                for (int j = 0; j < 6; j++)
                                {
                                    if (headerClls[((CulInd)cols.culToCol[cul]).Col + j] == "FontName")
                                    {
                                        fontlines[cul] = ((CulInd)cols.culToCol[cul]).Col + j;
                                        break;
                                    }
                                }
                            }
                        }

                        continue;
                    }

                    if (!inpicdef || opls.Length == 0)
                    {
                        fss.MainFS.WriteLine(opls);
                        continue;
                    }

                    string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(opls!, CSVConf);

                    if (clls[1] == "T")
                    {
                        fss.MainFS.WriteLine(opls);
                        continue;
                    }

                    // Both cultures need a FontName column in the block header, or the lookup
                    // throws and the error is wrapped.
                    clls[fontlines[cp.Tgt]] = clls[fontlines[cp.Src]];

                    fss.MainFS.WriteLine(DSHelpers.BuildCSVLine(clls, Sep, CSVQuote.never));
                }

                fss.ReleaseStreams();
                File.Copy(Filename, fss.WorkFN, true);
            }
            catch (Exception e)
            {
                if (e is DataSourceException)
                {
                    throw;
                }

                throw new DataSourceException("Saving the DataSource failed.", e);
            }
            finally
            {
                fss.AcquireStreams();
            }
        }
    }
}
