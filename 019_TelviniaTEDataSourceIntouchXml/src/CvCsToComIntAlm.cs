using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class CvCsToComIntAlm : CvCsToComInt
    {
        private CvCsToComIntAlm()
          : base(FmtEnum.IntouchAlm)
        {
        }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => (CvIFDoc<StreamSourceIF, XROOTAgg>)IIntALm;

        protected override CvIFDoc<XROOTAgg, IntDoc> cvApp => (CvIFDoc<XROOTAgg, IntDoc>)CvIntToXmlAlm.I;

        public static readonly CvCsToComIntAlm I = new CvCsToComIntAlm();
        private static readonly SortedDictionary<string, XMLNewLineEnum> iintalm = new SortedDictionary<string, XMLNewLineEnum>()
    {
      {
        "xml",
        XMLNewLineEnum.Before
      },
      {
        "ArrayOfAlarmCommentPhraseItem",
        XMLNewLineEnum.Both
      },
      {
        "AlarmCommentPhraseItem",
        XMLNewLineEnum.Both
      },
      {
        "Translation",
        XMLNewLineEnum.Before
      },
      {
        "Context",
        XMLNewLineEnum.Before
      },
      {
        "PhraseID",
        XMLNewLineEnum.Before
      },
      {
        "LanguageID",
        XMLNewLineEnum.Before
      },
      {
        "ForeignLanguageID",
        XMLNewLineEnum.Before
      }
    };
        public static readonly CvCsToXml IIntALm = new CvCsToXml(XmlWsEnum.uTF8_BOM_LF_RN, iintalm, XMLConf.Intouch, PureString);
    }
}
