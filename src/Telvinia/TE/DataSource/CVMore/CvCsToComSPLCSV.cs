/*
 * Three-stage chain for CSV files: the injected converter reads the stream into a CSV aggregate,
 * the CSV becomes the list document, and that list document becomes a common document. CreateCSV
 * decodes the bytes with a given encoding; Imt uses a simple CSV reader.
 */
using System.Text;
using Telvinia.Component;
using Telvinia.Data.Base;
using FileExtEnum = Telvinia.Component.FileExtEnum;

namespace Telvinia.TE.DataSource.CVMore
{
  public class CvCsToComSPLCSV : CvCsToComAbs<CSVDocAgg, DocSiemensPL>
  {
    private readonly CvIFDoc<StreamSourceIF, CSVDocAgg> cv;

    public static CvCsToComSPLCSV CreateCSV(Encoding e)=> new CvCsToComSPLCSV(new CvEncodedBytesToCSV(e, CSVConf.SPL));

		public CvCsToComSPLCSV(CvIFDoc<StreamSourceIF, CSVDocAgg> cv) : base(FileAggregatorSingleFile.I, FileExtEnum.csv, FmtEnum.siemenspl)
    {
			this.cv = cv;
    }

    /// <summary>
    /// This field must stay declared above Imt, because static initializers run in textual order;
    /// placed below, it would hand Imt a null converter.
    /// </summary>
    private static readonly CvCSToCsvSimple csvIMT = new CvCSToCsvSimple(CSVConf.SPL);

		public static readonly CvCsToComSPLCSV Imt = new CvCsToComSPLCSV(csvIMT);

    public override bool UseChars => false;
    protected override CvIFDoc<StreamSourceIF, CSVDocAgg> cvRaw => cv;

    protected override CvIFDoc<CSVDocAgg, DocSiemensPL> cvApp => CvCsvToSiemensPL.Instance;

    protected override CvIFDoc<DocSiemensPL, CommonDoc> cvCom => new CvSPLToCom();
  }
}
