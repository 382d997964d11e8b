/*
 * The same three-stage chain for xlsx workbooks: a shared workbook reader, the workbook-to-list
 * converter, and then a new common-document converter on each access.
 */
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
	public class CvCsToComSPLXLX : CvCsToComAbs<XlxDocAgg, DocSiemensPL>
  {
		public static readonly CvCsToComSPLXLX Instance = new CvCsToComSPLXLX();
		/// <summary>
		/// Declaring this after Instance does no harm, because cvRaw reads the field when it is
		/// used, not while the constructor runs.
		/// </summary>
		private static readonly CvCsToXlx cvxlx = new CvCsToXlx(false);

    public CvCsToComSPLXLX() : base(FileAggregatorSingleFile.I, FileExtEnum.xlsx, FmtEnum.siemenspl) { }

    protected override CvIFDoc<StreamSourceIF, XlxDocAgg> cvRaw => cvxlx;
    protected override CvIFDoc<XlxDocAgg, DocSiemensPL> cvApp => CvXlxToSiemensPL.Instance;
    protected override CvIFDoc<DocSiemensPL, CommonDoc> cvCom => new CvSPLToCom();
  }
}
