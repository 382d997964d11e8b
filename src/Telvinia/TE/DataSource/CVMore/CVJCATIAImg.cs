/*
 * Turns a JCATIA source into a TIAImgs screen list. The XML reader yields an XROOTAgg, which
 * CvXmlToXJCATIAImg maps to screen names.
 */
using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.CVMore
{
    public class CVJCATIAImg : CvCsToComAbs<XROOTAgg, TIAImgs>
    {
        public static readonly CVJCATIAImg Instance = new CVJCATIAImg();
        /// <summary>
        /// Instance is created before XML is assigned, so anything reached during construction must
        /// not rely on cvRaw being non-null.
        /// </summary>
        public static readonly CvCsToXml XML = new CvCsToXml(XmlWsEnum.None, null, XMLConf.JCATIA, new List<string>());


        private CVJCATIAImg()
            : base(new FileAggregatorJCATIA(), FileExtEnum.xls, FmtEnum.jcatiaimg)
        { }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => XML;
        protected override CvIFDoc<XROOTAgg, TIAImgs> cvApp => CvXmlToXJCATIAImg.Instance;
        protected override CvIFDoc<TIAImgs, CommonDoc> cvCom => throw new NotImplementedException();
    }
}
