/*
 * XML mapping for ArrayOfPhraseItem holding PhraseItem elements, with font elements read and
 * written.
 */
namespace Telvinia.TE.DataSource.IntouchXml
{
    internal class CvIntToXmlWin : CvXmlToInt
    {
        private CvIntToXmlWin()
          : base("ArrayOfPhraseItem", "PhraseItem", true)
        {
        }

        public static readonly CvIntToXmlWin I = new CvIntToXmlWin();
    }
}
