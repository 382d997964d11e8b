using System;
using System.Linq;
using System.IO;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Belneren.IOStream;
using Telvinia.Spreadsheet;
using Telvinia.Str;
using Regexp = System.Text.RegularExpressions.Regex;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
    class DSSupportOther
    {
        /// <summary>
        /// Test whether the first line of the input file 
        /// consists of an EPLAN V5 file.
        /// </summary>
        /// <param name="fn">The file name of the EPLAN V5 file</param>
        /// <returns>A new instance of EPlan5DataSource, else null</returns>
        public static FileDataSource EPLAN5(string fn)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string sLine = ExtDSGetTrn.exDSReadCSVLineThrow(sr);
                if (sLine == null) return null;
                
                // Must also have language markers.
                foreach (var line in ExtDSGetTrn.ExDSSplitCSVLine(sLine, EPlan5DataSource.CSV))
                {
                    if (line.Split(':').Length != 2) return null;
                }
            }

            return new EPlan5DataSource(fn);
        }

        /// <summary>
        /// Test whether the first line of the input file consists of an EPLAN NEU file.
        /// It must split into four cells, the third being a valid culture 
        /// and the fourth 'COMMENT'.
        /// </summary>
        /// <param name="fn">The file name of the EPLAN NEU file</param>
        /// <returns>A new instance of EPlanNeuDataSource, else null</returns>
        public static FileDataSource EPLANNeu(string fn)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string firstLine = ExtDSGetTrn.exDSReadCSVLineThrow(sr);
                
                if (firstLine != null) {
                    var firstLine_Split = ExtDSGetTrn.ExDSSplitCSVLine(firstLine, CSVConf2.EPNEU); 
                    if (firstLine_Split.Length == 4)
                    
                    return firstLine_Split[3] == "COMMENT" && DSEplanNeu.CUL.IsMatch(firstLine_Split[2])
                        ? new DSEplanNeu(fn)
                        : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Test whether the first line of the input file consists of an IntouchCSV file.
        /// It must have altogether 3 rows with at least 3 or more columns. Further analysis should be
        /// done to classify it different: either "UNIT" or "RECIPE"
        /// </summary>
        /// <param name="fn">The file name of the Intouch CSV file</param>
        /// <returns>A new instance of IntouchDataSource, else null</returns>
        public static FileDataSource Intouch(string fn)
        {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                int loopC = 0;
                int matches = 0;

                while (loopC < 3)
                {
                    string sLine = ExtDSGetTrn.exDSReadCSVLineThrow(sr);
                    if (string.IsNullOrEmpty(sLine)) break;

                    loopC++;

                    var cs = ExtDSGetTrn.ExDSSplitCSVLine(sLine, CSVConf2.INTOUCH);
                    if (cs.Length < 3) break;

                    if (loopC == 1 && cs[0].StartsWith(":")) {
                        if (sLine.ToUpperInvariant().IndexOf("RECIPE") != -1) matches++;
                        if (sLine.ToUpperInvariant().IndexOf("UNIT") != -1) matches++;
                    }
                    else if (loopC == 2 && cs[0].StartsWith(":")) matches++;
                }

                return matches >= 3 ? new IntouchDataSource(fn) : null;
            }
        }

        public static FileDataSource IntouchWin(string fn, PrgSinkIF ps)
        {
            try
            {
                var cultures = DSAdapter.load(DSIntouchWin.PLUGIN, fn, ps).Culs;
                var ietf = cultures.First().IetfLanguageTag;
                return new DSIntouchWin(fn);
            }
            catch (Exception) 
            {
            }


            return null;
        }

        public static FileDataSource IntouchAlm(string fn, PrgSinkIF ps)
        {
            try
            {

                var ds = DSAdapter.load(DSIntouchAlm.PLUGIN, fn, ps);

                return new DSIntouchAlm(fn);
            }
            catch (Exception) { }
            return null;
        }

        public static FileDataSource SimpleXLX(string fn)
        {
            CheckExplicitAccess(fn);

            SpreadSheetBase workbook = null;
            try
            {
                workbook = SpreadSheetFac.OpenOrCreate(fn, false, true);
                if (workbook.FirstSheet.RowCount < 2) return null;
            }
            catch (Exception) {
                return null;
            }
            finally
            {
                workbook?.Close();
            }

            return new SimpleXLSDataSourceXML(fn);
        }

        private static void CheckExplicitAccess(string fn)
        {
            FileStream inp = null;
            try
            {
                inp = File.Open(fn, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (Exception)
            {
                throw new DataSourceException("File cannot be read as it is already opened.");
            }

            inp.Close();
        }

        /// <summary>
        /// This tester must be the latest tester to make the DS. The csv simple is returned
        /// if the input file has more than one row.
        /// </summary>
        /// <param name="fn">the file name to be loaded</param>
        /// <returns>the new DS or null</returns>
        public static FileDataSource CSVSimple(string fn)
        {
            CheckExplicitAccess(fn);

            var csvConv = new CvCSToCsvSimple(CSVConf.norm);
            try
            {
                var csvDoc = csvConv.exLoadFromFile(fn, PrgSinkDummy.I);

                if (csvDoc.First.Rows.Count < 2)
                    return null;
            }
            catch (Exception e)
            {
                throw new DataSourceException("Error opening file", e);
            }

            return new SimpleCSVDataSource(fn);
        }

        public static FileDataSource FacTalk(string fn)
        {
            CheckExplicitAccess(fn);

            SpreadsheetXML ss = null;
            try
            {
                ss = new SpreadsheetXML(fn);
                string[] s = ss.FirstSheet.GetValues(1);

                return s[0] == "Server" && s[1] == "Component Type" && s[2] == "Component Name" && s[3] == "Description"
                    ? new DSFactoryTalk(fn)
                    : null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                ss?.Close();
            }
        }
        public static FileDataSource TIA(string fn, bool forDB)
        {
            CheckExplicitAccess(fn);

            SpreadsheetXML ss = null;
            try
            {
                ss = new SpreadsheetXML(fn);
                string tia_version = ss.GetCustomPropertyValue("TIA_Version")?.ToString();
                string[] s = ss.FirstSheet.GetValues(1);

                return DSTIA.versions.Contains(tia_version) && s[0] == "Category" && s[1] == "ViewPath" && s[2] == "Internal ID" && s[3] == "Substitutions"
                    ? new DSTIA(fn, forDB)
                    : null;
            }
            catch (Exception)
            {
                return null;
            }
            finally
            {
                ss?.Close();
            }
        }

        public static FileDataSource LanguageTexts(string fn)
        {
            try
            {
                var lt = new LanguageTexts(fn);

                return lt.CulCnt != 0 && lt.TranslationKeys.Length != 0
               ? new LanguageTextDataSource(fn)
               : null;
            }
            catch (Exception)
            { 
            }

            return null;
        }
    }  
}
