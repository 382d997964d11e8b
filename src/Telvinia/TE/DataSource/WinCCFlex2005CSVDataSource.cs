/*
 * Reads the CSV export of WinCC Flex 2005 for translation. The constructor sets the comment
 * prefix, quoting, line-feed conversions and encoders, and these settings steer doSkipLine and
 * HeadTyp. GetCultures scans the head of the file: text-length lines set a global length limit,
 * comment and $_Typ lines are passed over, and the language line gives the cultures. The first
 * line of any other kind ends the scan and marks where the texts start.
 */
using Telvinia.Data.Base;
using Telvinia.Resources;
using Telvinia.Str;
using System;
using System.Text.RegularExpressions;

namespace Telvinia.TE.DataSource
    {
    /// <summary>
    /// Datasource for the CSV export of Siemens WinCC Flex 2005.
    /// </summary>
    public class WinCCFlex2005CSVDataSource : FileDataSourceCSV
        {
        public WinCCFlex2005CSVDataSource(string fn, bool quotedHeader)
            : base(fn, "WinCCFlex2005CSVDataSource", ApplicationType.WinCCFlex2005, FileType.CSV, 3, false, false, false, false)
            {
#pragma warning disable S3236 // Caution should be taken when passing method arguments
            this.linFixLoad = ExtDSGetTrn.exDSRepLFFlexLoad;
#pragma warning restore S3236 // Caution should be taken when passing method arguments
            this.cllFixSave = ExtDSGetTrn.exDSRepLFFLexSave;
            // With a quoted header, comment lines begin with a quote before the slashes, so
            // doSkipLine must test for "// instead of //.
            this.Comment = quotedHeader ? "\"//" : "//";
            this.CSVQuotes = this.csvStrip = true;
            // HeadTyp reads csvwrite later, so this choice also decides whether the type header is
            // written with quotes.
            this.csvwrite = quotedHeader ? CSVQuote.always : CSVQuote.necessity;
            this.encoderSave = StrCvAll.FromUnicode;
            this.encoderLoad = StrCvAll.ToUnicode;
            }

        public string HeadTyp => this.csvwrite == CSVQuote.always ? "\"$_Typ" : "$_Typ";

        public bool doSkipLine(string line)
            {
            return line.StartsWith(Comment) || line.StartsWith("\"$_Typ") || line.StartsWith("$_Typ");
            }
            
        protected override DSColIndices GetCultures()
            {
            this.fss.resetWFS();

            System.Collections.Generic.List<CulIndTxt> cults = null;

            int index = 0;
            string line;
            // Each length line sets GlobalLenInfo again, and each language line replaces cults, so
            // the last one of each kind wins.
            while ((line = this.fss.WorkFS.ReadCSVLine()) != null)
                {
                Match m = FlexConstants.textLengthDeRegex.Match(line);
                if (!m.Success)
                    m = FlexConstants.textLengthEnRegex.Match(line);
                if (m.Success)
                    {
                    int textLen = int.Parse(m.Groups[1].Value);
                    LengthInfo li= LengthInfo.FromMaxChars(textLen);
                    this.LengthInfos.Add(this.GlobalLenInfo = li.ID, li);
                    }
                else if (!this.doSkipLine(line))
                    {
                    if (!exDSFlex.exFlexIsLng(line))
                        {
                        // this is not the first line used for translation. Abort.
                        break;
                        }
                    // A language line advances index twice. With one comment line, then the
                    // language line, then a data row, index is 3 when the loop breaks and
                    // FirstLine becomes 2.
                    index++;
                    cults = exDSFlex.getCulIndTxtFlex(ExtDSGetTrn.exDSParseCSVLine(this));
                    }

                index++;
                }
            // get hierarchy column index
            if(cults is null)
                {
                throw new DataSourceException("Languages could not be found.");
                }

            this.FirstLine = index-1;

            DSColIndices res = new( cults,wn: -1, obj: -1
                                    , exDSFlex.exDSFlexHasPath(this, line) ? 2 : -1
                                    , -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
#pragma warning disable S3236 // Caution should be taken when passing method arguments
            ExtDSGetTrn.exDSAddCuls(this, cults);
#pragma warning restore S3236 // Caution should be taken when passing method arguments
            return res;
            }
        }
    }
