/*
 * Converter for alarm-comment Intouch XML. It pairs IIntALm, the stream-to-XML step configured
 * with the tag table below, with CvIntToXmlAlm for the XML-to-Intouch step.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class CvCsToComIntAlm : CvCsToComInt
    {
        private CvCsToComIntAlm()
          : base(FmtEnum.intouchxmlalm)
        {
        }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => (CvIFDoc<StreamSourceIF, XROOTAgg>)IIntALm;

        protected override CvIFDoc<XROOTAgg, IntDoc> cvApp => (CvIFDoc<XROOTAgg, IntDoc>)CvIntToXmlAlm.I;

        public static readonly CvCsToComIntAlm I = new CvCsToComIntAlm();
        /// <summary>
        /// Covers the tags of the alarm file: PureString without the six font elements, matching
        /// CvIntToXmlAlm, which writes no fonts.
        /// </summary>
        private static readonly SortedDictionary<string, XMLNewLineEnum> iintalm = new SortedDictionary<string, XMLNewLineEnum>()
    {
      {
        "xml",
        XMLNewLineEnum.outerOnly
      },
      {
        "ArrayOfAlarmCommentPhraseItem",
        XMLNewLineEnum.outerAndInner
      },
      {
        "AlarmCommentPhraseItem",
        XMLNewLineEnum.outerAndInner
      },
      {
        "Translation",
        XMLNewLineEnum.outerOnly
      },
      {
        "Context",
        XMLNewLineEnum.outerOnly
      },
      {
        "PhraseID",
        XMLNewLineEnum.outerOnly
      },
      {
        "LanguageID",
        XMLNewLineEnum.outerOnly
      },
      {
        "ForeignLanguageID",
        XMLNewLineEnum.outerOnly
      }
    };
        public static readonly CvCsToXml IIntALm = new CvCsToXml(XmlWsEnum.Generate, iintalm, XMLConf.Intouch, PureString);
    }
}
