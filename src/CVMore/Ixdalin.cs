/*
 * Converts between two spreadsheets: in the app file, each row keeps one XML fragment in one
 * chosen column, a SpecificField element whose Entry children each carry a Language attribute; in
 * the te file, each row has one plain text per culture, with a header row of IETF tags.
 * ConvertAppToTe parses each fragment, keys its texts by culture and writes them out in culs2
 * order. ConvertTeToApp reads the te columns in that same culs2 order and builds the fragments
 * back. The file paths for both directions come from the ProjektFilesVV given at construction, and
 * go runs only the te-to-app direction.
 */
using Telvinia.Component;
using Telvinia.Data.Base;
using System.Collections.Generic;
using System.Linq;

namespace CVMore
{
    public class Ixdalin:Step
    {
        /// <summary>
        /// Builds the file set from path with ProjektFilesVV.PartDQuadF for xlsx and part4v2, then
        /// hands it to the main constructor.
        /// </summary>
        public Ixdalin(List<Cul> culs,string col,string path) : this(culs,col,ProjektFilesVV.PartDQuadF(FileExtEnum.xlsx,path, ProjektFilesVVPaths.part4v2))
        {
        }

        /// <summary>
        /// Like the constructor above, but names a single file through ProjektFilesVV.PartDSingleF.
        /// </summary>
        public Ixdalin(List<Cul> culs,string col,string path,string file) : this(culs,col,ProjektFilesVV.PartDSingleF(FileExtEnum.xlsx,path, ProjektFilesVVPaths.part4v2,file))
        {
        }

        /// <summary>
        /// Two cultures, given by their IETF tags: German (Germany) and Spanish (Mexico).
        /// </summary>
        public static readonly List<Cul> CULS2061 = new List<Cul> {
            CulFac.FromIETF("de-DE"),
            CulFac.FromIETF("es-MX")
            };
        public const string file = @"Überwachungen_Überwachungsdefinition.filter.xlsx";
        public const string path1 = @"I:\prj\5774-03\";
        public const string Project2036Path = @"I:\prj\2036\";
        public const string Project2061Path = @"I:\prj\2061\";
        public const string NoPath = null;
        public const string SpecificField = "SpecificField";
        public const string Language = "Language";
        public const string Entry = "Entry";

        public static readonly string[] Files2061 = new string[]{
            "OEMProDiagDeviceErrorFB6"
            , "OEMProDiagSystemMessagesFB9"
            ,@"Ueberwachungen_Ueberwachungsdefinition"
                                    };

        /// <summary>
        /// Sets the XML line breaks per element name: SpecificField gets the outerAndInner layout
        /// and Entry gets outerOnly.
        /// </summary>
        private static readonly SortedDictionary<string, XMLNewLineEnum> nameToNL = new SortedDictionary<string, XMLNewLineEnum>
        {
              { SpecificField, XMLNewLineEnum.outerAndInner}
            , { Entry, XMLNewLineEnum.outerOnly }
        };

        /// <summary>
        /// One shared converter between XML text and XROOT trees; ConvertAppToTe uses it to parse,
        /// and ConvertTeToApp uses it to write.
        /// </summary>
        private static readonly CvCsToXml cv2xml = new CvCsToXml(XmlWsEnum.None,nameToNL,XMLConf.boschxml,new List<string>());

        public List<Cul> culs2 { get; private set; } 
        public int ColumnNo { get; private set; }
        private readonly ProjektFilesVV vv;

        public Ixdalin(List<Cul> culs,string col,ProjektFilesVV vv)
        {
            culs2 = culs;
            // Turns a column letter into a number; ConvertAppToTe subtracts one from it when it
            // reads cells.
            ColumnNo = ExXLX1.toColNo(col);
            this.vv = vv;
        }

        /// <summary>
        /// Runs only the te-to-app direction; ConvertAppToTe has to be called on its own.
        /// </summary>
        public override void go(PrgSinkIF ps) => ConvertTeToApp(ps);

        /// <summary>
        /// Converter for the app spreadsheet; cv3xTE, built with the same arguments, is used for
        /// the te spreadsheet.
        /// </summary>
        private static readonly CvCsToXlx cv1xTIA = new CvCsToXlx(false,new int[] { 1, },null);
        private static readonly CvCsToXlx cv3xTE = new CvCsToXlx(false,new int[] { 1, },null);


        public void ConvertAppToTe(PrgSinkIF ps)
        {
            var appFile = vv.apofull;
            XlxDoc doc;
            using (StreamSourceIF ssf = new StreamSourceFile(appFile, FileAggregatorSingleFile.I))
                doc = cv1xTIA.Vice(ssf,ps).First;

            var cellXmls = new List<string>();

            // Starts at 1 to skip the header row, so row i goes to cellXmls[i - 1].
            for (int i = 1; i<doc.Rows.Count; i++)
            {

                cellXmls.Add(doc.Rows[i].getStr(ColumnNo - 1));
            }

            var rows = new List<XlxRow>();
            for (int k = 0; k < cellXmls.Count; k++)
            {
                var str = cellXmls[k];
                using (var ssm = new StreamSourceMem(str, str))
                {
                    string[] cellTxts;
                    // A blank cell gives one empty string per culture, so the row keeps the width
                    // of the header.
                    if (str.exIsNullOrWS())
                        cellTxts = culs2.Select(p => string.Empty).ToArray();
                    else
                    {
                        // The first child of the parsed root is the SpecificField, and its
                        // children are the Entry elements.
                        var xtag = ((cv2xml.Vice(ssm,ps).First)).getChild(0);
                        var txtByCul = getDicFromXSpec(xtag);
                        // Reorders the texts by culs2: a culture missing from the cell gives null,
                        // and a culture not in culs2 is dropped.
                        cellTxts = getContent(txtByCul);
                    }

                    // Sheet rows are numbered from 2 because row 1 is the header, so k = 0 goes to
                    // row 2.
                    rows.Add(new XlxRow(new XlxKey(0, k + 2), cellTxts));
                }
            }

            // Puts the header, keyed as row 1, ahead of the data rows.
            rows.Insert(0, getheader(culs2));
            var tePart = vv.teipart;
            var teFile = vv.teifull;
            var xldoc = new XlxDoc("1", new List<custprop>(), tePart, rows);

            cv3xTE.Vers(new XlxDocAgg(xldoc), ps).SaveStreams(teFile.exToList());

        }

        private XlxRow getheader(List<Cul> culs) => new XlxRow(new XlxKey(0, 1), culs.Select(p => p.IetfLanguageTag).ToArray());

        /// <summary>
        /// For each given child index, takes the text of that child's first element, or an empty
        /// string if the child has no elements.
        /// </summary>
        private string[] getTxtsFromXSpec(XTag spec, int[] inds)
        {
            string[] txts = new string[inds.Length];
            for (int i = 0; i < inds.Length; i++)
            {
                var cld = spec.getChild(inds[i]);
                txts[i] = cld.ChildElmCount > 0 ? ((XComTxt)(cld.getElm(0) as XTxt)).Txt : string.Empty;
            }
            return txts;
        }

        private List<Cul> getCulsFromXSpec(XTag spec, int[] inds)
        {
            List<Cul> l = new List<Cul>();
            for (int i = 0; i < inds.Length; i++)
                l.Add(getCulFromXCld(spec.getChild(inds[i])));
            return l;
        }

        /// <summary>
        /// Maps each child's Language culture to its text; two children with the same Language make
        /// Dictionary.Add throw.
        /// </summary>
        private Dictionary<Cul, string> getDicFromXSpec(XTag spec)
        {
            Dictionary<Cul, string> dic = new Dictionary<Cul, string>();
            for (int i = 0; i < spec.ChildElmCount; i++)
            {
                var cld = spec.getChild(i);
                var txt = cld.ChildElmCount > 0 ? ((XComTxt)(cld.getElm(0) as XTxt)).Txt : string.Empty;
                var cul = getCulFromXCld(cld);
                dic.Add(cul, txt);
            }
            return dic;
        }

        /// <summary>
        /// Gives one text per culture of culs2, in that order, with null for any culture the
        /// dictionary lacks.
        /// </summary>
        private string[] getContent(Dictionary<Cul, string> dic) => culs2.Select(p => dic.ContainsKey(p) ? dic[p] : null).ToArray();

        private Cul getCulFromXCld(XTag cld) => CulFac.FromIETF(cld.Atts[Language].Value);

        public void ConvertTeToApp(PrgSinkIF ps)
        {
            var teFile = vv.teofull;
            XlxDoc doc;
            using (StreamSourceIF ssf = new StreamSourceFile(teFile, FileAggregatorSingleFile.I))
                doc = cv3xTE.Vice(ssf,ps).First;

            var rows = new List<XlxRow>();
            // Data rows start at 2 because the header takes row 1.
            int i = 2;
            var ncs = culs2.Count;
            // Skips the header row; column k is taken as culture culs2[k], which is the order
            // ConvertAppToTe writes.
            foreach (var row in doc.Rows.Skip(1))
            {
                // Builds one fragment per row: a root named after the app part, holding a
                // SpecificField with one Entry per culture.
                var r = new XROOT(vv.apipart);
                var fld = r.Add(SpecificField);
                for (int k = 0; k < ncs; k++)
                    fld.Add(Entry, content: row.getStr(k)).Atts.Add(Language, culs2[k].IetfLanguageTag);
                // Serialises the tree and keeps the first stream's text as the cell value.
                var str = cv2xml.Vers(new XROOTAgg(r), ps).StreamsToStrings().First();
                rows.Add(new XlxRow(new XlxKey(0, i++), str));
            }
            var appPart = vv.apipart;
            var f = vv.apifull;
            var xldoc = new XlxDoc(f, null, appPart, rows);
            // Writes the rebuilt rows to the app file path apifull.
            cv1xTIA.Vers(new XlxDocAgg(xldoc), ps).SaveStreams(f.exToList());
        }
    }
}
