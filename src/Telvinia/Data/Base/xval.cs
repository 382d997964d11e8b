/*
 * Collects the data-layer value types and helpers used around the project database and its grid
 * view. It covers connection descriptors with per-server salted passwords, project property
 * records read from JSON or shown in a property view, and maps from cultures and optional
 * attributes to column indices. It also maps field-type strings, reads text from DataGridView
 * cells, and defines font descriptors and keyed collections. A byte-level CSV converter reads each
 * sub-stream of a StreamSourceIF into a CSVDoc and writes documents back through an in-memory
 * sink, using the encoding its CodingMapperIF returns for each column index. Most classes stand
 * alone; the grid helpers share the "contenttype" column as the source of each row's content type.
 */
using Telvinia;
using Telvinia.Component;
using Telvinia.Str;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Telvinia.Data.Base {


    /// <summary>
    /// Describes one database login: a ServerPort plus a Creds pair, both fixed after construction
    /// because their setters are private.
    /// </summary>
    public class DBAccess {
        public ServerPort Serverport { get; private set; }
        public string Server => Serverport.Server;
        public Creds crd {
            get; private set;
        }

        /// <summary>
        /// Looked up on every read through INIT.sd for the current server name, so the value
        /// follows whatever that source holds at the time of the call.
        /// </summary>
        public string Salt { get { return INIT.sd.getSalt(Server); } }

        /// <summary>
        /// Builds an instance from a JSON object. "User" and "Passphrase" are read with getJStr,
        /// while "Server" falls back to the zalberix2 server name when absent. The port is not read
        /// from JSON and always comes out as 5432 through the constructor chain.
        /// </summary>
        public static DBAccess fromJSON(JObj dbjvtr) {
            string un = dbjvtr.getJStr("User");
            string pw = dbjvtr.getJStr("Passphrase");
            return new DBAccess(dbjvtr.getJStrOrSubs("Server", ServerPort.zalberix2.Server), un, pw);
        }

        /// <summary>
        /// Renders as user@serverport, for example "hcr@" followed by the ServerPort's own text.
        /// The password is not included.
        /// </summary>
        public override string ToString() {
            return $"{crd.un}@{Serverport}";
        }

        public static DBAccess PGatPG(string s) => new DBAccess(s, Creds.pgpg);

        /// <summary>
        /// These are expression-bodied properties, so each read constructs a new DBAccess rather
        /// than returning a shared instance.
        /// </summary>
        public static DBAccess hcrAtLocal => new DBAccess(ServerPort.localdocker, Creds.hcr);
        public static DBAccess hcrAtZalberix => new DBAccess(ServerPort.zalberix2, Creds.hcr);
        public static DBAccess mbeAtLocal => new DBAccess(ServerPort.localdocker, Creds.mbe);
        public static DBAccess pgAtZalberix => new DBAccess(ServerPort.zalberix2, Creds.pgpg);

        // server ipv4 address/domainname, port
        public DBAccess(string s, Creds cr) : this(s, 5432, cr) { }
        /// <summary>
        /// Every string-plus-credentials overload funnels through here into a ServerPort. The
        /// shorter overloads above supply port 5432 when none is given.
        /// </summary>
        public DBAccess(string s, int p, Creds cr) : this(new ServerPort(s, p), cr) { }

        // server ipv4 address/domainname, port, username, password
        public DBAccess(string s, string un, string pw) : this(s, 5432, un, pw) { }
        public DBAccess(string s, int p, string un, string pw) : this(new ServerPort(s, p), un, pw) { }
        public DBAccess(ServerPort sp, string un, string pw) : this(sp, new Creds(un, pw)) { }
        /// <summary>
        /// Terminal constructor that all other overloads reach; it only stores the two references.
        /// </summary>
        public DBAccess(ServerPort sp, Creds crd) {
            Serverport = sp;
            this.crd = crd;
        }

        /// <summary>
        /// The salt for this server is prepended to the stored password, for example salt "ab" and
        /// password "pw" give "abpw". The overload below does the same with a caller-supplied
        /// password instead of the stored one.
        /// </summary>
        public string getPWWithSalt() => INIT.sd.getSalt(Server) + crd.pw;
        public string getPWWithSalt(string pw) {
            return INIT.sd.getSalt(Server) + pw;
        }
    }


    /// <summary>
    /// Pairs a display name with a property set; both are read-only after construction.
    /// </summary>
    public class DBPropertiesEx {
        public string Name { get; }
        public DBPropertiesIF props { get; }
        public DBPropertiesEx(string name, DBPropertiesIF props) {
            this.props = props;
            this.Name = name;
        }
    }
    public class DBProperties2 : DBPropertiesIF {
        /// <summary>
        /// Returns null for a null JSON object. "Art" falls back to artsubs, or to "Anfrage" when
        /// artsubs is null. "Projektnummer" goes through getJStr when requirePrjNo is set,
        /// otherwise it falls back to repPrjNo. "Sprachen" defaults to tgtReadable and "Fertig" to
        /// false, while "OrgName" and "Projektierung" may come back null.
        /// </summary>
        public static DBProperties2 fromJSONDBP(JObj j, string tgtReadable, bool requirePrjNo, string artsubs, string repPrjNo = null) {
            if (j == null) { return null; }
            string art = j.getJStrOrSubs("Art", artsubs ?? "Anfrage");
            string prjno = requirePrjNo ? j.getJStr("Projektnummer") : j.getJStrOrSubs("Projektnummer", repPrjNo);
            string orgname = j.getJStrOrNull("OrgName");
            string projektierung = j.getJStrOrNull("Projektierung");
            return new DBProperties2() {
                Art = art,
                KundenNummer = j.getIntOrMin("Kundennummer"),
                OrgName = orgname,
                Fertig = j.getBoolOrSubs("Fertig", false),
                ProjektNummer = prjno,
                Sprachen = j.getJStrOrSubs("Sprachen", tgtReadable),
                Projektierung = projektierung
            };
        }

        public DBProperties2() { } // create empty for deserialization
        /// <summary>
        /// Copies the seven interface properties from any DBPropertiesIF implementation into a new
        /// independent record.
        /// </summary>
        public DBProperties2(DBPropertiesIF db) {
            Art = db.Art;
            KundenNummer = db.KundenNummer;
            OrgName = db.OrgName;
            Fertig = db.Fertig;

            ProjektNummer = db.ProjektNummer;
            Sprachen = db.Sprachen;
            Projektierung = db.Projektierung;

            Art = db.Art;
            Art = db.Art;
            }

        public System.String Art { get; set; }
        public System.Int32 KundenNummer { get; set; }
        public System.String OrgName { get; set; }
        public System.Boolean Fertig { get; set; }
        public string ProjektNummer { get; set; }
        public string Sprachen { get; set; }
        public string Projektierung { get; set; }
        }
    public class DBProperties : DBPropertiesIF {
        /// <summary>
        /// Every property carries a Category and DisplayName from System.ComponentModel for a
        /// property-grid style view. The numbered prefixes ("1.", "2." and the numbered display
        /// names) order the entries when a view sorts them by name.
        /// </summary>
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  1. Art")]
        public System.String Art { get; set; }
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  3. KundenNummer")]
        public System.Int32 KundenNummer { get; set; }
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  4. OrgName")]
        public System.String OrgName { get; set; }
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  2. Fertig")]
        public System.Boolean Fertig { get; set; }


        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  5. ProjektNummer")]
        public string ProjektNummer { get; set; }
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  6. Sprachen")]
        public string Sprachen { get; set; }
        [System.ComponentModel.Category("1. Project description")]
        [System.ComponentModel.DisplayName("  7. Projektierung")]
        public string Projektierung { get; set; }

        /// <summary>
        /// The audit fields in this category have private setters, so only the full constructor and
        /// set(DBProperties) can change them.
        /// </summary>
        [System.ComponentModel.Category("2. Misc")]
        [System.ComponentModel.DisplayName("  CreateDate")]
        public System.DateTime CreateDate { get; private set; }
        [System.ComponentModel.Category("2. Misc")]
        [System.ComponentModel.DisplayName("  ChangeDate")]
        public System.DateTime ChangeDate { get; private set; }
        [System.ComponentModel.Category("2. Misc")]
        [System.ComponentModel.DisplayName("  CreateUser")]
        public string CreateUser { get; private set; }
        [System.ComponentModel.Category("2. Misc")]
        [System.ComponentModel.DisplayName("  ChangeUser")]
        public string ChangeUser { get; private set; }
        [System.ComponentModel.Category("2. Misc")]
        [System.ComponentModel.DisplayName("  Version")]
        public int Version { get; private set; }



        /// <summary>
        /// Copies the seven editable interface properties and leaves CreateDate, ChangeDate,
        /// CreateUser, ChangeUser and Version untouched.
        /// </summary>
        public void set(DBPropertiesIF dbpif) {
            Art = dbpif.Art;
            KundenNummer = dbpif.KundenNummer;
            OrgName = dbpif.OrgName;
            ProjektNummer = dbpif.ProjektNummer;
            Sprachen = dbpif.Sprachen;
            Projektierung = dbpif.Projektierung;
            Fertig = dbpif.Fertig;
        }
        /// <summary>
        /// The cast to DBPropertiesIF selects the overload above; without it the call would bind to
        /// this same overload and recurse. After that it copies the five audit fields as well.
        /// </summary>
        public void set(DBProperties dbpif) {
            set((DBPropertiesIF)dbpif);
            CreateDate = dbpif.CreateDate;
            ChangeDate = dbpif.ChangeDate;
            CreateUser = dbpif.CreateUser;
            ChangeUser = dbpif.ChangeUser;
            Version = dbpif.Version;
        }

        /// <summary>
        /// The parameter order differs from the property order: languages maps to Sprachen,
        /// projecttype to Projektierung and statefinished to Fertig.
        /// </summary>
        public DBProperties(System.String art, System.Int32 kundennr, System.String orgname, string projektnr, string languages, string projecttype, System.Boolean statefinished, System.Int32 version, System.DateTime createdate, System.DateTime changedate, System.String createuser, System.String changeuser) {
            Art = art;
            KundenNummer = kundennr;
            OrgName = orgname;
            ProjektNummer = projektnr;
            Sprachen = languages;
            Projektierung = projecttype;
            Fertig = statefinished;
            Version = version;
            CreateDate = createdate;
            ChangeDate = changedate;
            CreateUser = createuser;
            ChangeUser = changeuser;
        }

        /// <summary>
        /// Produces a full copy, audit fields included, through set(DBProperties).
        /// </summary>
        public DBProperties(DBProperties dpb) { set(dpb); }

    }

    /// <summary>
    /// These classes are the conversion between the SQL data storage, the presentational DataGridView,
    /// and the editor-internal TPLXLIFFDoc.
    ///
    /// Especially the TPLXLIFFDoc supports much more complicated structure which can't be 
    /// transferred here. This means that a legacy 
    /// method of stripping away markup must occur. The given conversions classes should offer
    /// sensible conversions between editor and these classes; mind that a trip to the editor and back
    /// can not deliver the same result that was put into the editor. This is intentional.
    /// </summary>


    public class DSColIndices {


        /// <summary>
        /// Pairs each culture with its position in the list, so culs [de, en] yield entries with
        /// index 0 and 1.
        /// </summary>
        public static List<CulIndTxt> toCITs(List<Cul> culs) {
            List<CulIndTxt> r = new List<CulIndTxt>();
            for (int i = 0, e = culs.Count; i < e; i++) { r.Add(new CulIndTxt(culs[i], i)); }
            return r;
        }
        /// <summary>
        /// Same as toCITs but also passes each culture's IetfLanguageTag as the third argument.
        /// </summary>
        public static List<CulIndTxt> toCITsIETF(List<Cul> culs) {
            List<CulIndTxt> r = new List<CulIndTxt>();
            for (int i = 0, e = culs.Count; i < e; i++) { r.Add(new CulIndTxt(culs[i], i, culs[i].IetfLanguageTag)); }
            return r;
        }
        /// <summary>
        /// Each field holds a zero-based column index, or -1 when the table has no such column; the
        /// matching has* property tests for index &gt;= 0.
        /// </summary>
        public int WinID = -1;
        public int WinName = -1;
        public int colObj = -1;
        public int colPth = -1;
        public int colTxtID = -1;
        public int colTxtTyp = -1;
        public int colFntNam = -1;
        public int colFntSiz = -1;
        public int colCllFnts = -1;
        public int fnt = -1;
        public int colPixWidth = -1;
        public int colPixHeight = -1;
        public int colCharWidth = -1;
        public int colCharHeight = -1;
        public int colCharTotal = -1;
        public int tiacat = -1;
        public int tiasub = -1;
        public int linelabel = -1;
        public int lenref = -1;
        public int com = -1;
        public int x = -1;
        public int y = -1;
        public int tt2 = -1;

        public int zzz = int.MinValue;

        public DSColIndices(
            IEnumerable<CulIndTxt> colToCul,
            int wn = -1, int obj = -1, int pt = -1, int txtid = -1, int tt = -1, int fntn = -1, int fnts = -1, int fnt = -1, int pw = -1, int ph = -1, int cw = -1, int ch = -1, int ct = -1, int tiacat = -1, int tiasub = -1, int ll = -1, int lr = -1, int com = -1,
            int wnid = -1, int x = -1, int y = -1, int tt2 = -1, int cllFnts = -1) {
            // Builds the culture-to-entry dictionary from the given entries through
            // ExExpandValsNrm, using each entry's Eff as the selector.
            culToCol = colToCul.ExExpandValsNrm(p => p.Eff);

            WinName = wn;
            WinID = wnid;
            colObj = obj;
            colPth = pt;
            colTxtID = txtid;
            colTxtTyp = tt;
            colCllFnts = cllFnts;
            colFntNam = fntn;
            colFntSiz = fnts;
            this.fnt = fnt;
            colPixWidth = pw;
            colPixHeight = ph;
            colCharWidth = cw;
            colCharHeight = ch;
            colCharTotal = ct;
            this.tiacat = tiacat;
            this.tiasub = tiasub;
            linelabel = ll;
            lenref = lr;
            this.com = com;
            this.x = x;

            this.y = y;
            this.tt2 = tt2;
        }
        /// <summary>
        /// Takes the highest culture column and compares it with the listed optional columns,
        /// counting each absent one as 0. For example, culture columns 3 and 4 with colPth 6 give
        /// 6. Enumerable.Max throws on an empty sequence, so culToCol must hold at least one
        /// culture.
        /// </summary>
        public int Max {
            get {
                int max1 = culToCol.Values.Select(p => p.Col).Max();
                return ExMath.Max(new int[] { max1, hasWinName ? WinName : 0, hasWinID ? WinID : 0, hasPth ? colPth : 0, hasTID ? colTxtID : 0, hasTyp ? colTxtTyp : 0
                , hasPixWdt ? colPixWidth : 0 , hasPixHgt ? colPixHeight : 0, hasFnt? colFntNam:0 , hasFnt? colFntSiz : 0
                , hasCharHgt ? colCharHeight : 0 , hasCharWdt ? colCharWidth  : 0 , hasCharTot ? colCharTotal : 0, hasTIACat ? tiacat : 0 , hasTIASub ? tiasub : 0
                , hasLineLabel ? linelabel : 0
                , 0 });
            }
        }
        /// <summary>
        /// Counts the culture columns plus one for each present optional column in the list. For
        /// example, two cultures with only colPth and colTxtID set give 4.
        /// </summary>
        public int Cnt => CulCnt
                        + (hasWinName ? 1 : 0) + (hasWinID ? 1 : 0) + (hasPth   ? 1 : 0) + (hasTID? 1 : 0) + (hasTyp? 1 : 0)
                        + (hasPixWdt  ? 1 : 0) + (hasPixHgt? 1 : 0) + (hasFnt   ? 1 : 0) + (hasCharHgt? 1 : 0) + (hasCharWdt? 1 : 0) + (hasCharTot ? 1 : 0)
                        + (hasTIACat  ? 1 : 0) + (hasTIASub? 1 : 0) + (hasLineLabel? 1 : 0)
            ;
        public int CulCnt => culToCol.Count;
        public IEnumerable<Cul> Culs => culToCol.Keys;
        public Dictionary<Cul, CulIndTxt> culToCol {
            get; private set;
        }
        /// <summary>
        /// Dictionary indexing throws KeyNotFoundException when the culture has no column.
        /// </summary>
        public int getCol(Cul c) => culToCol[c].Col;

        public bool hasWinName => WinName >= 0;
        public bool hasWinID => WinID >= 0;
        public bool hasObj => colObj >= 0; public bool hasPth => colPth >= 0; public bool hasTID => colTxtID >= 0;
        public bool hasTyp => colTxtTyp >= 0; public bool hasPixWdt => colPixWidth >= 0; public bool hasPixHgt => colPixHeight >= 0;
        /// <summary>
        /// hasFntAny holds when a single combined font column exists, or when both a font-name and
        /// a font-size column exist.
        /// </summary>
        public bool hasFntAny => hasFnt || (hasFnm && hasFsz); public bool hasFnt => fnt >= 0; public bool hasFnm => colFntNam >= 0; public bool hasFsz => colFntSiz >= 0;
        public bool hasCharHgt => colCharHeight >= 0; public bool hasCharWdt => colCharWidth >= 0; public bool hasCharTot => colCharTotal >= 0; public bool hasTIACat => tiacat >= 0; public bool hasTIASub => tiasub >= 0;
        public bool hasLineLabel => linelabel >= 0;
        public bool hasCom => com >= 0;
        public bool hasX => x >= 0;
        public bool hasY => y >= 0;
        public bool hasTT2 => tt2 >= 0;
        public bool hasCllFnts => colCllFnts >= 0;

    }

    public static class ExDSDBIF {
        /// <summary>
        /// The caller's own connection is part of the count, so a count of 1 returns false and only
        /// 2 or more signal other clients.
        /// </summary>
        public static bool hasConnectedClients(this DSDBIF ds) => ds.GetConnectedClients().Count > 1; // note that we're always connected

    }


    public static class ExComprState {
        /// <summary>
        /// Both methods cast the enum values to int and defer to the int extensions of the same
        /// name, so the covering rule is whatever those implement on the numeric values.
        /// </summary>
        public static bool ExCovering(this ComprStateEnum cover, ComprStateEnum subj) => ((int)cover).ExCovering((int)subj);
        public static bool ExCovered(this ComprStateEnum subj, ComprStateEnum cover) => ((int)subj).ExCovered((int)cover);
    }


    public static class exFieldType {
        public const string tag = "tag";
        public const string Variable = "Variable", textlist = "textlist",
                               Textlist = "Textlist",
                            Textliste = "Textliste",
                        Schluesselwort = "Schlüsselwort",
                                KeyWord = "KeyWord",
           zzz = null,
                                Unknown = "Unknown",
                                unknown = "unknown",
                         keyword = "keyword",
                        INVALIDREF = "INVALIDREF",
                       placeholder = "placeholder";

        /// <summary>
        /// Trims before matching, so " Variable " maps to Variable; s must not be null. Matching is
        /// case-sensitive, and any string outside the cases, including "keyword", "unknown" and
        /// "Unknown", falls to Unknown.
        /// </summary>
        public static FieldType exToFieldTypeMaster(this string s) {
            switch (s.Trim()) {
                case Variable: return FieldType.Variable;
                case tag: return FieldType.tag;
                case textlist: return FieldType.textlist;
                case placeholder: return FieldType.placeholder;
                case Textlist: return FieldType.Textlist;
                case Textliste: return FieldType.Textliste;
                case KeyWord: return FieldType.KeyWord;
                case Schluesselwort: return FieldType.Schluesselwort;
                case INVALIDREF: return FieldType.INVALIDREF;
                default: return FieldType.Unknown;
            }
        }

        /// <summary>
        /// Inverse mapping for the named enum values. Unknown is written as lowercase "unknown",
        /// which exToFieldTypeMaster maps back to Unknown through its default case. An enum value
        /// outside the cases throws.
        /// </summary>
        public static string exToStringMaster(this FieldType ft) {
            switch (ft) {
                case FieldType.tag: return tag;
                case FieldType.Variable: return Variable;
                case FieldType.textlist: return textlist;
                case FieldType.Textlist: return Textlist;
                case FieldType.Textliste: return Textliste;
                case FieldType.Unknown: return unknown;
                case FieldType.Schluesselwort: return Schluesselwort;
                case FieldType.KeyWord: return KeyWord;
                case FieldType.placeholder: return placeholder;
                case FieldType.INVALIDREF: return INVALIDREF;
                default: throw null;
            }
        }

    }

    public static class ExDGV {
        /// <summary>
        /// Uses the cell's raw Value, while getTxtRawFmt uses FormattedValue. Either throws when
        /// that value is null.
        /// </summary>
        public static string getTxtRaw(this System.Windows.Forms.DataGridViewCell cll) => cll.Value.ToString();
        public static string getTxtRawFmt(this System.Windows.Forms.DataGridViewCell cll) => cll.FormattedValue.ToString();

        /// <summary>
        /// These overloads ignore the given cell's own column and read the cell in the same row
        /// under the culture's ColNameText column.
        /// </summary>
        public static string getTxtRaw(this System.Windows.Forms.DataGridViewCell cll, Cul c) => getTxtRaw(cll.DataGridView[c.ColNameText, cll.RowIndex]);
        public static string getTxtRawFmt(this System.Windows.Forms.DataGridViewCell cll, Cul c) => getTxtRawFmt(cll.DataGridView[c.ColNameText, cll.RowIndex]);

        public static DocSplitPair getDSP(this System.Windows.Forms.DataGridViewRow row, CulPair cp) => new DocSplitPair(row.getTCP(cp));
        /// <summary>
        /// Reads the row's content type once and uses it to extract both the source and target
        /// culture text with tags and formats removed.
        /// </summary>
        public static TxtCulPair getTCP(this System.Windows.Forms.DataGridViewRow row, CulPair cp) { var ct = row.getCT(); return new TxtCulPair(new TxtPair(row.getTxtTT(cp.Src, ct), row.getTxtTT(cp.Tgt, ct)), cp); }


        /// <summary>
        /// TT removes both tags and formats, while FF keeps both; each converts the formatted value
        /// through StringOpsXML.TagXMLToTelvinia.
        /// </summary>
        public static string getTxtTTFmt(this System.Windows.Forms.DataGridViewCell cll) => cll.getTxtFmt(true, true);
        public static string getTxtFFFmt(this System.Windows.Forms.DataGridViewCell cll) => cll.getTxtFmt(false, false);
        public static string getTxtFFFmt(this System.Windows.Forms.DataGridViewCell cll, TEContentType ct) => cll.getTxtFmt(ct, false, false);
        public static string getTxtFmt(this System.Windows.Forms.DataGridViewCell cll, bool remTags, bool remFmts) => cll.getTxtFmt(cll.getCT(), remTags, remFmts);
        public static string getTxtFmt(this System.Windows.Forms.DataGridViewCell cll, TEContentType ct, bool remTags, bool remFmts) => StringOpsXML.TagXMLToTelvinia(ct, cll.getTxtRawFmt(), remTags, remFmts);


        public static string getTxtTT(this System.Windows.Forms.DataGridViewCell cll, Cul c) => getTxtTT(cll, c, cll.getCT());
        public static string getTxtTT(this System.Windows.Forms.DataGridViewCell cll, Cul c, TEContentType ct) => getTxtTT(cll.DataGridView[c.ColNameText, cll.RowIndex], ct);
        public static string getTxtTT(this System.Windows.Forms.DataGridViewRow row, Cul c, TEContentType ct) => getTxtTT(row.Cells[c.ColNameText], ct);
        /// <summary>
        /// Converts the raw Value rather than the formatted one, always removing tags and formats.
        /// </summary>
        public static string getTxtTT(this System.Windows.Forms.DataGridViewCell cll, TEContentType ct) => StringOpsXML.TagXMLToTelvinia(ct, cll.getTxtRaw(), true, true);

        public static TEContentType getCT(this System.Windows.Forms.DataGridViewCell cll) => getCT(cll.DataGridView, cll.RowIndex);
        /// <summary>
        /// The content type always comes from the row's "contenttype" column, converted via
        /// toContentType.
        /// </summary>
        public static TEContentType getCT(this System.Windows.Forms.DataGridViewRow row) => row.Cells["contenttype"].Value.toContentType();
        public static TEContentType getCT(this System.Windows.Forms.DataGridView dgv, int rowi) => dgv["contenttype", rowi].Value.toContentType();

        /// <summary>
        /// Returns null when the "LengthRef" cell holds a non-string value or none.
        /// </summary>
        public static string getLenRef(this System.Windows.Forms.DataGridView dgv, int rowi) => dgv["LengthRef", rowi].Value as string;
        public static string getLenRef(this System.Windows.Forms.DataGridViewRow row) => row.Cells["LengthRef"].Value as string;

        public static MiscInfo getMsc(this System.Windows.Forms.DataGridViewRow row) => (row.Cells["misc"].Value as MiscInfo);
        public static object getTrnID(this System.Windows.Forms.DataGridViewRow row) => row.getMsc().TrnID;
        public static MarksDoc getMarks(this System.Windows.Forms.DataGridViewCell cll, int col) => cll.OwningRow.getMarks(col);
        /// <summary>
        /// Returns null when the "marks" cell does not hold a MarksDocPairWithInds; otherwise it
        /// returns the entry for the given column index.
        /// </summary>
        public static MarksDoc getMarks(this System.Windows.Forms.DataGridViewRow row, int col) { MarksDocPairWithInds mc = row.Cells["marks"].Value as MarksDocPairWithInds; return mc == null ? null : mc[col]; }

    }



    /// <summary>
    /// The names and default values of BaseRows-database. The specification of *some* of their
    /// types is not necessary, note that the BaseTexts-/ObjLibrary-rows's declarations of their columns determine their 
    /// types (mind the fields order).
    /// 
    /// This class specifies the _minimum_ of existence each kind of BaseRows-database must have. This does not mean that no code will exist
    /// which addresses additional fields, but the 
    /// ones here offer a solid foundation.
    /// 
    /// Since anyway different copies of BaseRows's kinds (i.e. different objects or texts DBs) have
    /// to be able to load each other's content in various way, this specification is at least good
    /// "convention" for comparisons and filter querys et al, i.e. it is "selfdocumentation".
    /// </summary>
    public sealed class FieldDef {
        public string name { get; private set; }
        public object defaultvalue { get; private set; }
        /// <summary>
        /// Derived from the name on every read through ColDef.nameToTyp, so no type is stored with
        /// the definition.
        /// </summary>
        public Type type => ColDef.nameToTyp(name);
        public bool isinternal { get; private set; }
        public FieldDef(string name, object defaultvalue, bool isinternal) {
            this.name = name;
            this.defaultvalue = defaultvalue;
            this.isinternal = isinternal;
        }
        /// Types are given as being "internal", which is used later on to filter these fields which
        /// must not be shown in the editor (hence "internal"). This is entirely different to what is
        /// declared in the database for every instance of BaseRows and should be regarded
        /// only as a sort of "convention" for text operations which follow the orders
        /// given by this class.
        public static FieldDef[] FIELDS_TRANSLATION = new FieldDef[]{
        new FieldDef("compressed",0,true),
        new FieldDef("contenttype",TEContentType.Text.ToString(),true)
        };
        /// <summary>
        /// Of these virtual columns only "id" is marked non-internal; the rest are treated as
        /// hidden bookkeeping fields.
        /// </summary>
        public static FieldDef[] FIELDS_TRANSLATIONVIRT = new FieldDef[]{
        new FieldDef("id",null,false),
        new FieldDef("rowchg",false,true),
        new FieldDef("rownew",false,true),
        new FieldDef("translatable",true,true),
        new FieldDef("texttype","Simple",true),
        new FieldDef("lineno",null,true),
        new FieldDef("marks",null,true)
        };
    }

    public sealed class FontFlags {

        public static readonly FontFlags zzz = null;
        /// <summary>
        /// Appends one letter for each set flag in the fixed order B, I, U, S. For example, BI
        /// gives "BI", and NONE gives an empty string.
        /// </summary>
        public override string ToString() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (b) { sb.Append("B"); }
            if (i) { sb.Append("I"); }
            if (u) { sb.Append("U"); }
            if (s) { sb.Append("S"); }
            return sb.ToString();
        }
        public FontFlags(bool fb, bool fi, bool fu, bool fs) {

            b=fb;
            i=fi;
            u=fu;
            s=fs;
        }

        public bool b { get; set; }

        public bool i { get; set; }

        public bool u { get; set; }

        public bool s { get; set; }

        public static readonly FontFlags BI = new FontFlags(true, true, false, false);
        public static readonly FontFlags B = new FontFlags(true, false, false, false);
        public static readonly FontFlags I = new FontFlags(false, true, false, false);
        public static readonly FontFlags NONE = new FontFlags(false, false, false, false);
    }

    /// <summary>
    /// Wraps a string-keyed dictionary of FontCalc values.
    /// </summary>
    public class FontInfoColl {
        private readonly Dictionary<string, FontCalc> data;
        public IEnumerable<string> Keys => data.Keys;
        /// <summary>
        /// Copies each key and value of the other collection into a fresh dictionary, so later
        /// additions to either collection do not show up in the other.
        /// </summary>
        public FontInfoColl(FontInfoColl fnts) : this() {
            foreach (string k in fnts.Keys) {
                data.Add(k, fnts[k]);
            }
        }
        public FontInfoColl() : this(new Dictionary<string, FontCalc>()) { }
        /// <summary>
        /// Stores the given dictionary itself, so the caller and this collection share one
        /// underlying store.
        /// </summary>
        public FontInfoColl(Dictionary<string, FontCalc> data) {
            this.data=data;
        }
        public bool ContainsKey(string s) => data.ContainsKey(s);
        public void Add(FontCalc fc) { Add(fc.ID, fc); }
        /// <summary>
        /// Dictionary.Add throws on a duplicate key; the single-argument overload uses the
        /// FontCalc's ID as the key.
        /// </summary>
        public void Add(string s, FontCalc fc) { data.Add(s, fc); }
        public FontCalc this[string key] => data[key];
        public int Count => data.Count;
    }

    public class LengthInfoColl {
        private readonly Dictionary<string, LengthInfo> data;
        public IEnumerable<string> Keys => data.Keys;
        public LengthInfoColl(LengthInfoColl fnts) : this() {
            foreach (string k in fnts.Keys) {
                data.Add(k, fnts[k]);
            }
        }
        public LengthInfoColl() : this(new Dictionary<string, LengthInfo>()) { }
        public LengthInfoColl(Dictionary<string, LengthInfo> data) {
            this.data=data;
        }
        /// <summary>
        /// A null key returns false here instead of reaching the dictionary, which would throw.
        /// </summary>
        public bool ContainsKey(string s) => s != null && data.ContainsKey(s);
        public void Add(string s, LengthInfo fc) { data.Add(s, fc); }
        public LengthInfo this[string key] => data[key];
        public int Count => data.Count;
    }

    public class FontInfoRaw {
        public FontInfoRaw(Guid id, string fontref, string fontdata, string type) {
            this.id=id;
            this.fontref=fontref;
            this.fontdata=fontdata;
            this.type=type;
        }
        public Guid id { get; }
        public string fontref { get; }
        public string fontdata { get; }
        public string type { get; }
    }

    public class CodingMapperOne : CodingMapperIF {
        private readonly System.Text.Encoding e;

        /// <summary>
        /// The index is ignored, so every column is decoded and encoded with the same encoding.
        /// </summary>
        public System.Text.Encoding this[int i] => e;

        public CodingMapperOne(System.Text.Encoding e) {
            this.e=e;
        }
    }

    public class CvEncodedBytesToCSV : CvDocAbs<StreamSourceIF, CSVDocAgg> {
        private readonly CodingMapperIF cm;
        private readonly CSVConf conf;

        /// <summary>
        /// The separator must be a single byte, and the newline may span several bytes. A cell read
        /// stops at either the separator or the first newline byte.
        /// </summary>
        private readonly byte sep;
        private readonly byte[] nl;
        private readonly byte[] stopper;


        /// <summary>
        /// A null configuration falls back to CSVConf.SPL.
        /// </summary>
        public CvEncodedBytesToCSV(System.Text.Encoding e, CSVConf conf) : this(new CodingMapperOne(e), conf ?? CSVConf.SPL) { }
        public CvEncodedBytesToCSV(CodingMapperIF cm, CSVConf conf) : base(CvConf.getFromCS(FileExtEnum.csv)) {
            this.cm=cm;
            this.conf=conf;
            // Separator and newline are turned into bytes with UTF-8, regardless of the encoding
            // used for cell contents.
            nl = System.Text.Encoding.UTF8.GetBytes(this.conf.NL.ToString());
            var sept = System.Text.Encoding.UTF8.GetBytes(this.conf.Sep.ToString());
            // A separator that needs more than one UTF-8 byte throws here.
            if (sept.Count() != 1) { throw null; }
            sep = sept[0];
            stopper = new byte[] { sep, nl[0] };
        }

        /// <summary>
        /// Reads one row from sub-stream sub. Each cell's bytes are decoded with the encoding for
        /// that column index, and an empty byte run becomes "". Reading stops at end of stream or
        /// at a newline. The remaining newline bytes must then follow exactly, so with NL "\r\n"
        /// the stopper holds the separator and 13, and the next byte must be 10 or the row throws.
        /// </summary>
        public StrRow ViceRow(StreamSourceIF ss, string sub) {
            List<string> cols = new List<string>();
            int i = 0;
            List<byte> bts; byte stop;
            do { // will fail if nl.Length > 1
                // The last returned byte is taken to be the stop byte. It decides whether the row
                // continues (separator) or ends (newline) and is removed before decoding.
                bts = ss.readuntil(sub, stopper, false, true);
                stop = bts.Last();
                bts.RemoveAt(bts.Count-1);
                string cl = bts.Count == 0 ? "" : new string(cm[i++].GetChars(bts.ToArray()));
                cols.Add(cl);
            } while (!ss.isEOF(sub) && stop != nl[0]);
            if (!ss.isEOF(sub)) {
                for (int j = 1; j < nl.Length; j++) { if (nl[j] != ss.PopByte(sub)) { throw null; } }
            }
            return new StrRow(cols);
        }

        /// <summary>
        /// Reads every sub-stream key of the source to its end, row by row, and keeps one CSVDoc
        /// per key in the aggregate.
        /// </summary>
        public override CSVDocAgg Vice(StreamSourceIF ss, PrgSinkIF ps, DocHook<StreamSourceIF, CSVDocAgg> hook = null) {
            var docs = new Dictionary<string, CSVDoc>();
            foreach (var v in ss.Keys) {
                List<StrRow> r = new List<StrRow>();
                while (!ss.isEOF(v)) {
                    r.Add(ViceRow(ss, v));
                }
                docs.Add(v, new CSVDoc(v, r));
            }
            return new CSVDocAgg(docs);
        }
        /// <summary>
        /// Writes the separator before every cell except the first, then the cell encoded for its
        /// column index, then all newline bytes. For example, cells a and b with ';' and "\r\n"
        /// give "a;b\r\n". Cell text is written as is.
        /// </summary>
        private void versRow(StreamSinkIF ss, string sub, StrRow row) {
            var i = 0;
            foreach (var v in row.Clls) {
                if (i > 0) ss.Write(sub, sep);
                var c = cm[i++].GetBytes(v);
                ss.Write(sub, c);
            }
            ss.Write(sub, nl);
        }

        public override StreamSourceIF Vers(CSVDocAgg d, PrgSinkIF ps) {
            // The in-memory sink is built over file entries made from the source paths of the
            // document aggregate. Each key the sink exposes is then filled from the document
            // stored under that key in d.
            StreamSinkIF ss = new StreamSinkMem(new FileAggregat("", d.Src.All.Select(p => new System.IO.FileInfo(p)).ToList()));
            foreach (var v in ss.Keys) {
                foreach (StrRow row in d[v].Rows) {
                    versRow(ss, v, row);
                }
            }
            return ss.CreateSrc();
        }
    }



    /// <summary>
    /// describes a simple piece of font makeup; suited for the
    /// stdfont/colladata container in legacy PPTX files.
    /// </summary>
    public class FontSimple {
        public string Name { get; private set; }
        public float Size { get; private set; }
        public FontSimple(string n, float s) {
            Name=n;
            Size=s;
        }
        /// <summary>
        /// Joins name and size with a comma.
        /// </summary>
        public override string ToString() => ExChar.exJoin(',', Name, Size.ToString());
    }

    /// <summary>
    /// full description of a simple font including additional font details
    /// which are not within the font itself, but in its attribute values
    /// (these being the Prop and Flags).
    /// </summary>
    public class FontSimpleEx : FontSimple {
        const char SEP = ',';


        /// <summary>
        /// Returns null when name and property string are empty or whitespace and the size is 0.
        /// Otherwise it joins name, size and property string with spaces, after stripping
        /// surrounding spaces and semicolons from the property string.
        /// </summary>
        public string REPR() { // prepares a somewhat readable representation
            if (Name.exIsNullOrWS() && Prop.exIsNullOrWS() && Size==0) { return null; }
            return ExString.exJoin(" ", Name, Size.ToString(), Prop.Trim().Trim(';').Trim());
        }
        /// <summary>
        /// Uses the same name,size,prop order that the compact-string constructor splits, so a name
        /// and property string without commas can be read back from this output.
        /// </summary>
        public override string ToString() {
            if (Name == null && Prop == null && Size == 0) { return null; }
            return ExChar.exJoin(',', Name, Size.ToString(), Prop);
        }
        /// <summary>
        /// A null or "NOFONT" input stands for an empty font: empty name, size 0 and empty property
        /// string. Any other input is split on ','.
        /// </summary>
        public FontSimpleEx(string compact) : this(compact == null || compact == "NOFONT" ? new string[] { "", "0", "" } :
                                compact.Split(SEP).Select(p => p).ToArray()) {
        }

        /// <summary>
        /// Expects the order name, size, property. float.Parse uses the current culture, and fewer
        /// than three parts throws when indexing.
        /// </summary>
        public FontSimpleEx(string[] compact) : this(compact[0], compact[2], float.Parse(compact[1])) {
        }
        /// <summary>
        /// Constructor generating style string from fontflags BIUS
        /// like "font-size:10pt;font-style:italic;font-weight:bold'
        /// </summary>
        /// <param name="n">name of the font, ie: Arial</param>
        /// <param name="s">size of the font as given by Font.Size; 0 if no size</param>
        /// <param name="fb">True if bold</param>
        /// <param name="fi">True if italic</param>
        /// <param name="fu">True if underlined</param>
        /// <param name="fs">True if strikethrough</param>
        public FontSimpleEx(string n, float s, bool fb = false, bool fi = false, bool fu = false, bool fs = false) : base(n, s) {
            // The flags are converted into a style string through CvFontStyleFlags.I.Vers and then
            // CvFontStyle.I.Vice, so Prop always derives from the given booleans.
            Flags = new FontFlags(fb, fi, fu, fs);
            Prop = CvFontStyle.I.Vice(CvFontStyleFlags.I.Vers(Flags));
        }
        /// <summary>
        /// Constructor with an empty style string.
        /// </summary>
        /// <param name="n">name of the font, ie: Arial</param>
        /// <param name="s">size of the font; 0 if no size</param>
        public FontSimpleEx(string n, float s) : this(n, "", s) { }

        /// <summary>
        /// Constructor deriving the fontflags from the given style string.
        /// </summary>
        /// <param name="n">name of the font, ie: Arial</param>
        /// <param name="s">size of the font</param>
        public FontSimpleEx(string n, string fs, float s) : base(n, s) {
            // The assignment inside the call stores the given style string in Prop first, then the
            // flags are derived from it through CvFontStyle.I.Vers and CvFontStyleFlags.I.Vice.
            Flags = CvFontStyleFlags.I.Vice(CvFontStyle.I.Vers(Prop = fs));
        }

        /// <summary>
        /// font properties like
        /// "font-size:10pt;font-style:italic;font-weight:bold'
        /// to fontflags BIUS
        /// </summary>
        public string Prop { get; private set; }

        /// <summary>
        /// Font flags: Bold, Italic, Underline, Strikethrough
        /// </summary>
        public FontFlags Flags { get; private set; }
    }

    public static class ExFontSimpleEx {
        /// <summary>
        /// Copies name, size and the Bold, Italic, Underline and Strikeout booleans of a
        /// System.Drawing.Font into the flag-based constructor.
        /// </summary>
        public static FontSimpleEx toSimple(this System.Drawing.Font f) { return new FontSimpleEx(f.Name, f.Size, f.Bold, f.Italic, f.Underline, f.Strikeout); }
    }

    public static class TEA {

        /// <summary>
        /// Splits the string with getNumSplit and returns the StringPool.I entry for its
        /// TextBelneren part.
        /// </summary>
        public static string ForComp(string s) { var ns = s.getNumSplit(); return StringPool.I[ns.TextBelneren]; }

        /// <summary>
        /// Returns only the number of pieces that the string extension of the same name produces.
        /// </summary>
        public static int SplitWordsForStatistics(string s) => s.SplitWordsForStatistics().Count;

    }
}
