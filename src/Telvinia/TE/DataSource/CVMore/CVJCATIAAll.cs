/*
 * Assembles a TIAAll document from an Excel-based JCATIA source. The XML reader parses raw streams
 * into an XROOTAgg, and CvXmlToXJCATIAAll then builds the combined document.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CVJCATIAAll : CvCsToComAbs<XROOTAgg, TIAAll>
    {
        public static readonly CVJCATIAAll Instance = new CVJCATIAAll();
        /// <summary>
        /// Static initializers run in textual order, so XML is still null while Instance's
        /// constructor runs. cvRaw reads it on access, so the constructor must not need it.
        /// </summary>
        public static readonly CvCsToXml XML = new CvCsToXml(XmlWsEnum.None, null, XMLConf.JCATIA, new List<string>());


        private CVJCATIAAll()
            : base(new FileAggregatorJCATIA(), FileExtEnum.xls, FmtEnum.jcatiaimg)
        { }
        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => XML;
        protected override CvIFDoc<XROOTAgg, TIAAll> cvApp => CvXmlToXJCATIAAll.Instance;
        protected override CvIFDoc<TIAAll, CommonDoc> cvCom => throw new NotImplementedException();
    }
}
