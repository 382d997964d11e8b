/*
 * Runs one extract or inject on a single xlsx file of a project folder, with paths taken from
 * ProjektFilesVV. Inject loads the translated table from teofull, copies apofull over apifull and
 * injects into that copy, leaving apofull unchanged. Extract reads apofull and saves its table to
 * teifull.
 */
namespace Telvinia.TE.DataSource.CVMore
{
    public class TestInjection<T>
    {
        readonly string pth;
        readonly string fn;
        readonly Telvinia.Data.Base.EICsToComAbs<T> ie;
        public TestInjection(Telvinia.Data.Base.EICsToComAbs<T> ie, string pth, string fn)
        {
            this.ie = ie;
            this.pth = pth;
            this.fn = fn;
        }
        /// <summary>
        /// Recomputed on each access.
        /// </summary>
        public Telvinia.Component.ProjektFilesVV vvFiles => Telvinia.Component.ProjektFilesVV.PartDSingleF(Component.FileExtEnum.xlsx, pth,
          Component.ProjektFilesVVPaths.part4v2, fn);
        public void Inject(Telvinia.Component.PrgSinkIF ps)
        {
            var vv = vvFiles;
            var dok = Data.Base.ExtCvCs.Load(Data.Base.CvCsToComXlxTE.FilterNO, vv.teofull);
            System.IO.File.Copy(vv.apofull, vv.apifull, true);
            ie.Inject(vv.apifull, dok, ps);
        }
        public void Extract(Telvinia.Component.PrgSinkIF ps)
        {
            var vv = vvFiles;
            var dok = ie.Extract(vv.apofull, ps);
            var fagg = new Telvinia.Component.FileMapperSingle(vv.apopart, vv.teipart);
            Telvinia.Data.Base.ExtCvCs.Save2(Data.Base.CvCsToComXlxTE.FilterNO, dok, ps, vv.teifull, Telvinia.Component.FileAggregatorSingleFile.I, fagg);
        }
    }
}
