using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class CvCsToComIntWin : CvCsToComInt
    {
        private CvCsToComIntWin()
          : base(FmtEnum.IntouchWin)
        {
        }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => (CvIFDoc<StreamSourceIF, XROOTAgg>)IIntWin;

        protected override CvIFDoc<XROOTAgg, IntDoc> cvApp => (CvIFDoc<XROOTAgg, IntDoc>)CvIntToXmlWin.I;

        public static readonly CvCsToComIntWin I = new CvCsToComIntWin();
        private static readonly SortedDictionary<string, XMLNewLineEnum> iintWin = new SortedDictionary<string, XMLNewLineEnum>()
    {
      {
        "xml",
        XMLNewLineEnum.Before
      },
      {
        "ArrayOfPhraseItem",
        XMLNewLineEnum.Both
      },
      {
        "PhraseItem",
        XMLNewLineEnum.Both
      },
      {
        "Translation",
        XMLNewLineEnum.Before
      },
      {
        "TranslatedFontName",
        XMLNewLineEnum.Before
      },
      {
        "TranslatedFontProperty",
        XMLNewLineEnum.Before
      },
      {
        "TranslatedFontSize",
        XMLNewLineEnum.Before
      },
      {
        "BaseFontName",
        XMLNewLineEnum.Before
      },
      {
        "BaseFontProperty",
        XMLNewLineEnum.Before
      },
      {
        "BaseFontSize",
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
        public static readonly CvCsToXml IIntWin = new CvCsToXml(XmlWsEnum.uTF8_BOM_LF_RN, iintWin, XMLConf.Intouch, PureString);
    }
}
