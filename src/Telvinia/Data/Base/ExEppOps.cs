using System;
using System.Collections.Generic;
using OfficeOpenXml;
using System.Linq;
using Telvinia.Component;

namespace Telvinia.Data.Base {////////////////////////////////////////////////////////////////////////////////////////////////////
    internal static class ExEppOps {

        #region Extended C# object

        /// <summary>Check all rows in Epp (spreadsheet) and return false at 1st miss.</summary>
        /// <param name="epp">spreadsheet</param>
        /// <param name="sheet">selected sheet index (1 based)</param>
        /// <param name="coli">selected column in test</param>
        /// <param name="prdTest">predicate to test spreadsheet line in row to coli</param>
        /// <param name="ps">progress syn interface</param>
        internal static bool exEPPCheckRows(
          this ExcelPackage epp,
          int sheet, int coli, Func<string, bool> prdTest, PrgSinkIF ps) {
            ExcelWorksheet wsht = ExEPP.getWS(epp, sheet);
            int nrow = wsht.Dimension.Rows;
            ps.Reset(nrow);
            for(int ri = 2; ri <= nrow; ri++) {//row-1 is header
                int row = 2 + nrow - ri;//reverse order to work around delete rows that slides up
                string str = wsht.GetValue(row, coli) as string;
                if(!prdTest(str)) return false;
                ps.Inc();
            }//for each row
            return true;
        }//exEPPCheckRows

        /// <summary>Reduce a Epp (spreadsheet) by deleting selected rows.</summary>
        /// <param name="epp">spreadsheet</param>
        /// <param name="sheet">sheet selection (1 based)</param>
        /// <param name="cols">column count for all columns</param>
        /// <param name="prdYesDelete">predicate is true when row should be deleted. return true</param>
        internal static void exReduceRows(
          this ExcelPackage epp,
          int sheet, int cols, Func<List<object>, bool> prdYesDelete, PrgSinkIF ps) {
            ExcelWorksheet ws = ExEPP.getWS(epp, sheet);
            int nrow =  ws.Dimension.Rows;
            ps.Reset(nrow);
            for(int ri = 2; ri <= nrow; ri++) {//row-1 is header
                int rowi = 2 + nrow - ri; int coli = 1;//reverse order to work around delete rows that slides up
                List<object> vs = ( from i in new int[cols] select ws.GetValue(rowi, coli++) ).ToList();
                if(prdYesDelete(vs)) ws.DeleteRow(rowi);
                ps.Inc();
            }//for each row
            epp.Save();
        }//exReduceRows

        /// <summary>Reduce a Epp (spreadsheet) by deleting selected rows.</summary>
        /// <param name="epp">spreadsheet</param>
        /// <param name="sheet">sheet selection (1 based)</param>
        /// <param name="coli">column index for 1st cell</param>
        /// <param name="prdYesDelete">predicate is true when row should be deleted. return true</param>
        internal static void exReduceRows(
          this ExcelPackage epp,
          int sheet, int coli, Func<string, bool> prdYesDelete, PrgSinkIF ps) {
            ExcelWorksheet wsht =  ExEPP.getWS(epp, sheet);
            int nrow = wsht.Dimension.Rows;
            ps.Reset(nrow);
            for(int ri = 2; ri <= nrow; ri++) {//row-1 is header
                int rowi = 2 + nrow - ri;//reverse order to work around delete rows that slides up
                string str = wsht.GetValue(rowi, coli) as string;
                if(prdYesDelete(str)) wsht.DeleteRow(rowi);
                ps.Inc();
            }//for each row
            epp.Save();
        }//exReduceRows
        #endregion //Extended C# object
    }//ExEppOps
}//ns
