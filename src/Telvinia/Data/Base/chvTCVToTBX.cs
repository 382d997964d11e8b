/*
 * Models a TBX terminology file in memory and converts its terms to the application's term type.
 * TBXbody holds conceptEntry rows, each conceptEntry holds one langSec per culture, and each
 * langSec holds term objects keyed by id. MartifConfig supplies the element names of a TBX
 * dialect, and tbxModel renders an xml-model processing instruction. tbxRequest wraps a body
 * together with a source culture and an optional auth string.
 */
using Telvinia.Component;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base {
  public class MartifConfig {
    public static MartifConfig mfs_iso2008 = new MartifConfig("martif", "martifHeader", "termEntry", "langSet", "tig",false);
    /// <summary>
    /// Refers to the same instance as mfs_iso2008, so both share one set of tag names.
    /// </summary>
    public static MartifConfig mfs_iate = mfs_iso2008;
    /// <summary>
    /// Differs from mfs_iso2008 only in that useNTig is true.
    /// </summary>
    public static MartifConfig mfs_ms = new MartifConfig("martif", "martifHeader", "termEntry", "langSet", "tig", true);
    public static MartifConfig mfs_iso2019 = new MartifConfig("tbx", "tbxHeader", "conceptEntry", "langSec", "termSec",false);
    public MartifConfig(string rootTag,string headTag,string ceTag,string lngTag,string tTag, bool useNTig) {
      this.rootTag = rootTag;
      this.headTag = headTag;
      this.lngTag = lngTag;
      this.ceTag = ceTag;
      this.tTag = tTag;
      this.useNTig = useNTig;
    }
    public string rootTag { get; private set; }
    public string headTag { get; private set; }
    public string ceTag { get; private set; }
    public string lngTag { get; private set; }
    public string tTag { get; private set; }
    public bool useNTig { get; private set; }
  }
  public class tbxModel {
    public static readonly tbxModel xml2 = new tbxModel("https://raw.githubusercontent.com/LTAC-Global/TBX-Core_dialect/master/Schemas/TBXcoreStructV03_TBX-Core_integrated.rng","http://relaxng.org/ns/structure/1.0");
    public static readonly tbxModel xml3 = new tbxModel("https://raw.githubusercontent.com/LTAC-Global/TBX-Core_dialect/master/Schemas/TBX-Core.sch","http://purl.oclc.org/dsdl/schematron");
    public string href { get; private set; }
    public string schema { get; private set; }
    public tbxModel(string href, string zwo) {
      this.href = href;
      this.schema = zwo;
    }
    /// <summary>
    /// Produces one xml-model processing instruction ending in CRLF, with href as the schema
    /// location and schema as its schematypens. xml2 refers to a RELAX NG schema and xml3 to a
    /// Schematron one.
    /// </summary>
    public override string ToString() => Telvinia.Resources.S.exFmt("<?xml-model href=\"{0}\" type=\"application/xml\" schematypens=\"{1}\"?>\r\n", new[] { href, schema });
  }
  public class TBXbody : DocAbs<conceptEntry> {
    /// <summary>
    /// Default root attributes for TBX-Basic output. The xml:lang entry has no value in this table.
    /// </summary>
    public static readonly Dictionary<string, string> attsstatic = new Dictionary<string, string>() {
        {"xmlns","urn:iso:std:iso:30042:ed-2"},
        {"style","dct"},
        {"type","TBX-Basic"},
        {"xml:lang",null},
        {"xmlns:min","http://www.tbxinfo.net/ns/min"},
        {"xmlns:basic","http://www.tbxinfo.net/ns/basic"},
      };
    public Dictionary<string, string> atts { get; private set; }
    public List<tbxModel> models { get; private set; }
    public string dsc { get; private set; }
    /// <summary>
    /// Null models or atts become empty collections, and Rows starts empty.
    /// </summary>
    public TBXbody(string filedsc, string title, List<tbxModel> models, Dictionary<string, string> atts) : base(SrcData.FromSingleFile(title, FmtEnum.tbx)) {
      this.models = models ?? new List<tbxModel>();
      this.dsc = filedsc;
      this.atts = atts ?? new Dictionary<string, string>();
      Rows = new List<conceptEntry>();
    }
    public void Add(conceptEntry ce) {
      Rows.Add(ce);
    }
    public void Rem(conceptEntry ce) => Rows.Remove(ce);
    public conceptEntry this[Guid uid] => this[uid.ToString()];
    /// <summary>
    /// First throws InvalidOperationException when no row has the id. The Guid overload matches
    /// only ids stored in Guid.ToString's lowercase hyphenated form.
    /// </summary>
    public conceptEntry this[string sid] => Rows.Where(p => p.id == sid).First();
  }
  /// <summary>
  /// Keeps three views of its language sections in step: the ordered list, the culture list and the
  /// culture lookup.
  /// </summary>
  public class conceptEntry {
    public conceptEntry(Guid uid) : this(uid.ToString()) { }
    private readonly Dictionary<Cul, langSec> culToLS = new Dictionary<Cul, langSec>();
    private readonly List<langSec> lss = new List<langSec>();
    public conceptEntry(string id) {
      Culs = new List<Cul>();
      this.id = id;
    }
    public langSec Add(Cul c) {
      var ls = new langSec(c);
      return this.Add(ls);
    }
    /// <summary>
    /// A culture already present makes the dictionary Add throw ArgumentException, so the lookup
    /// maps each culture to one langSec.
    /// </summary>
    public langSec Add(langSec ls) {
      lss.Add(ls);
      Culs.Add(ls.cul);
      culToLS.Add(ls.cul, ls);
      return ls;
    }
    public bool Contains(Cul c) => Culs.Contains(c);
    /// <summary>
    /// Throws KeyNotFoundException for a culture that was never added, so check Contains first.
    /// </summary>
    public langSec this[Cul c] => culToLS[c];
    /// <summary>
    /// Returns a copy, so changes to the returned list do not alter this entry.
    /// </summary>
    public List<langSec> LangSecs => new List<langSec>(lss);
    public List<Cul> Culs { get; private set; }
    public string id { get; private set; }
    public int Count => Culs.Count;
  }
  public class langSec {
    private readonly Dictionary<string, term> idToTrm = new Dictionary<string, term>();
    private readonly List<term> tss = new List<term>();
    public langSec(Cul c) { this.cul = c; }
    public Cul cul { get; private set; }
    /// <summary>
    /// Removes the term from both the list and the id lookup so that the two stay consistent.
    /// </summary>
    public void Rem(term t) {
      tss.Remove(t);
      idToTrm.Remove(t.id);
    }
    public term Add(term t) {
      tss.Add(t);
      idToTrm.Add(t.id ,t);
      return t;
    }
    public term this[Guid uid] => this[uid.ToString()];
    public term this[string id] => idToTrm[id];
    public List<term> Terms => new List<term>(tss);
  }
  public class term {
    /// <summary>
    /// Notes and descriptions keyed by type name, such as partOfSpeech, termType and definition.
    /// </summary>
    public Dictionary<string, string> termnotes = new Dictionary<string, string>();
    public Dictionary<string, string> descs = new Dictionary<string, string>();
    /// <summary>
    /// Replaces any earlier value for the key, since Dictionary.Add throws on a duplicate key.
    /// </summary>
    void repNote(string key, string val) {
      if (termnotes.ContainsKey(key)) termnotes.Remove(key);
      termnotes.Add(key, val);
    }
    /// <summary>
    /// The getter throws InvalidOperationException until a partOfSpeech note exists. The setter
    /// stores the enum name as the note text.
    /// </summary>
    public PartOfSpeech POS { get=>termnotes.Where(p => p.Key == "partOfSpeech").First().Value.toEnumPOS(); set => repNote("partOfSpeech", value.ToString()); }
    public TermType typ { get => termnotes.Where(p => p.Key == "termType").First().Value.toEnumTermType(); set => repNote("termType", value.ToString()); }
    public string abbr {get;set;}
    public string txt { get; set; }
    public string id { get; set; }
    public List<transacGrp> tas { get; set; }
    public term() {
      this.tas = new List<transacGrp>();
    }
    /// <summary>
    /// chd and chu share the modification group, and crd and cru share the origination group.
    /// Setting any of them creates its group on first use. Reading one before its group exists
    /// throws InvalidOperationException.
    /// </summary>
    public DateTime chd { get => tas.Where(p => p.transac == transac.transac_Type.modification).First().date; set => repTAS(transac.transac_Type.modification, value); }
    public string chu { get => tas.Where(p => p.transac == transac.transac_Type.modification).First().transacNote; set => repTAS(transac.transac_Type.modification, value); }
    public DateTime crd { get => tas.Where(p => p.transac == transac.transac_Type.origination).First().date; set => repTAS(transac.transac_Type.origination, value); }
    public string cru { get => tas.Where(p => p.transac == transac.transac_Type.origination).First().transacNote; set => repTAS(transac.transac_Type.origination, value); }
    void repTAS(transac.transac_Type key, string val) {
      if (!tas.Any(p => p.transac == key)) tas.Add(new transacGrp() { transac = key });
      tas.Where(p => p.transac == key).First().transacNote = val;
    }
    void repTAS(transac.transac_Type key, DateTime dt) {
      if (!tas.Any(p => p.transac == key)) tas.Add(new transacGrp() { transac = key });
      tas.Where(p => p.transac == key).First().date = dt;
    }
    /// <summary>
    /// Builds a Trm from placeholder values, then overwrites its id, text, part of speech, type,
    /// description and audit fields from this term. The id must parse as a Guid, or the Guid
    /// constructor throws FormatException. POS, typ and all four audit properties must already be
    /// set, or their getters throw. A missing definition yields an empty list to join.
    /// </summary>
    public TrmIF toTrm(Guid relid__,Cul cul) {
      List<string> dscslst=null;
      var cety = this;
      TrmIF retv = new Trm(relid__, Guid.Empty, TermType.Term, string.Empty, DateTime.MinValue, null, cul, "", PartOfSpeech.Unspecified, null, 50);
      retv.UID = new Guid(cety.id);
      retv.Txt = cety.txt;
      retv.POS = cety.POS;
      retv.Typ = cety.typ;
      if (cety.descs.Any(p => p.Key.Equals("definition"))) dscslst = cety.descs.Where(p => p.Key == "definition").First().Value.exSplit("\r\n"); else dscslst = new List<string>();
      retv.Dsc = ExString.exJoin("\r\n", dscslst);
      retv.ChangeDate = cety.chd;
      retv.ChangeUser = cety.chu;
      retv.CreateDate = cety.crd;
      retv.CreateUser = cety.cru;
      return retv;
    }
  }
  public class transacGrp {
    public transac.transac_Type transac;
    public string transacNote;
    public DateTime date;
  }
  public class transac {
    public enum transac_Type { NONE, origination, modification }
    public transac_Type type;
  }
  /// <summary>
  /// Distinct from transacGrp's transacNote string field, which holds the text that chu and cru
  /// read.
  /// </summary>
  public class transacNote {
    public string content;
    public enum transacNote_Type { NONE, responsibility }
    public transacNote_Type type;
  }
  public class tbxRequest : DocIF {
    public string auth { get; private set; }
    public Cul srcCul { get; private set; }
    public TBXbody body { get; private set; }
    public tbxRequest(TBXbody tbx,Cul src, string auth = null){
      this.auth = auth;
      this.srcCul = src;
      this.body = tbx;
    }
    /// <summary>
    /// Src forwards to the body's source, and assigning it throws NotSupportedException.
    /// </summary>
    public SrcData Src { get => body.Src; set => throw new NotSupportedException(); }
  }
}
