/*
 * XML mapping for ArrayOfAlarmCommentPhraseItem holding AlarmCommentPhraseItem elements, with no
 * font elements.
 */
namespace Telvinia.TE.DataSource.IntouchXml
{
    internal class CvIntToXmlAlm : CvXmlToInt
    {
        private CvIntToXmlAlm()
          : base("ArrayOfAlarmCommentPhraseItem", "AlarmCommentPhraseItem", false)
        {
        }

        public static readonly CvIntToXmlAlm I = new CvIntToXmlAlm();
    }
}
