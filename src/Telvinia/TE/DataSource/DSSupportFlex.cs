using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Telvinia.Data.Base;
using Telvinia.Component;
using Telvinia.Belneren.IOStream;
using Telvinia.Spreadsheet;
using Telvinia.TE.DataSource.IntouchXml;

namespace Telvinia.TE.DataSource
{
    public class DSSupportFlex
    {
        public static FileDataSource Flex04(string fn) {

            using FileReaderWriter sr = new(fn, true);
            string str = "";
            int numOfQuotationMarks = 0;
            int countSomeKeywords = 0;
            int j = 0;


            while (j < 200) {
                str = sr.exDSReadCSVLineThrow();
                if (str == null) break;
                j++;
                if (str.StartsWith("\"")) numOfQuotationMarks++;
                if (j < 7 && str.StartsWith("\"//$_Export") || str.StartsWith("\"$_Typ") || str.StartsWith("\"$_Languages")) countSomeKeywords++;
                if (j < 3 && str.StartsWith("\"//")) countSomeKeywords--;

            }

            return null;
        }


        public static FileDataSource Flex05CSV(string fn) {
            using (FileReaderWriter sr = new FileReaderWriter(fn, true))
            {
                string str = "";
                int numOfQuotationMarks = 0;
                int countNoQM = 0;

                bool isTypLine = false;
                bool isLngLine = false; 
                bool isExportLine = false;


                for (int j = 0; j < 7; j ++)
                {
                    str = sr.exDSReadCSVLineThrow();
                        if (str == null) break;
                    if (str.StartsWith("\"")) numOfQuotationMarks++;
                    else countNoQM++;
                    
                    if (str.StartsWith("\"$_Typ") || str.StartsWith("$_Typ")) isTypLine = true;
                    if (str.StartsWith("\"$_Languages") || str.StartsWith("$_Languages")) isLngLine = true;
                    if (str.StartsWith("\"//$_Export") || str.StartsWith("\"//$_") || str.StartsWith("//$_")) isExportLine = true;

                }

                return isLngLine && isTypLine && isExportLine ? new WinCCFlex2005CSVDataSource(fn , numOfQuotationMarks>countNoQM) : null;
            }
        }

        public static FileDataSource WCF05XLS(string fn) {
            SpreadsheetXLS sh;

            bool isOk = false;
            SheetBase ac_sheet;

            FileStream inp;
            try
            {
                inp = File.Open(fn, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (Exception)
            {
                throw new DataSourceException("File cannot be read as it is already opened.");
            }
            inp.Close();

            try
            {
                sh = new SpreadsheetXLS(fn);
            }
            catch (Exception e)
            {
                throw new DataSourceException("Error opening file", e);
            }

            ac_sheet = sh.FirstSheet;


            if (ac_sheet.RowCount > 4 && exDSFlex.exFlexIsLng(ac_sheet.GetValue(1, 1).Trim())) {
                isOk = exDSFlex.exFlexIsTyp(ac_sheet.GetValue(3, 1).Trim());
            }

            sh.Close();
            if (!isOk) return null;

            return new WinCCFlex2005XLSDataSource(fn);
        }

    }

    public static class exDSFlex {
        public static List<CulIndTxt> getCulIndTxtFlex(this List<string> clls){
            List<CulIndTxt> culIndLst = new List<CulIndTxt>();

            for (int j = 0; j < clls.Count; j++) {
                culIndLst.Add(ExtDSGetTrn.getCulIndTxtFlex(clls[j],j));
            }

            return culIndLst;
        }

        public static List<CulIndTxt> getCulIndTxtFlex(this string[] clls){
            if (clls.Length == 0) return null;

            var lst = clls.Where(p => !p.exIsNullOrWS()).ToList();

            return lst.getCulIndTxtFlex();
        }

        /// <summary>
        /// Tests whether the database cell is not empty and returns true
        /// in that case.
        /// </summary>
        /// <param name="fds"></param>
        /// <param name="cll"></param>
        /// <returns></returns>
        public static bool exDSFlexHasPath(this WinCCFlex2005XLSDataSource fds, string cll)
        {
            return !cll.exIsNullOrWS();
        }




        /// <summary>
        /// Tests whether the database line has more than two cells and returns true
        /// in that case.
        /// </summary>
        /// <param name="fds"></param>
        /// <param name="line"></param>
        /// <returns></returns>
        public static bool exDSFlexHasPath(this FileDataSourceCSV fds, string line)
        {
           
            string[] clls = ExtDSGetTrn.ExDSSplitCSVLine(line, fds.CSVConf);
            return clls != null && clls.Length > 2;
        }

        /// <summary>
        /// Tests if the input string is a 'Typ' line and returns true in that case.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool exFlexIsTyp(this string[] s)
        {
            return s[0].StartsWith("$_Typ");
        }
        public static bool exFlexIsTyp(this string s) { return s.StartsWith("$_Typ"); }
        
        public static bool exFlexIsQTyp(this string s) { return s.StartsWith("\"$_Typ"); }

        /// <summary>
        /// Tests if the input string is a 'Languages' line and returns true in that case.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool exFlexIsLng(this string[] s)
        {
            return s[0].StartsWith("$_Languages");
        }

        public static bool exFlexIsLng(this string s) { return exFlexIsQLng(s) || exFlexIsULng(s); }
        public static bool exFlexIsULng(this string s) { return s.StartsWith("$_Languages"); }
        public static bool exFlexIsQLng(this string s) { return s.StartsWith("\"$_Languages"); }

        public static bool exFlexIsCom(this string[] s) { return s[0].StartsWith("//"); }
        public static bool exFlexIsCom(this string s) { return s.StartsWith("//"); }
        public static bool exFlexIsQCom(this string s) { return s.StartsWith("\"//"); }


        /// <summary>
        /// Creates a list of cultures from a string array. Each element is a cell of
        /// the Languages row of a .xls or .csv input Flex file.
        /// </summary>
        /// <param name="ss">A string array derived from a .xls or .csv line element</param>
        /// <returns>A list of Cultures in the order of 'Languages' line.</returns>
        public static List<Cul> getCuls(this string[] ss)
        {
            var cul = new List<Cul>();

            foreach (string cl in ss)
            {
                string[] s1 = cl.Trim().Split(' ');
                cul.Add(s1.exDSGetCulFlexCll());
            }
            return cul;
        }
        
    }
}
