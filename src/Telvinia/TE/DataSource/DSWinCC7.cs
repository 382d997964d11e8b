/*
 * Reads and writes WinCC 7 text exports, either plain text lists or picture (PDL) exports, as CSV.
 * The language set comes from a separate "<project>_Languages" file found next to the data file.
 * Lines wrapped in angle brackets and header rows are skipped when loading and counting. In PDL
 * mode each skipped bracket line is remembered and attached to the data rows that follow it. PDL
 * files give each culture six columns: text, font name, size, bold, italic and underline.
 * CopyFonts and SetFonts first save translations, then copy the work stream line by line into the
 * main stream, changing only the font cells.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.TE.LicenseCheck;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using static Telvinia.TE.DataSource.ExtDSGetTrn;

namespace Telvinia.TE.DataSource
    {
    /// <summary>
    /// DataSource for text list files of version 7 of WinCC.
    /// </summary>
    public class WinCC7DataSourceCSV : WinCC7DataSource
        {
        public WinCC7DataSourceCSV(string fn, bool pdl)
            : base(fn, FileType.CSV, pdl)
            {
            }

        /// <summary>
        /// Determines the separator used in the given wincc data source by reading the second line and goinf for ';' or ','.
        /// </summary>
        /// <returns>The separator used in this particular data source.</returns>
        protected internal override char GetSeparator(int cnt = 3)
            {
            // The work stream is rewound first, because other reads may have moved it.
            this.fss.resetWFS();
            string line = this.fss.WorkFS.ReadLine(); // skip info line
            line = this.fss.WorkFS.ReadLine(); // column names
            // The second line holds the column names. If it contains both characters, ';' wins; if
            // it contains neither, the source is rejected.
            return line.Contains( ";" ) ? '\x003B'
                                        : line.Contains( "," ) ? '\x002C' : throw new DataSourceException( "WinCC7DataSource: separator could not be determined." );
            }
        }

    public abstract class WinCC7DataSource : FileDataSourceCSV
        {
        public WinCC7DataSource(string fn, FileType ft, bool pdl)
            : base(fn, "WinCC7DataSource", ApplicationType.WinCC7, ft, 3, false, pdl, false, false)
            {
            // PDL rows have six columns per culture starting at column 2, and text lists have one
            // per culture starting at column 1. For example, the third culture (index 2) in PDL
            // mode has its text at 2 + 2 * 6 = 14.
            this.isPDL = pdl;
            StartCol = this.isPDL ? 2 : 1;
            ColMul = this.isPDL ? 6 : 1;
            csvStrip = false;
            CSVQuotes = false;
            this.csvwrite = CSVQuote.never;
            this.FirstLine = 0;
            // necessary for reading text tolerating blanks
            linFixLoad = ExtDSGetTrn.exDSRepLFWCC7Load;
            cllFixSave = ExtDSGetTrn.exDSRepLFWCC7Save;
            }

        public override bool CanSaveAs => false;

        public bool isPDL { get; private set; }

        /// <summary>
		/// Gets the cultures and language indexes, textlength
		/// </summary>
		protected override DSColIndices GetCultures()
            {
            List<CulIndTxt> cults = new ();
            // The language file must exist; its first line must be exactly `<Languages>`.
            strs xx = this.getPrjName(this.Filename);
            if (!xx.exists )
                {
                throw new DataSourceException("Language file " + xx.prjname + "_Languages" + xx.ext + " not found.");
                }
            using StreamReader file = new (xx.lang_filename);
            string line = file.ReadLine();
            if (!line.Equals("<Languages>"))
                { throw new DataSourceException("Language file " + xx.prjname + "_Languages" + xx.ext + " invalid."); }

            // The line after the tag is read and discarded, so entries start at the third line.
            line = file.ReadLine();
            while ((line = file.ReadLine()) != null)
                {
                // Each entry is split with the data file's separator: field 1 is an LCID and field
                // 0 the label. Lines with fewer than two fields are ignored.
                string[] entry = line.Split(Sep);
                if (entry.Length > 1)
                    cults.Add(new (CulFac.FromLCID(entry[1]).CreateSafeCulture, int.MinValue, entry[0]));
                }

            // In PDL mode wn is set to int.MaxValue, otherwise -1. Each row's label is taken from
            // column 0 through ll.
            DSColIndices res = new( cults
                                    , wn: this.isPDL ? int.MaxValue : -1
                                    , -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1
                                    , ll: 0
                                    , -1, -1, -1, -1, -1, -1, -1 );
            ExtDSGetTrn.exDSAddCuls(this, cults);

            return res;
            }
        /// <summary>
        /// This function fetches the project name and the filename of the project language
        /// </summary>
        /// <param name="Filename">The filename.</param>
        private strs getPrjName(string Filename)
            {
            // Cuts trailing "_part" segments off the file name one at a time, looking each time
            // for "<rest>_Languages<ext>" in the same directory. For "Plant_Texts_de.csv" it tries
            // "Plant_Texts_Languages.csv" and then "Plant_Languages.csv".
            string ext = Path.GetExtension(Filename);
            string path = Path.GetDirectoryName(Filename);
            string prjnameOrg = Path.GetFileNameWithoutExtension(Filename);
            string lang_filename = "";
            string prjname = prjnameOrg;
            while (prjname.Contains("_"))
                {
                prjname = prjname.Remove(prjname.LastIndexOf('_'));
                lang_filename = Path.Combine(path, prjname + "_Languages" + ext);
                if (File.Exists(lang_filename))
                    {
                    return new ()
                        {
                        prjname = prjname,
                        ext = ext,
                        lang_filename = lang_filename,
                        exists = true
                        };
                    }
                }
            // Reached when nothing was found: exists stays false, and lang_filename holds the last
            // path tried, or "" if the name had no underscore.
            return new ()
                {
                prjname = prjname,
                ext = ext,
                lang_filename = lang_filename
                };
            }

        /// <summary>
        /// Trims trailing whitespace, removes enclosing angle brackets and lower-cases the text, so
        /// "&lt;Start.PDL&gt;" gives "start.pdl" and counts as PDL; ".fpt" endings count too.
        /// </summary>
        public static bool getIsPDL(string line) => line.TrimEnd([]).Trim("<>".ToCharArray()).ToLowerInvariant() is string s && (s.EndsWith(".pdl") || s.EndsWith(".fpt"));
            
        protected internal override void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs)
            {
            // Saving uses the same two skip tests as loading.
            this.saveRowsCSV2 (ps, table, culs, doSkipLine, doSkipClls);
            }
        public override string LineLabel => this.isPDL ? "ObjectId" : "TextId";

        public override int GetTextCount(PrgSinkIF ps)
            {
            // The base count is discarded; the stream is rewound and counted again, leaving out
            // bracket lines and header rows.
            this.GetTextCountCSV(ps);
            this.fss.resetWFS();
            string line;
            int cnt = 0;
            while ((line = this.fss.WorkFS.ReadLine()) != null)
                {
                if (!doSkipLine(line)
                    && !doSkipClls(ExtDSGetTrn.ExDSSplitCSVLine(line, this.CSVConf)))
                    {
                    cnt++;
                    ExBGW.reportFS(ps, (FileStream)this.fss.WorkFS);
                    }
                }
            return cnt;
            }

        //discard stuff that starts with < and ends with >

        /// <summary>
        /// do we skip this line? 1
        /// </summary>
        public static bool doSkipLine(string line)
            {
            // Trailing whitespace is ignored when checking for the closing `>`.
            return line.StartsWith("<") && line.TrimEnd(new char[] {}).EndsWith(">");
            }

        /// <summary>
        /// do we skip this line? Part 2
        /// </summary>
        private static bool doSkipClls(string[] clls)
            {
            // Object goes for pdl's headline
            // TextId goes for standard csv file headline
            return clls[0].Equals("Object") || clls[0].Equals("TextId");
            }

        protected override void getTrnBefHook()
            {
            this.fss.resetWFS(); // very important here due to multiple file reading processes.
            }
        private string? lastwin;
        /// <summary>
        /// Stores each bracket line in lastwin. loadRow attaches that value to the PDL rows after
        /// it, so doSkip1 must see a line before the rows that follow it are loaded.
        /// </summary>
        protected override bool doSkip1(string line)
            {
            bool retval = doSkipLine(line);
            // very dirty but it works. Is consumed in loadrow
            if (retval == true)
                {
                lastwin = line;
                }

            return retval;
            }

        protected internal override void loadRows(PrgSinkIF ps)
            {
            // Counts only the rows actually loaded, so skipped lines do not advance the row index.
            int row = 0;
            string line;
            while ((line = this.fss.WorkFS.ReadLine()) != null)
                {
                if (this.doSkip1(line))
                    {
                    continue;
                    }

                string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(line, this.CSVConf);
                if (doSkipClls(clls))
                    {
                    continue;
                    }

                DataRow newRow = this.loadRow(clls, row++);
                this.Tbl.Rows.Add(newRow);
                ExBGW.reportFS(ps, (FileStream)this.fss.WorkFS);
                }
            }

        protected internal override DataRow loadRow(string[] clls, int rowi)
            {
            // The cells are preprocessed before any column is read.
            clls = ExtDSGetTrn.exDSWCC7hClls(clls);
            int cul_index = 0;
            TrnTxts newrow = new (TEContentType.Text);
            foreach (CultureEntry c in this.CulCol.getAllCuls())
                {
                try
                    {
                    // Cultures are read in CulCol order. For a text list with 3 cultures, the
                    // texts come from columns 1, 2 and 3.
                    newrow.Add(c.Int, clls[StartCol + (cul_index * this.ColMul)]);
                    }
                catch (Exception ex)
                    {
                    // A row that is too short is reported with the file name and the row index.
                    throw new Exception( ExString.exFmt( "Not enough columns in this row.\r\n\r\nFile:\r\n{0}\r\n\r\nLine number: {1}", new object[] { ((FileStream) this.fss.WorkFS).Name, rowi } ), ex );
                    }
                cul_index++;
                }
            // Only PDL rows get the last bracket line; text-list rows get null.
            return this.NewRow(newrow, new (rowi, rowi, false, this.isPDL ? this.lastwin : null, ll: clls[this.cols.linelabel]) );
            }

        /// <summary>
        /// Only for writable PDL sources. Translations are saved for the target first, then every
        /// data line gets the source culture's font cells copied onto the target culture's.
        /// </summary>
        public override void CopyFonts(CulPair cp, bool backup, BackupFileFormat format, PrgSinkIF ps)
            {
            if (this.IsReadOnly)
                return;
            if (!this.isPDL)
                {
                return;
                }

            try
                {
                this.SaveTranslations(cp.Tgt.exToList(), backup, format, ps );
                // Streams are reset after the save, because the save has already used them.
                this.fss.resetStreams(false); // must be here due to multiple passes
                string line;
                while ((line = this.fss.WorkFS.ReadLine()) != null)
                    {
                    ExBGW.reportFS(ps, (FileStream)this.fss.WorkFS);
                    // Bracket lines and the "Object" header are copied unchanged.
                    if (doSkipLine(line))
                        {
                        this.fss.MainFS.WriteLine(line);
                        continue;
                        }
                    string[] clls =ExtDSGetTrn.ExDSSplitCSVLine(line, this.CSVConf);
                    if(clls[0].Equals("Object"))
                        {
                        this.fss.MainFS.WriteLine(line);
                        continue;
                        }

                    int s = this.CulCol.GetEffIndex(cp.Src);
                    int t = this.CulCol.GetEffIndex(cp.Tgt);

                    // If the source font name is empty, getFont returns null and setFont leaves
                    // the target's cells as they are.
                    FontSimpleEx bf = this.getFont(clls, s);
                    this.setFont(clls, t, bf);
                    this.fss.MainFS.WriteLine(DSHelpers.BuildCSVLine(clls, this.Sep, csvwrite ));
                    }

                // Streams are released before change listeners run, and are acquired again in
                // finally, even after a failure.
                this.fss.ReleaseStreams();
                this.OnDataSourceChanged();
                }
            catch (Exception ex)
                {
                if (ex is DataSourceException)
                    {
                    throw;
                    }
                throw new DataSourceException("Font copy failed.", ex);
                }
            finally
                {
                this.fss.AcquireStreams();
                }
            }

        /// <summary>
        /// Like CopyFonts, but sets only the font name for each given culture, and only where that
        /// culture's name cell is already non-empty.
        /// </summary>
        public override void SetFonts(Dictionary<CultureEntry , FontSimpleEx> fonts, bool backup, BackupFileFormat format, PrgSinkIF ps)
            {
            if (this.IsReadOnly)
                return;
            if (!this.isPDL)
                {
                return;
                }

            try
                {
                List<Cul> ce = [];

                foreach (CultureEntry c in fonts.Keys)
                    {
                    ce.Add(c.Eff);
                    }

                this.SaveTranslations(ce, backup, format, ps );
                this.fss.resetStreams(false); // must be here due to multiple passes
                string line;
                while ((line = this.fss.WorkFS.ReadLine()) != null)
                    {
                    ExBGW.reportFS(ps, (FileStream)this.fss.WorkFS);
                    if (doSkipLine(line))
                        {
                        this.fss.MainFS.WriteLine(line);
                        continue;
                        }

                    string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(line, this.CSVConf);
                    if (clls[0].Equals("Object"))
                        {
                        this.fss.MainFS.WriteLine(line);
                        continue;
                        }

                    foreach (KeyValuePair<CultureEntry, FontSimpleEx> f in fonts)
                        {
                        int i = this.CulCol.GetEffIndex(f.Key);

                        if (clls[this.IndexFontName(i)] != "")
                            {
                            clls[this.IndexFontName(i)] = f.Value.Name;
                            }
                        }
                    this.fss.MainFS.WriteLine(DSHelpers.BuildCSVLine(clls, this.Sep, csvwrite ));
                    }
                this.fss.ReleaseStreams();
                this.OnDataSourceChanged();
                }
            catch (Exception ex)
                {
                if (ex is DataSourceException)
                    {
                    throw;
                    }
                throw new DataSourceException("Font change failed.", ex);
                }
            finally
                {
                this.fss.AcquireStreams();
                }
            }

        public FontSimpleEx? getFont(string[] clls, int culi)
            {
            string? texttxt = getFontName(clls, culi);
            // Returns null whenever exIsNullOrWS reports the name cell as empty; in that case the
            // size and flag cells are not parsed.
            if (!Component.ExString.exIsNullOrWS(texttxt) == false)
                return null;

            return new FontSimpleEx(texttxt, this.getFontSize(clls, culi), this.getFontB(clls, culi), this.getFontI(clls, culi), this.getFontU(clls, culi), fs: false );
            }
        public void setFont(string[] clls, int culi, FontSimpleEx f)
            {
            if (f is null)
                return;
            this.setFontName(clls, culi, f.Name);
            this.setFontSize(clls, culi, f.Size);
            this.setFontB(clls, culi, f.Flags.b);
            this.setFontI(clls, culi, f.Flags.i);
            this.setFontU(clls, culi, f.Flags.u);
            }

        public int IndexTranslation(int culi)
            {
            return StartCol + (culi * 6);
            }

        public int IndexFontName(int culi)
            {
            return StartCol + 1 + (culi * 6);
            }
        public int IndexFontSize(int culi)
            {
            return StartCol + 2 + (culi * 6);
            }
        public int IndexFontB(int culi)
            {
            return StartCol + 3 + (culi * 6);
            }
        public int IndexFontI(int culi)
            {
            return StartCol + 4 + (culi * 6);
            }
        public int IndexFontU(int culi)
            {
            return StartCol + 5 + (culi * 6);
            }

        public string getFontName(string[] clls, int culi)
            {
            return clls[(IndexFontName(culi))];
            }

        public float getFontSize(string[] clls, int culi)
            {
            // Both float.Parse here and ToString in setFontSize use the current culture, so the
            // decimal separator follows that culture.
            return float.Parse(clls[(IndexFontSize(culi))]);
            }

        public bool getFontB(string[] clls, int culi)
            {
            // bool.Parse accepts only "true" or "false" (any case) and throws on other cell
            // values; setFontB writes "True" or "False".
            return bool.Parse(clls[(IndexFontB(culi))]);
            }

        public bool getFontI(string[] clls, int culi)
            {
            return bool.Parse(clls[(IndexFontI(culi))]);
            }

        public bool getFontU(string[] clls, int culi)
            {
            return bool.Parse(clls[(IndexFontU(culi))]);
            }

        public void setFontName(string[] clls, int culi, string v)
            {
            clls[(IndexFontName(culi))] = v;
            }

        public void setFontSize(string[] clls, int culi, float v)
            {
            clls[(IndexFontSize(culi))] = v.ToString();
            }

        public void setFontB(string[] clls, int culi, bool v)
            {
            clls[(IndexFontB(culi))] = v.ToString();
            }
        public void setFontI(string[] clls, int culi, bool v)
            {
            clls[(IndexFontI(culi))] = v.ToString();
            }
        public void setFontU(string[] clls, int culi, bool v)
            {
            clls[(IndexFontU(culi))] = v.ToString();
            }

        /// <summary>
        /// Result of getPrjName; exists is true only when the language file was found.
        /// </summary>
        public class strs
            {
            public bool exists;
            public string? prjname;
            public string? ext;
            public string? lang_filename;
            }
        }
    }
