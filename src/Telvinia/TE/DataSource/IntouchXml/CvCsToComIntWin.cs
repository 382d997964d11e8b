/*
 * Converter for font-carrying Intouch XML. It pairs IIntWin, the stream-to-XML step configured
 * with the tag table below, with CvIntToXmlWin for the XML-to-Intouch step.
 */
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public class CvCsToComIntWin : CvCsToComInt
    {
        private CvCsToComIntWin()
          : base(FmtEnum.intouchxmlwin)
        {
        }

        protected override CvIFDoc<StreamSourceIF, XROOTAgg> cvRaw => (CvIFDoc<StreamSourceIF, XROOTAgg>)IIntWin;

        protected override CvIFDoc<XROOTAgg, IntDoc> cvApp => (CvIFDoc<XROOTAgg, IntDoc>)CvIntToXmlWin.I;

        public static readonly CvCsToComIntWin I = new CvCsToComIntWin();
        /// <summary>
        /// The xml declaration and the leaf elements get outerOnly, while the two container tags
        /// get outerAndInner. The leaf names are exactly the PureString entries, font elements
        /// included.
        /// </summary>
        private static readonly SortedDictionary<string, XMLNewLineEnum> iintWin = new SortedDictionary<string, XMLNewLineEnum>()
    {
      {
        "xml",
        XMLNewLineEnum.outerOnly
      },
      {
        "ArrayOfPhraseItem",
        XMLNewLineEnum.outerAndInner
      },
      {
        "PhraseItem",
        XMLNewLineEnum.outerAndInner
      },
      {
        "Translation",
        XMLNewLineEnum.outerOnly
      },
      {
        "TranslatedFontName",
        XMLNewLineEnum.outerOnly
      },
      {
        "TranslatedFontProperty",
        XMLNewLineEnum.outerOnly
      },
      {
        "TranslatedFontSize",
        XMLNewLineEnum.outerOnly
      },
      {
        "BaseFontName",
        XMLNewLineEnum.outerOnly
      },
      {
        "BaseFontProperty",
        XMLNewLineEnum.outerOnly
      },
      {
        "BaseFontSize",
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
        /// <summary>
        /// Shares XMLConf.Intouch and PureString with the alarm converter; only the tag table
        /// differs.
        /// </summary>
        public static readonly CvCsToXml IIntWin = new CvCsToXml(XmlWsEnum.Generate, iintWin, XMLConf.Intouch, PureString);
    }
}
