/*
 * Supplies three converters whose types chain: stream source to JDocAgg, then JDocAgg to LokDoc,
 * then LokDoc to CommonDoc, with base settings for json files in lokalise format.
 */
using Telvinia.Component;
namespace Telvinia.Data.Base
{
    public class CvCsToComLok : CvCsToComAbs<JDocAgg, LokDoc>
    {
        public CvCsToComLok() : base(Telvinia.Component.FileAggregatorLokalise.I, FileExtEnum.json, FmtEnum.lokalise) { }

        protected override CvIFDoc<StreamSourceIF, JDocAgg> cvRaw { get { return CvCsToJson.I; } }
        protected override CvIFDoc<JDocAgg, LokDoc> cvApp { get { return CvJsonToLok.I; } }
        protected override CvIFDoc<LokDoc, CommonDoc> cvCom { get { return CvLokToCom.I; } }

        /// <summary>
        /// One shared instance, built when the class is first used.
        /// </summary>
        public static readonly CvCsToComLok I = new CvCsToComLok();
    }
}
