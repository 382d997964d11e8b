/*
 * Converts between JSON text and the J value tree: Vice parses a string, the generic Vice casts
 * the parsed root to the requested J subtype, and Vers writes a J value back to JSON text.
 */
namespace Telvinia.Data.Base
{
    public class CVStrToJson : Telvinia.Component.CvIF<string, J>
    {
        public static readonly CVStrToJson I = new CVStrToJson();
        public J Vice(string d)
        {
            return new JReaderStr(d, false).o;
        }

        public JJ Vice<JJ>(string d) where JJ : J
        {
            // The cast throws InvalidCastException when the root is not a JJ.
            return (JJ) (J) new JReaderStr(d, false).o;
        }

        public string Vers(J d)
        {
            return new JWriterSB(d, new WriterConfJSON()).Result;
        }
    }
}
