/*
 * Strongly typed DataRow accessors. Text getters read the raw cell for a culture, take the content
 * type from the contenttype column, and pass the text through TagXMLToTelvinia with a remove-tags
 * flag and a remove-formats flag. Many other accessors do not touch a column. They read or write
 * the MiscInfo object stored in the misc column, so that column must hold a MiscInfo before they
 * are called. Edit state, flags, change user and change date use per-culture column names that the
 * Cul supplies.
 */
using System;
using System.Data;
using System.Linq;

using Telvinia.Component;

namespace Telvinia.Data.Base
{
    // how to: https://msdn.microsoft.com/en-us/library/bb384936(v=vs.100).aspx
    public static class ExDataRow
    {
        // this is an extension class, allowing strongly typed calls
        // like row.getTxtsTT(s, t)  instead of row.getTxts(s, t, FF, TT),
        //  or  row.setTxtRaw(s, v)  instead of  row.setVal(stringopsZeroDollar(s), v)

        // fmt stands for show formats, tag stands for show tags.
        // this method takes a format CulPair and gives you FF and FT for it
        // in DotNet (de facto this is the only use of FullRowTxts)
        public static FullRowTxts getTxtObj(this DataRow row, CulPair cp) {
            // The content type is read once and shared by the FF and FT conversions, so both use
            // the same type. The raw pair is returned unconverted.
            TEContentType ct = row.getCT();
            TxtPair raw = row.getTxtsRaw(cp);
            TxtPair ff = row.getTxtsFF(cp, ct);
            TxtPair ft = row.getTxtsFT(cp, ct);
            return new FullRowTxts(ct, cp, raw, ff, ft);
        }

        /// <summary>
        /// TT strips both tags and formats. Source and target are converted separately and then
        /// packed with the culture pair.
        /// </summary>
        public static TxtCulPair getTCPTT(this DataRow row, CulPair cp) {
            TEContentType ct = row.getCT();
            string src = row.getTxtTT(cp.Src, ct);
            string tgt = row.getTxtTT(cp.Tgt, ct);
            return new TxtCulPair(new TxtPair(src, tgt), cp);
        }

        /// <summary>
        /// Wraps the fully stripped (TT) source/target pair in a DocSplitPair.
        /// </summary>
        public static DocSplitPair getDSP(this DataRow row, CulPair cp) {
            return new DocSplitPair(row.getTCPTT(cp));
        }

        public static void setTxtRaw(this DataRow row, Cul c, string s) {
            // Writes straight into the column named by the culture; the cell is replaced, not
            // converted.
            row[c.ColNameText] = s;
        }

        /// <summary>
        /// CultureEntry overloads forward to the Cul overloads through c.Eff.
        /// </summary>
        public static void setTxtRaw(this DataRow row, CultureEntry c, string s) {
            row.setTxtRaw(c.Eff, s);
        }

        public static string getTxtRaw(this DataRow row, Cul c) {
            // The explicit cast throws InvalidCastException if the cell holds DBNull or any
            // non-string value, so the column must contain a string.
            return (string)row[c.ColNameText];
        }

        public static string getTxtRaw(this DataRow row, CultureEntry c) {
            return row.getTxtRaw(c.Eff);
        }

        public static TxtPair getTxtsRaw(this DataRow row, CulPair cp) {
            return new TxtPair(row.getTxtRaw(cp.Src), row.getTxtRaw(cp.Tgt));
        }

        /// <summary>
        /// These overloads build a CulPair from s and t. The CulPair overloads without a content
        /// type read contenttype from the row on every call.
        /// </summary>
        public static TxtPair getTxtsFT(this DataRow row, Cul s, Cul t) { return row.getTxtsFT(new CulPair(s, t)); }

        public static TxtPair getTxtsFF(this DataRow row, Cul s, Cul t) { return row.getTxtsFF(new CulPair(s, t)); }

        public static TxtPair getTxtsTF(this DataRow row, Cul s, Cul t) { return row.getTxtsTF(new CulPair(s, t)); }

        public static TxtPair getTxtsTT(this DataRow row, Cul s, Cul t) { return row.getTxtsTT(new CulPair(s, t)); }

        /// <summary>
        /// In the two-letter suffix, the first letter is the remTags flag and the second is the
        /// remFmt flag (T is true, F is false). For example, FT keeps tags and removes formats.
        /// </summary>
        public static TxtPair getTxtsFT(this DataRow row, CulPair cp) { return row.getTxts(cp, false, true); }

        public static TxtPair getTxtsFF(this DataRow row, CulPair cp) { return row.getTxts(cp, false, false); }

        public static TxtPair getTxtsTF(this DataRow row, CulPair cp) { return row.getTxts(cp, true, false); }

        public static TxtPair getTxtsTT(this DataRow row, CulPair cp) { return row.getTxts(cp, true, true); }

        public static TxtPair getTxtsFT(this DataRow row, CulPair cp, TEContentType ct) { return row.getTxts(cp, ct, false, true); }

        public static TxtPair getTxtsFF(this DataRow row, CulPair cp, TEContentType ct) { return row.getTxts(cp, ct, false, false); }

        public static TxtPair getTxtsTF(this DataRow row, CulPair cp, TEContentType ct) { return row.getTxts(cp, ct, true, false); }

        public static TxtPair getTxtsTT(this DataRow row, CulPair cp, TEContentType ct) { return row.getTxts(cp, ct, true, true); }

        /// <summary>
        /// Looks up the row's content type and forwards to the overload that takes an explicit
        /// type.
        /// </summary>
        public static TxtPair getTxts(this DataRow row, CulPair cp, bool remTags, bool remFmt)
            { return getTxts(row, cp, getCT(row), remTags, remFmt); }

        /// <summary>
        /// Source and target go through the same flags and content type independently.
        /// </summary>
        public static TxtPair getTxts(this DataRow row, CulPair cp, TEContentType ct, bool remTags, bool remFmt)
            { return new TxtPair(getTxt(row, cp.Src, ct, remTags, remFmt), getTxt(row, cp.Tgt, ct, remTags, remFmt)); }

        public static string getTxtFT(this DataRow row, Cul c) { return row.getTxt(c, false, true); }

        public static string getTxtFF(this DataRow row, Cul c) { return row.getTxt(c, false, false); }

        public static string getTxtTF(this DataRow row, Cul c) { return row.getTxt(c, true, false); }

        public static string getTxtTT(this DataRow row, Cul c) { return row.getTxt(c, true, true); }

        public static string getTxtFT(this DataRow row, Cul c, TEContentType ct) { return row.getTxt(c, ct, false, true); }

        public static string getTxtFF(this DataRow row, Cul c, TEContentType ct) { return row.getTxt(c, ct, false, false); }

        public static string getTxtTF(this DataRow row, Cul c, TEContentType ct) { return row.getTxt(c, ct, true, false); }

        public static string getTxtTT(this DataRow row, Cul c, TEContentType ct) { return row.getTxt(c, ct, true, true); }

        public static string getTxt(this DataRow row, Cul c, bool remTags, bool remFmt)
            { return getTxt(row, c, getCT(row), remTags, remFmt); }

        /// <summary>
        /// Every text getter ends here: it takes the raw cell text and applies the content type's
        /// native-to-TELVINIA conversion.
        /// </summary>
        public static string getTxt(this DataRow row, Cul c, TEContentType ct, bool remTags, bool remFmt)
            { return ct.TagXMLToTelvinia(getTxtRaw(row, c), remTags, remFmt); }

        /// <summary>
        /// The column name is built by concatenation. For example, ietf "de-DE" reads column
        /// "editstate|de-DE". The Cul overload takes the name from c.getColNameES() instead.
        /// </summary>
        public static EditState getEditState(this DataRow row, string ietf) {
            return ExtEditState.toEditState(row["editstate|" + ietf]);
        }

        public static EditState getEditState(this DataRow row, Cul c) {
            return ExtEditState.toEditState(row[c.getColNameES()]);
        }

        public static void setEditState(this DataRow row, Cul c, EditState v) {
            // Stores the enum name as a string, which toEditState converts back.
            row[c.getColNameES()] = v.ToString();
        }

        public static void setEditState(this DataRow row, string ietf, EditState v) {
            row["editstate|" + ietf] = v.ToString();
        }

        public static long getFlags(this DataRow row, Cul c) {
            // Unboxing to long needs a boxed long. A cell that holds an int or DBNull throws
            // InvalidCastException.
            return (long)row[c.getColNameFlags()];
        }

        public static void setFlags(this DataRow row, Cul c, long v) {
            row[c.getColNameFlags()] = v;
        }

        public static string getES(this DataRow row, Cul c) {
            // getES returns the stored string unparsed, and getESParsed converts it. setES accepts
            // either a string or an EditState, and the EditState is stored by name.
            return (string)row[c.getColNameES()];
        }

        public static EditState getESParsed(this DataRow row, Cul c) {
            return ExtEditState.toEditState(row.getES(c));
        }

        public static void setES(this DataRow row, Cul c, string v) {
            row[c.getColNameES()] = v;
        }

        public static void setES(this DataRow row, Cul c, EditState v) {
            row.setES(c, v.ToString());
        }

        /// <summary>
        /// The change and new markers live in MiscInfo, not in columns. If misc is not a MiscInfo,
        /// getMsc returns null and these calls throw NullReferenceException.
        /// </summary>
        public static bool getChg(this DataRow row) { return row.getMsc().RowChg; }

        public static void setChg(this DataRow row, bool v) { row.getMsc().RowChg = v; }

        public static bool getNew(this DataRow row) { return row.getMsc().RowNew; }

        public static void setNew(this DataRow row, bool v) { row.getMsc().RowNew = v; }


        /// Content Type
        public static TEContentType getCT(this DataRow row) {
            // Converts whatever object the contenttype cell holds. The setters store either the
            // given string or the enum name.
            return ExTEContentType.toContentType(row["contenttype"]);
        }

        public static void setCT(this DataRow row, string ct) {
            row["contenttype"] = ct;
        }

        public static void setCT(this DataRow row, TEContentType ct) {
            row["contenttype"] = ct.ToString();
        }

        public static string getTxtTyp(this DataRow row) { return row.getMsc().TxtTyp; }

        /// lenRef
        public static bool hasLenRef(this DataTable tbl) { return tbl.Columns.Contains("LengthRef"); }

        /// <summary>
        /// Unlike the table overload, which checks for a LengthRef column, this checks whether
        /// MiscInfo.LenRef is non-blank.
        /// </summary>
        public static bool hasLenRef(this DataRow row)
            { return !ExString.exIsNullOrWS(row.getMsc().LenRef); }

        public static string getLenRef(this DataRow row) { return row.getMsc().LenRef; }

        public static void setLenRef(this DataRow row, string len)
            { row.getMsc().LenRef = len; }

        public static bool hasMaxChars(this DataRow row) {
            // Both row helpers work on the LenRef string of MiscInfo and delegate to the string
            // overloads below.
            return row.getLenRef().hasMaxChars();
        }

        public static int getMaxChars(this DataRow row) {
            return row.getLenRef().getMaxChars();
        }

        public static bool hasMaxChars(this string s) {
            // A length reference has a limit only if it starts with "maxchars"; null or whitespace
            // gives false.
            return !ExString.exIsNullOrWS(s) && s.StartsWith("maxchars");
        }

        // to avoid casting anxieties use only if hasLenRef and hasMaxChars is true
        public static int getMaxChars(this string s) {
            // Skips the 8-character "maxchars" prefix and parses the rest. For example,
            // "maxchars40" gives 40. A prefix with nothing or non-digits after it makes int.Parse
            // throw FormatException.
            return int.Parse(s.Substring(8));
        }

        public static int getMaxCharsOrMax(this string s)
        {
            // Without a limit this returns int.MaxValue, so a length check against the result
            // always passes. For example, null gives int.MaxValue.
            if (s.hasMaxChars() == false)
                return int.MaxValue;
            return int.Parse(s.Substring(8));
        }

        /// StrInfo

        public static string getTxtID(this DataRow row) { return row.getMsc().TxtID; }
        /// <summary>
        /// Text and translation IDs are held in MiscInfo; TrnID is kept as a plain object.
        /// </summary>
        public static void setTxtID(this DataRow row, string v) { row.getMsc().TxtID = v; }

        public static object getTrnID(this DataRow row) { return row.getMsc().TrnID; }
        public static void setTrnID(this DataRow row, object v) { row.getMsc().TrnID = v; }

        /// <summary>You have to be sure that what you are looking into is of datatype int</summary>
        public static T getTrnIDT<T>(this DataRow row) { return (T)row.getTrnID(); }
        /// <summary>
        /// Unboxes TrnID as int. Any other boxed type, even a long, throws InvalidCastException.
        /// </summary>
        public static int getTrnIDInt(this DataRow row) { return row.getTrnIDT<int>(); }

        public static string getWinName(this DataRow row) { return row.getMsc().WinName; }
        public static string getWinID(this DataRow row) { return row.getMsc().WinID; }

        /// changed user
        public static string getChu(this DataRow row, Cul c) {
            // The as cast yields null for DBNull or a non-string cell instead of throwing.
            return row[c.getColNameChu()] as string;
        }

        public static void setChu(this DataRow row, Cul c, string v) {
            row[c.getColNameChu()] = v;
        }

        public static DateTime getChd(this DataRow row, Cul c) {
            // Convert.ToDateTime accepts a stored DateTime or a convertible value such as a date
            // string.
            return Convert.ToDateTime(row[c.getColNameChd()]);
        }

        public static void setChd(this DataRow row, Cul c, DateTime v) {
            row[c.getColNameChd()] = v;
        }

        public static MiscInfo getMsc(this DataRow row) {
            // The as cast returns null when misc is DBNull or another type, and every
            // MiscInfo-based accessor then fails on dereference.
            return row["misc"] as MiscInfo;
        }

        public static void setMsc(this DataRow row, MiscInfo v) {
            row["misc"] = v;
        }

        /// "misc" with dynamic values
        public static MiscInfo getMscDyn(this DataRow row) {
            // Reads and writes the same misc cell as getMsc and setMsc.
            return row["misc"] as MiscInfo;
        }

        public static void setMscDyn(this DataRow row, MiscInfo v) {
            row["misc"] = v;
        }

        /// <summary>
        /// The new and old line labels are separate columns, while getLL reads MiscInfo.LineLabel.
        /// </summary>
        public static string getLLNew(this DataRow row) { return row["linelabelnew"] as string; }

        public static void setLLNew(this DataRow row, string v) { row["linelabelnew"] = v; }

        public static string getLLOld(this DataRow row) { return row["linelabelold"] as string; }
        public static void setLLOld(this DataRow row, string v) { row["linelabelold"] = v; }

        /// special retrieve methods for style
        /// only in DotNet:
        public static FontSimpleEx getCllFnt(this DataRow row, Cul c) {
            // The null-conditional operator gives null when CllFonts is null; otherwise the font
            // is looked up by culture.
            return row.getMsc().CllFonts?[c];
        }

        public static FontSimpleEx getRowFnt(this DataRow row) {
            return row.getMsc().RowFont;
        }

        public static string getLL(this DataRow row) {
            return row.getMsc().LineLabel;
        }

        #region TermExtract

        public static bool getAmb(this DataRow row) {
            // Direct unboxing: the cell must hold a bool, and DBNull throws InvalidCastException.
            // The compressed getter below likewise requires a boxed int.
            return (bool)row["isambiguous"];
        }

        public static void setAmb(this DataRow row, bool v) {
            row["isambiguous"] = v;
        }

        public static bool getUBelneren(this DataRow row) {
            return (bool)row["uncompressed"];
        }

        public static void setUBelneren(this DataRow row, bool v) {
            row["uncompressed"] = v;
        }

        public static int getBelneren(this DataRow row) {
            return (int)row["compressed"];
        }

        public static void setBelneren(this DataRow row, int v) {
            row["compressed"] = v;
        }

        /// <summary>
        /// Marks the row as compressed with count 1 and not ambiguous, in a single call.
        /// </summary>
        public static void setBelnerenAmb1(this DataRow row) {
            row.setBelneren(1);
            row.setAmb(false);
        }

        #endregion

        #region lightweight methods
        /// <summary>
        /// These overloads convert an already extracted TxtPair with a given content type, with no
        /// row involved.
        /// </summary>
        public static TxtPair getTxtsTT(this TEContentType ct, TxtPair tp) {
            return ct.getTxts(tp, remTags: true, remFmts: true);
        }

        public static TxtPair getTxtsFT(this TEContentType ct, TxtPair tp) {
            return ct.getTxts(tp, remTags: false, remFmts: true);
        }

        public static TxtPair getTxts(this TEContentType ct, TxtPair tp, bool remTags, bool remFmts)
            { return new TxtPair(ct.TagXMLToTelvinia(tp.Src, remTags, remFmts), ct.TagXMLToTelvinia(tp.Tgt, remTags, remFmts)); }

        /// <summary>
        /// Line number, path and translatability come from MiscInfo.
        /// </summary>
        public static int getLineNo(this DataRow row)
            { return row.getMsc().LineNo; }

        public static string getPth(this DataRow row)
            { return row.getMsc().Pth; }

        public static bool getTranslatable(this DataRow row)
            { return row.getMsc().Translatable; }
        public static void setTranslatable(this DataRow row, bool v)
            { row.getMsc().Translatable = v; }
        #endregion
        #region props
        /// <summary>
        /// Marks are read through getMscDyn, so a row without a MiscInfo throws rather than
        /// returning false.
        /// </summary>
        public static bool hasMarks(this DataRow row)
            { return row.getMarks() != null; }
        public static MarksDocPairWithInds getMarks(this DataRow row)
            { return row.getMscDyn().Marks; }
        public static void setMarks(this DataRow row, MarksDocPairWithInds v)
            { row.getMscDyn().Marks = v; }
        #endregion

        #region val
        /// <summary>
        /// A real column takes priority. Only when the table lacks a column with that name does the
        /// value come from MiscInfo's own store, so callers can use one name either way. setVal
        /// follows the same rule.
        /// </summary>
        public static object getVal(this DataRow row, string s) {
            return row.Table.Columns.Contains(s)
                ? row[s]
                : row.getMsc().getVal(s);
        }
        public static void setVal(this DataRow row, string s, object v) {
            if (row.Table.Columns.Contains(s))
                row[s] = v;
            else
                row.getMsc().setVal(s, v);
        }

        public static object getVal(this DataRow row, int i) {
            // Index-based access always throws NotSupportedException.
            throw new NotSupportedException("you won't");
        }

        public static T get<T>(this DataRow row, string c) {
            // A plain cast: for value types the cell must hold exactly T boxed, and for reference
            // types a mismatched value throws.
            return (T)row[c];
        }

        public static void set<T>(this DataRow row, string c, T v) {
            row[c] = v;
        }


        public static string getStr(this DataRow row, string c) {
            return get<string>(row, c);
        }

        public static void setStr(this DataRow row, string c, string v) {
            set(row, c, v);
        }

        public static bool getBool(this DataRow row, string c) {
            return get<bool>(row, c);
        }

        public static void setStr(this DataRow row, string c, bool v) {
            set(row, c, v);
        }

        public static int getInt(this DataRow row, string c) {
            // Unboxes directly, so the cell must hold an int.
            return (int)row[c];
        }
        #endregion
    }
}
