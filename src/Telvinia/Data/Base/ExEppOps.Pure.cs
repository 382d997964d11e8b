using Telvinia.Component;
using OfficeOpenXml;
using System;
using System.Collections.Generic;

namespace Telvinia.Data.Base {////////////////////////////////////////////////////////////////////////////////////////////////////
    public static class ExEppOpsPure {

        #region Extended C# object

        /// <summary>Reduce a Epp (spreadsheet) by deleting selected rows.</summary>
        /// <param name="fn">spreadsheet file name</param>
        /// <param name="sheet">sheet index (1 based)</param>
        /// <param name="cols">column count for all columns</param>
        /// <param name="prdYesDelete">predicate is true when row should be deleted. return true</param>
        public static void exReduceRows(
          this string fn, int sheet, int cols, Func<List<object>, bool> prdYesDelete, PrgSinkIF ps) {
            using (ExcelPackage epp = ExEPP.ExEPPOpenFI(fn))
                epp.exReduceRows(sheet, cols, prdYesDelete, ps);
        }//exReduceRows

        /// <summary>Reduce a Epp (spreadsheet) by deleting selected rows on content of 1st cell.</summary>
        /// <param name="fn">spreadsheet file name</param>
        /// <param name="sheet">sheet index (1 based)</param>
        /// <param name="coli">column index for 1st cell</param>
        /// <param name="prdYesDelete">predicate is true when row should be deleted. return true</param>
        public static void exReduceRows(
          this string fn, int sheet, int coli, Func<string, bool> prdYesDelete, PrgSinkIF ps) {
            using (ExcelPackage epp = ExEPP.ExEPPOpenFI(fn))
                epp.exReduceRows(sheet, coli, prdYesDelete, ps);
        }//exReduceRows

        /// <summary>Check all rows in Epp (spreadsheet) and return false at 1st miss.</summary>
        /// <param name="fn">spread sheet file name</param>
        /// <param name="sheet">sheet index (1 based)</param>
        /// <param name="coli">column index for 1st cell</param>
        /// <param name="prdTest">predicate to test string in 1st cell. return false if miss</param>
        /// <param name="ps">progress sync interface</param>
        public static bool exEPPCheckRows(
          this string fn, int sheet, int coli, Func<string, bool> prdTest, PrgSinkIF ps) {
            using (ExcelPackage epp = ExEPP.ExEPPOpenFI(fn))
                return epp.exEPPCheckRows(sheet, coli, prdTest, ps);
        }//exEPPCheckRows
        #endregion //Extended C# object

    }//ExEppOpsPure
}//ns
