/*
 * Converts between per-language XAML resource dictionaries, a keyed document of string cells, and
 * a common table. CvXmlToXBraberixSingle handles one dictionary. Its Vice turns each standalone
 * SYS:String and each generic:StringCollection member into a cell keyed by an encoded (name,
 * index) pair, and keeps whitespace, comments and xml:space in deko records. Its Vers rebuilds the
 * XML tree from those keys. CvXmlToXBraberix runs that per file named Dictionary.xx.xaml.
 * CvXBraberixToCom maps cultures to columns and keys to rows, storing the decoration as escaped
 * strings through the XBraberixExt helpers. CvCSToComXBraberix chains the raw, XML, document and
 * common stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Telvinia.Component;
namespace Telvinia.Data.Base {
   public class CvXmlToXBraberixSingle:CvDocAbs<XROOT,XBraberixDoc> {
      /// <summary>
      /// Number format written into every cell decoration that Vice creates.
      /// </summary>
      public NumFmtEnum hex { get; private set; }
      public static readonly SortedDictionary<string, XMLNewLineEnum> nameToNL = new SortedDictionary<string, XMLNewLineEnum> {
            { STRING, XMLNewLineEnum.outerOnly },
            { STRINGCOLL, XMLNewLineEnum.outerAndInner },
            { ResourceDictionary, XMLNewLineEnum.outerAndInner },
         };
      private const string digits = "0123456789";
      public const String KEY = "x:Key";
      /// <summary>
      /// Pseudo-key in CollData that holds the whitespace around the document root, kept beside the
      /// collection keys and the ResourceDictionary entry.
      /// </summary>
      public const String ROOT = "__ROOT__";
      public const String xmlspace = "xml:space";
      public const String preserve = "preserve";
      public const String STRING = "SYS:String";
      public const String STRINGCOLL = "generic:StringCollection";
      public const String ResourceDictionary = "ResourceDictionary";
      public const String asdflasdf = null;
      internal CvXmlToXBraberixSingle(NumFmtEnum h)
         : base(CvConf.getToCommon(FmtEnum.xnaber)) {
         this.hex = h;
      }
      /// <summary>
      /// Rebuilds the tree by walking doc.data keys in enumeration order. An index of 0 opens a new
      /// StringCollection carrying its x:Key and the collection's comments and whitespace. Any
      /// index above -1 appends a SYS:String to the current container. An index of -1 writes a
      /// keyed standalone string and clears the container. For example, keys (Colors,0),
      /// (Colors,1), (Title,-1) give one two-item collection followed by one single string. This
      /// requires each collection's entries to come together, starting at index 0.
      /// </summary>
      public override XROOT Vers(XBraberixDoc doc, PrgSinkIF ps) {
         var p = doc.CollData[CvXmlToXBraberixSingle.ROOT].deko;
         var rd = doc.CollData[CvXmlToXBraberixSingle.ResourceDictionary].deko;
         // The empty root takes its outer whitespace from the ROOT entry that Vice stored.
         XROOT ret = new XROOT(String.Empty) { ws = p.WS1, WSClosing = p.WS2 };
         XTag rdt = ret.Add(CvXmlToXBraberixSingle.ResourceDictionary, rd.WS1, rd.WS2);
         XTag container = null;
         foreach (var item in doc.data.Keys) {
            int no;
            var h = DecStringKey(item, out no);
            if (no == 0) {
               // first
               container = rdt.Add(CvXmlToXBraberixSingle.STRINGCOLL, ((TagWSXml)null), ((TagWSXml)null));
               container.Atts.Add(KEY, h);
               foreach (var comment in doc.CollData[h].deko.comments) {
                  container.Add(comment);
               }
               container.ws = doc.CollData[h].deko.WS1;
               container.WSClosing = doc.CollData[h].deko.WS2;


            }
            if (no > -1) {
               // rest
               versTag(container, doc.data[item]);
            } else {
               versTag(rdt, doc.data[item], h);
               // single
               container = null;
            }
         }
         // Comments that Vice found after the last entry are stored under the ResourceDictionary
         // key, so they are appended after all entries.
         foreach (var comment in rd.comments) {
            rdt.Add(comment);
         }
         return ret;
      }
      /// <summary>
      /// Writes a row's leading comments, then a SYS:String with the row's text and whitespace. It
      /// adds xml:space="preserve" only when flagged, and adds x:Key only when k is given;
      /// collection members carry no key of their own.
      /// </summary>
      private void versTag(XTag p, XBraberixCellData row, String k = null) {
         foreach (var comment in row.deko.comments) {
            p.Add(comment);
         }

         var config = p.Add(CvXmlToXBraberixSingle.STRING, ((TagWSXml)null), ((TagWSXml)null));
         // The text node gets empty whitespace so the cell text is written exactly as stored.
         config.Add(new XTxt(row.txt) { ws = TagWSXml.EMPTY });
         config.ws = row.deko.WS1;
         config.WSClosing = row.deko.WS2;
         if (row.deko.pres) {
            config.Atts.Add(xmlspace, preserve);
         }
         if (k != null) {
            config.Atts.Add(KEY, k);
         }

      }
      /// <summary>
      /// Reads the first ResourceDictionary under the root. Comments pile up in coll until the next
      /// tag, which takes them as its leading comments: a single string stores them in its cell
      /// decoration, and a collection stores them in its CollData entry. Any other tag name or node
      /// type throws. Whatever is left after the loop replaces the empty comment list placeholder
      /// of the ResourceDictionary entry.
      /// </summary>
      public override XBraberixDoc Vice(XROOT r, PrgSinkIF ps, DocHook<XROOT, XBraberixDoc> hook = null) {
         Dictionary<string, XBraberixCellData> txts = new Dictionary<string, XBraberixCellData>();
         var rd = r[CvXmlToXBraberixSingle.ResourceDictionary].First();
         Dictionary<string, XBraberixCollData> extraData = new Dictionary<string, XBraberixCollData> {
          { CvXmlToXBraberixSingle.ROOT, new XBraberixCollData(new XmlComWSDeko(r.ws, r.WSClosing, new List<XCom>())) }, { CvXmlToXBraberixSingle.ResourceDictionary, new XBraberixCollData(new XmlComWSDeko(rd.ws, rd.WSClosing, new List<XCom>())) },
         };
         var coll = new List<XCom>();
         foreach (var rt in rd.ChildElms) {
            if (rt.Typ == XMLTypEnum.Com) {
               coll.Add(rt as XCom);
            } else if (rt.Typ == XMLTypEnum.Tag) {
               //Single/collection
               XTag tag = rt as XTag;
               if (tag.FullName == CvXmlToXBraberixSingle.STRING) {
                  getSingle(txts, tag, coll);
               } else if (tag.FullName == CvXmlToXBraberixSingle.STRINGCOLL) {
                  var k = tag.Atts[KEY].Value;
                  // Dictionary.Add throws if two collections share an x:Key, or if a key equals
                  // ROOT or ResourceDictionary.
                  extraData.Add(k, new XBraberixCollData(new XmlComWSDeko(tag.ws, tag.WSClosing, coll)));
                  getMulti(txts, tag);
               } else {
                  throw new ErrorTypeException(CvXmlToXBraberixSingle.STRING);
               }
               // A fresh list makes each comment attach only to the tag that directly follows it.
               coll = new List<XCom>();
            } else {
               throw new ErrorTypeException(r[CvXmlToXBraberixSingle.ResourceDictionary].First().FullName);
            }
         }
         extraData[CvXmlToXBraberixSingle.ResourceDictionary] = new XBraberixCollData(new XmlComWSDeko(rd.ws, rd.WSClosing, coll));
         // The culture comes from the first source file name, e.g. .../Dictionary.de.xaml gives
         // de.
         return new XBraberixDoc(XBraberixExt.FileToCul(r.Src.First), txts, extraData);
      }
      /// <summary>
      /// True only when xml:space is present and equals "preserve" exactly.
      /// </summary>
      private bool getPreserve(XTag t) {
         return t.Atts.ContainsAtt(xmlspace) && t.Atts[xmlspace].Value.Equals(preserve);
      }
      /// <summary>
      /// Encodes the key with the default index -1, which marks a standalone string for Vers. A
      /// repeated x:Key throws from Dictionary.Add.
      /// </summary>
      private void getSingle(Dictionary<String, XBraberixCellData> ret, XTag t, List<XCom> commentsws) {
         ret.Add(EncStringKey(t.getAtt(KEY).Value), new XBraberixCellData(t.Value, new XmlComWSDekoBraberix(getPreserve(t), hex, t.ws, t.WSClosing, commentsws)));
      }
      /// <summary>
      /// Keys each child tag as (collection key, 0, 1, 2, ...), counting only tags. The comments
      /// collected before a child are copied into its decoration, because xcmt is cleared right
      /// afterwards.
      /// </summary>
      private void getMulti(Dictionary<string, XBraberixCellData> ret, XTag t) {
         var v = t.getAtt(KEY).Value;
         int no = 0;
         var xcmt = new List<XCom>();
         foreach (var item in t.ChildElms) {
            if (item.Typ == XMLTypEnum.Com) {
               xcmt.Add(item as XCom);
            } else if (item.Typ == XMLTypEnum.Tag) {
               ret.Add(EncStringKey(v, no++), new XBraberixCellData((item as XTag).Value, new XmlComWSDekoBraberix(getPreserve(item as XTag), hex, item.ws, (item as XTag).WSClosing, new List<XCom>(xcmt))));
               xcmt.Clear();
            } else {
               throw new ErrorTypeException();
            }
         }
      }
      /// <summary>
      /// Inverse of EncStringKey: element 0 is the name and element 1 is parsed as the index, so a
      /// key not built by EncStringKey can fail in int.Parse.
      /// </summary>
      private String DecStringKey(String c, out int no) {
         var raw = PFEscProps.I.DecodeListStr(c);
         no = int.Parse(raw[1]);
         return raw[0];
      }
      /// <summary>
      /// Packs the name and index into one string through the PFEscProps list encoding, e.g.
      /// (Title, -1) for a standalone string.
      /// </summary>
      private String EncStringKey(String key, int no = -1) {
         return PFEscProps.I.EncodeList(new String[] { key, no.ToString() });
      }
   }
   /// <summary>
   /// Applies CvXmlToXBraberixSingle to every file in an aggregate, one document per culture.
   /// </summary>
   public class CvXmlToXBraberix:CvDocAbs<XROOTAgg,XBraberixDocAll> {
      private readonly NumFmtEnum nf;
      public CvXmlToXBraberixSingle cvs { get; private set; }
      internal CvXmlToXBraberix(NumFmtEnum nf)
         : base(new CvConf(FileExtEnum.xaml, FmtEnum.xnaber)) {
         this.nf = nf;
         this.cvs = new CvXmlToXBraberixSingle(nf);
      }
      /// <summary>
      /// Stores each culture's tree under CulToFile of its language string, so a language string
      /// not two characters long throws, and a repeated file name throws from Dictionary.Add.
      /// </summary>
      public override XROOTAgg Vers(XBraberixDocAll ds, PrgSinkIF ps) {
         Dictionary<string, XROOT> dd = new Dictionary<string, XROOT>();
         foreach (var item in ds.Culs) {
            var v = ds[item];
            var x = cvs.Vers(v, ps);
            dd.Add(XBraberixExt.CulToFile(item.LngStr), x);
         }
         return new XROOTAgg(dd);
      }
      /// <summary>
      /// Builds the aggregate from the first key, then converts and adds every file, including that
      /// first one. An empty aggregate throws in First().
      /// </summary>
      public override XBraberixDocAll Vice(XROOTAgg d, PrgSinkIF ps, DocHook<XROOTAgg, XBraberixDocAll> hook = null) {
         XBraberixDocAll ret = new XBraberixDocAll(d.Keys.First().exToList());
         foreach (var item in d.Keys) {
            ret.add(cvs.Vice(d[item], ps));
         }
         return ret;
      }
   }
   /// <summary>
   /// Singleton pipeline: XML is read with whitespace restored, numbers use decimal format, and
   /// cell decoration is taken from the source culture.
   /// </summary>
   public class CvCSToComXBraberix:CvCsToComAbs<XROOTAgg,XBraberixDocAll> {
      public static readonly CvCSToComXBraberix I=new CvCSToComXBraberix();
      private CvCSToComXBraberix()
         : base(FileAggregatorXBraberix.I, FileExtEnum.xaml, FmtEnum.xnaber) {
      }
      protected override CvIFDoc<StreamSourceIF,XROOTAgg> cvRaw => new CvCsToXml(XmlWsEnum.Restore,XMLConf.naberxaml);
      protected override CvIFDoc<XROOTAgg,XBraberixDocAll> cvApp => new CvXmlToXBraberix(NumFmtEnum.Dec);
      protected override CvIFDoc<XBraberixDocAll,CommonDoc> cvCom => new CvXBraberixToCom(NumFmtEnum.Dec,true);
   }
   public class CvXBraberixToCom:CvDocAbs<XBraberixDocAll,CommonDoc> {
      public bool useSourceCulWS { get; private set; }
      public NumFmtEnum defNum { get; private set; }
      public CvXBraberixToCom(NumFmtEnum defNum,bool useSourceCulWS)
         : base(CvConf.getToCommon(FmtEnum.xnaber)) {
         this.defNum=defNum;
         this.useSourceCulWS=useSourceCulWS;
      }
      /// <summary>
      /// Produces one XBraberixDoc per culture, in column order.
      /// </summary>
      public override XBraberixDocAll Vers(CommonDoc com,PrgSinkIF ps) {
         XBraberixDocAll ret = new XBraberixDocAll(com.Src.All);
         for(int i = 0;i<com.Culs.Count;i++) {
            ret.add(versDocSingle(com,i));
         }
         return ret;
      }
      /// <summary>
      /// Builds one column per culture, with that culture's collection decoration in misc. A row is
      /// added only for a key that has a value in the first culture. A culture lacking that key
      /// gets empty text and a cell flagged as absent.
      /// </summary>
      public override CommonDoc Vice(XBraberixDocAll braberix,PrgSinkIF ps,DocHook<XBraberixDocAll,CommonDoc> hook = null) {
         DocDic di = new DocDic();
         var colls = braberix.Culs.Select(p => new CommonCol(new CommonCll(viceColDic(braberix[p]),p.IetfLanguageTag),p)).ToList();
         var rows = new List<CommonRow>();
         foreach(var item in braberix.keys)
            if (braberix.getVal(item,braberix.Culs.First())!=null) {
               var cs = new List<CommonCll>();
               foreach(var ct in braberix.Culs) {
                  var cod = braberix.getVal(item,ct);
                  var cll = new CommonCll(viceCllDic(cod),cod==null ? "" : cod.txt);
                  cs.Add(cll);
               }
               rows.Add(new CommonRow(RowDic.FromRowID(item),cs));
            }
         return CommonDoc.fromFmtOther(di,braberix.Src,colls,rows);
      }
      /// <summary>
      /// Builds the culture at culNo. Text always comes from that culture's cell. When
      /// useSourceCulWS is set, decoration and header collection data come from the first culture
      /// instead; e.g. with culNo 2, the properties are read from Clls[0]. A repeated rowid throws
      /// from Dictionary.Add.
      /// </summary>
      private XBraberixDoc versDocSingle(CommonDoc doc,int culNo) {
         Cul src = doc.Culs[culNo];
         Cul stdCul = doc.Culs.First();
         Dictionary<String,XBraberixCellData> dic = new Dictionary<String,XBraberixCellData>();
         for(int i = 0;i<doc.Rows.Count;i++) {
            var row = doc.Rows[i];
            var cll = row.Clls[culNo];
            var stdCll = row.Clls[useSourceCulWS ? doc.Culs.IndexOf(stdCul) : culNo];
            var val = versCllDic(cll.txt,stdCll.prps);
            dic.Add(row.prps[RowPrpEnum.rowid],val);
         }
         var head = doc.Head[src].cll.prps;
         var headDic = XBraberixExt.versStrCollDekoAll(doc.Head[useSourceCulWS ? stdCul : src].cll.prps[CllPrpEnum.misc]);
         return new XBraberixDoc(src,dic,headDic);
      }
      private CllDic viceColDic(XBraberixDoc doc) {
         return new CllDic(doc.Cul) {
           { CllPrpEnum.misc,doc.CollData.viceStrCollDekoAll() },
         };
      }
      /// <summary>
      /// A true flag, which viceCllDic sets for an absent cell, yields default decoration: no
      /// preserve, defNum, empty whitespace and no comments. Otherwise the misc string is decoded.
      /// </summary>
      private XBraberixCellData versCllDic(String txt,CllDic dic) {
         if (bool.Parse(dic[CllPrpEnum.exists])) {
            return new XBraberixCellData(txt,new XmlComWSDekoBraberix(false,defNum,TagWSXml.EMPTY,TagWSXml.EMPTY,new List<XCom>()));
         }
         return new XBraberixCellData(txt,dic[CllPrpEnum.misc].versStrDeko());
      }
      private CllDic viceCllDic(XBraberixCellData cll) {
         // The flag passed here is true exactly when cll is null, which versCllDic reads back.
         var ret = new CllDic(cll == null); // exists
         if (cll == null) return ret;
         ret.Add(CllPrpEnum.misc,cll.deko.viceStrDeko());
         return ret;
      }
   }
   public static class XBraberixExt {
      /// <summary>
      /// Inverse of viceStrDeko: it decodes the escaped property map into the preserve flag, number
      /// format, both whitespace blocks and the comments.
      /// </summary>
      public static XmlComWSDekoBraberix versStrDeko(this String m1) {

         var raw = PFEscProps.I.DecodeDic<XMLPrpEnum>(m1);
         return new XmlComWSDekoBraberix(bool.Parse(raw[XMLPrpEnum.preserve]),
            raw[XMLPrpEnum.xmlhextyp].toEnum<NumFmtEnum>(),
         ExtPFXmlEscProps.decodeWS(raw[XMLPrpEnum.xmlws1]),ExtPFXmlEscProps.decodeWS(raw[XMLPrpEnum.xmlws2]),ExtPFXmlEscProps.decodeComs(raw[XMLPrpEnum.xmlcoms]));
      }
      public static String viceStrDeko(this XmlComWSDekoBraberix cll) {
         var dic = new Dictionary<XMLPrpEnum,string>() {
            { XMLPrpEnum.preserve,cll.pres.ToString() },
            {  XMLPrpEnum.xmlhextyp,cll.hex.ToString() },
            {  XMLPrpEnum.xmlws1,ExtPFXmlEscProps.encodeWS(cll.WS1) },
            {  XMLPrpEnum.xmlws2,ExtPFXmlEscProps.encodeWS(cll.WS2) },
            {  XMLPrpEnum.xmlcoms,ExtPFXmlEscProps.encodeComs(cll.comments) },
         };
         return PFEscProps.I.EncodeDic<XMLPrpEnum>(dic);
      }
      /// <summary>
      /// Decodes an outer map of collection key to encoded decoration, including the ROOT and
      /// ResourceDictionary entries. It is the inverse of viceStrCollDekoAll.
      /// </summary>
      public static Dictionary<string,XBraberixCollData> versStrCollDekoAll(this String dekos) {
         var helper = PFEscProps.I.DecodeDicStr(dekos);
         return helper.ExCvValNrm(p => versStrCollDeko(p));
      }
      public static String viceStrCollDekoAll(this Dictionary<string,XBraberixCollData> dekos) {
         var tob = dekos.ExCvValNrm(p => viceStrCollDeko(p));
         return PFEscProps.I.EncodeDicStr(tob);
      }

      /// <summary>
      /// Collection decoration holds only whitespace and comments, with no preserve flag or number
      /// format.
      /// </summary>
      public static XBraberixCollData versStrCollDeko(this String deko) {
         var raw = PFEscProps.I.DecodeDic<XMLPrpEnum>(deko);
         return new XBraberixCollData(new XmlComWSDeko(
         ExtPFXmlEscProps.decodeWS(raw[XMLPrpEnum.xmlws1]),ExtPFXmlEscProps.decodeWS(raw[XMLPrpEnum.xmlws2]),
         ExtPFXmlEscProps.decodeComs(raw[XMLPrpEnum.xmlcoms])));
      }
      public static String viceStrCollDeko(this XBraberixCollData deko) {
         var dic = new Dictionary<XMLPrpEnum,string>() {
            {  XMLPrpEnum.xmlws1,ExtPFXmlEscProps.encodeWS(deko.deko.WS1) },
            {  XMLPrpEnum.xmlws2,ExtPFXmlEscProps.encodeWS(deko.deko.WS2) },
            {  XMLPrpEnum.xmlcoms,ExtPFXmlEscProps.encodeComs(deko.deko.comments) },
         };
         return PFEscProps.I.EncodeDic<XMLPrpEnum>(dic);
      }


      // XROOTAGG
      public static string CulToFile(String cul) {
         if (cul.Length != 2) throw new ErrorTypeException();
         return $"Dictionary.{cul}.xaml";
      }
      public static Cul FileToCul(String fn1) {
         return CulFac.FromIETFNeutral(FileToLng(fn1),false);
      }
      /// <summary>
      /// Strips the directory and expects exactly "Dictionary." + two characters + ".xaml". For
      /// example, Dictionary.fr.xaml leaves rest "fr.xaml" and returns "fr".
      /// </summary>
      public static String FileToLng(String fn1) {
         String ff = System.IO.Path.GetFileName(fn1);
         if (ff.Substring(0,11).Equals("Dictionary.") == false) throw new ErrorTypeException();
         String rest = ff.Substring(11);
         if (rest.Substring(2).Equals(".xaml") == false) throw new ErrorTypeException();
         if (rest.Length != 7) throw new ErrorTypeException();
         return rest.Substring(0,2);
      }
      /// <summary>
      /// Returns src first if it is in culs, then the other cultures in their original order. Every
      /// entry equal to src is skipped in the loop, so src appears at most once.
      /// </summary>
      public static List<Cul> sortCuls(Cul src,List<Cul> culs) {
         var ret = new List<Cul>();
         if(culs.Contains(src)) {
            ret.Add(src);
         }
         foreach(var item in culs) {
            if (item.Equals(src) == false)
               ret.Add(item);
         }
         return ret;
      }


   }
}
