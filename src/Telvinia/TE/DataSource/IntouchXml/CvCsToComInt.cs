/*
 * Shared base for both Intouch XML converters. It fixes single-file aggregation and the xml
 * extension, and routes the Intouch-to-common step through CvIntToCom.I. PureString lists the
 * element names that both subclasses pass to CvCsToXml.
 */
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource.IntouchXml
{
    public abstract class CvCsToComInt : CvCsToComAbs<XROOTAgg, IntDoc>
    {
        protected CvCsToComInt(FmtEnum f)
          : base(FileAggregatorSingleFile.I, FileExtEnum.xml, f)
        {
        }

        protected override CvIFDoc<IntDoc, CommonDoc> cvCom => CvIntToCom.I;

        public static readonly List<string> PureString = new List<string>()
    {
      "Translation",
      "TranslatedFontName",
      "TranslatedFontProperty",
      "TranslatedFontSize",
      "BaseFontName",
      "BaseFontProperty",
      "BaseFontSize",
      "Context",
      "PhraseID",
      "LanguageID",
      "ForeignLanguageID"
    };
    }
}
