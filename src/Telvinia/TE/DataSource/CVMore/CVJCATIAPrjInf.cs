/*
 * Conversion chain for a project information file, used through the single Instance: the stream is
 * read as an XML tree with the shared XML configuration, and the XML-to-project-info converter
 * turns that tree into the project info document; files are gathered by the chain's own file
 * aggregator.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CVJCATIAPrjInf : CvCsToComAbs<XROOTAgg, TIAPrjInf>
    {
        public static readonly CVJCATIAPrjInf Instance = new CVJCATIAPrjInf();
        /// <summary>
        /// Shared XML reader that serves as the raw stage of the chain.
        /// </summary>
        public static readonly CvCsToXml XML = new CvCsToXml(XmlWsEnum.None, null, XMLConf.JCATIA, new List<string>());


        private CVJCATIAPrjInf()
            : base(new FileAggregatorJCATIA(), FileExtEnum.xls, FmtEnum.jcatiaprj)
        { }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => XML;
        protected override CvIFDoc<XROOTAgg, TIAPrjInf> cvApp => CvXmlToXJCATIAPrj.Instance;
        protected override CvIFDoc<TIAPrjInf, CommonDoc> cvCom => throw new NotImplementedException();
    }
}
