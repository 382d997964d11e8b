/*
 * Holds the fixed strings used for terminology XML: header values, descriptions, and element and
 * attribute names in the MARTIF style (conceptGrp, languageGrp, termGrp) and the TBX style
 * (termEntry, langSet, tig). It also holds a lookup that gives an XMLNewLineEnum for a tag name.
 * Every member is a constant or static, so the class is only read and never instantiated.
 */
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
    public static class MartifBase
    {
        /// <summary>
        /// These header values are fixed strings, including the tool version text and the de-DE
        /// admin language.
        /// </summary>
        public const string _CreationTool = "TELVINIA Translation Editor";
        public const string _CreationToolVersion = "3.x";
        public const string _DataType = "PlainText";
        public const string _SegType = "sentence";
        public const string _AdminLang = "de-DE";
        public const string _OriginalTransMemFormat = "Memory";

        /// <summary>
        /// Terms without Attributes 
        /// </summary>
        public const string ExportDsc1 = "Export Translation Editor";
        /// <summary>
        /// Terms with Attributes 
        /// </summary>
        public const string ExportDsc2 = "TELVINIA Translation Editor Terminology";

        /// <summary>
        /// Short XML names follow, for elements and for attribute values such as the part-of-speech
        /// and term-type note types.
        /// </summary>
        public const string p = "p";
        public const string pos = "partOfSpeech";
        public const string termType = "termType";
        public const string tbx = "tbx";
        public const string tbxHeader = "tbxHeader";
        public const string martifHeader = "martifHeader";
        public const string fileDesc = "fileDesc";
        public const string titleStmt = "titleStmt";
        public const string title = "title";
        public const string sourceDesc = "sourceDesc";
        public const string body = "body";

        public const string martif = "martif";

        /// <summary>
        /// The map can use _mtf and the other names declared below it because they are const
        /// values, fixed at compile time and not by field order. Tags absent from the map have no
        /// entry, so callers must check with ContainsKey or TryGetValue before indexing. In this
        /// map, group tags such as conceptGrp map to outerAndInner, and leaf tags such as term or
        /// date map to outerOnly.
        /// </summary>
        public static readonly SortedDictionary<string, XMLNewLineEnum> tagToExp = new SortedDictionary<string, XMLNewLineEnum>{
                        { _mtf, XMLNewLineEnum.outerAndInner }
                  , { _conceptGrp, XMLNewLineEnum.outerAndInner }
                  , { _concept, XMLNewLineEnum.outerOnly }
                  , { _date, XMLNewLineEnum.outerOnly }
                  , { _languageGrp, XMLNewLineEnum.outerAndInner }
                  , { _language, XMLNewLineEnum.outerAndInner }
                  , { _termGrp, XMLNewLineEnum.outerAndInner }
                  , { term, XMLNewLineEnum.outerOnly }
                  , { transac, XMLNewLineEnum.outerOnly }
                  , { transacGrp, XMLNewLineEnum.outerAndInner }
                 }; 
        /// <summary>
        /// The underscore-prefixed names are the MARTIF-style set, while termEntry, langSet, tig
        /// and termNote follow the TBX naming.
        /// </summary>
        public const string _mtf = "mtf";
        public const string _conceptGrp = "conceptGrp";
        public const string conceptEntry = "conceptEntry";
        public const string _system = "system";
        public const string termEntry = "termEntry";
        public const string _entryClass = "entryClass";
        public const string tig = "tig";
        public const string _concept = "concept";
        public const string transacGrp = "transacGrp";
        public const string transac = "transac";
        public const string transacNote = "transacNote";
        public const string transactionType = "transactionType";
        public const string responsibility = "responsibility";
        public const string type = "type";
        public const string _origination = "origination";
        public const string _modification = "modification";
        public const string langSec = "langSec";
        public const string langSet = "langSet";
        public const string _languageGrp = "languageGrp";
        public const string _language = "language";
        public const string _lang = "lang";
        public const string _termGrp = "termGrp";
        public const string term = "term";
        public const string termNote = "termNote";
        public const string descrip = "descrip";
        public const string definition = "definition";
        public const string descripGrp = "descripGrp";
        public const string termSec = "termSec";
        public const string xml_model = "xml-model";
        public const string _date = "date";

        /// <summary>
        /// The two transaction-related type names, transactionType and responsibility, are grouped
        /// here in one array.
        /// </summary>
        public static readonly string[] trgTypes = { transactionType, responsibility };
    }
}
