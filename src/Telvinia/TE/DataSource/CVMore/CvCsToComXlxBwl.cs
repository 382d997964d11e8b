/*
 * Chains an xlsx reader with a strike-list converter whose row key, table format and sheet-to-file
 * name mappings come from the constructor. The chain ends at the list and has no common-document
 * stage, so reading cvCom throws NotSupportedException.
 */
using System;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    /// <summary>
    /// Reads and writes strike lists (black/white lists) as xlsx workbooks.
    /// </summary>
    public class CvCsToComXlxBwl : CvCsToComAbs<XlxDocAgg, BlackWhiteList>
    {
        public CvCsToComXlxBwl(Func<XlxRow, string> rowToKey, TblFmt fmt, Func<string, string> sheetToFile = null, Func<string, string> fileToSheet = null)
            : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.streichliste_v1_jca)
        {
            cvApp = new CvXlxToBwl(rowToKey, fmt, sheetToFile, fileToSheet);
        }

        /// <summary>
        /// A single reader is created per instance, at construction.
        /// </summary>
        protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw { get; } = new CvCsToXlx(true);

        protected override CvIFDoc<XlxDocAgg, BlackWhiteList> cvApp { get; }

        protected override CvIFDoc<BlackWhiteList, CommonDoc> cvCom => throw new NotSupportedException();
    }
}
