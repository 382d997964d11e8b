/*
 * Turns a JCATIA source into a TIATL_s text-list document. The XML reader feeds an XROOTAgg to
 * CvXmlToXJCATIATL_.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CVJCATIATL : CvCsToComAbs<XROOTAgg, TIATL_s>
    {
        public static readonly CVJCATIATL Instance = new CVJCATIATL();
        public static readonly CvCsToXml XML = new CvCsToXml(XmlWsEnum.None, null, XMLConf.JCATIA, new List<string>());

        /// <summary>
        /// The constructor is public, so callers can create instances besides Instance. Each one
        /// still shares the static XML reader.
        /// </summary>
        public CVJCATIATL()
            : base(new FileAggregatorJCATIA(), FileExtEnum.xls, FmtEnum.jcatiatl)
        { }
        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => XML;
        protected override CvIFDoc<XROOTAgg, TIATL_s> cvApp => CvXmlToXJCATIATL_.Instance;
        protected override CvIFDoc<TIATL_s, CommonDoc> cvCom => throw new NotImplementedException();
    }
}
