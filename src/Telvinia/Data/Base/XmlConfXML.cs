/*
 * Holds writer settings. WriterConfBase keeps the encoding and indent string, and XMLConf adds
 * escapers for text and attribute values and the choice between doubled and single tags. The
 * presets differ in indentation, in which characters attribute escaping covers and in number
 * format. Several preset names refer to the Std instance.
 */
using System.Text;

namespace Telvinia.Data.Base
{
    public class WriterConfBase
    {
        public string ws { get; protected set; }
        public Encoding Enc { get; set; }
        public WriterConfBase(Encoding e, string ws)
        {
            Enc = e;
            this.ws = ws;
        }
    }

    public class XMLConf : WriterConfBase
    {
        public XMLConf(Encoding e, string ws, string PropEsc, bool preferDblTags = false, bool propdblQuote = true, NumFmtEnum hex = NumFmtEnum.hex_l, string forcedTextEscape = "") : base(e, ws)
        {
            EscaperXMLCont = new EscaperXMLCont(hex, forcedTextEscape);
            // Attribute escaping ignores the hex argument and always gets NumFmtEnum.hex_l; only
            // content escaping follows hex.
            EscaperXMLProp = new EscaperXMLProp(PropEsc, propdblQuote, NumFmtEnum.hex_l, false);
            PreferDoubledTags = preferDblTags;
        }

        public EscaperXMLCont EscaperXMLCont { get; private set; }
        public EscaperXMLProp EscaperXMLProp { get; private set; }
        /// <summary>
        /// The constructor does not set this; propdblQuote goes only to the attribute escaper.
        /// </summary>
        public bool PropertyDoubleQuote { get; set; }
        public bool PreferDoubledTags { get; private set; }
        public bool PreferSingleTags { get { return !PreferDoubledTags; } }

        /// <summary>
        /// Compact uses an empty indent string.
        /// </summary>
        public static readonly XMLConf Compact = new XMLConf(Encoding.UTF8, "", "\r\n");
        public static readonly XMLConf Intouch = new XMLConf(Encoding.UTF8, "  ", "\r\n<>&");
        public static readonly XMLConf Std = new XMLConf(Encoding.UTF8, "\t", "\r\n");
        public static readonly XMLConf naberxaml = new XMLConf(Encoding.UTF8, "    ", "\r\n", forcedTextEscape: "\r\n", hex: NumFmtEnum.Dec);
        /// <summary>
        /// These fields hold the same object as Std, so changing a settable property such as Enc
        /// through one changes it for all of them.
        /// </summary>
        public static readonly XMLConf boschxml = Std;
        public static readonly XMLConf Trados05 = Std;
        public static readonly XMLConf DTX = Std;
        public static readonly XMLConf JCATIA = Std;
        /// <summary>
        /// The fourth argument true sets preferDblTags, so TMX prefers doubled tags.
        /// </summary>
        public static readonly XMLConf TMX = new XMLConf(Encoding.UTF8, "\t", "\r\n", true);
        public static readonly XMLConf TC3 = Std;
    }
}
