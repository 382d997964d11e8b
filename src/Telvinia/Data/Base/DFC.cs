/*
 * Holds the string names of data fields and columns used across the data layer, along with arrays
 * that group those names by category for lookups.
 */
namespace Telvinia.Data.Base
{
    public sealed class DFC
    {
        public const string DATATYPE = "datatype";

        public const string TITLE = "title";

        public const string F_DESCRIPTION = "description";

        public const string CONTENT = "content";

        /// <summary>
        /// The leading underscore is part of the stored name.
        /// </summary>
        public const string _F_HAS_CONTENT = "_hascontent";

        public const string TBL_EXPAND = "tbl_expand";

        public const string INTERN = "internal";

        /// <summary>
        /// Same value as TRN.
        /// </summary>
        public const string txt = "txt";

        public const string v = "v";

        public const string fontid = "fontid";

        public const string fontref = "fontref";

        public const string fonttype = "fonttype";

        public const string fontdata = "fontdata";

        /// <summary>
        /// LENREF and LENREFsmall differ only in letter case, so a case-sensitive lookup treats
        /// them as two different names.
        /// </summary>
        public const string LENREF = "LengthRef";

        public const string LENREFsmall = "lengthref";

        public const string WINNAME = "WindowName";

        public const string WINID = "WindowsID";

        public const string OBJID = "ObjectID";

        public const string Path = "Path";

        public const string project = "project";

        public const string prob = "prob";

        public const string method = "method";

        public const string changeid = "changeid";

        public const string TiaCat = "Category";

        public const string TiaSub = "Substitution";

        public const string CllFont = "Font";

        public const string RowFont = "FontRow";

        public const string MISC = "misc";

        public const string MARKS = "marks";

        public const string MISCDYN = "miscdyn";

        public const string X = "X";

        public const string Y = "Y";

        public const string TT2 = "TextType2";

        public const string UCPR = "uncompressed";

        /// <summary>
        /// Null, not an empty string.
        /// </summary>
        public const string ZZZ = null;

        public const string ID = "id";

        public const string TEXTID = "TextID";

        public const string LINELABEL = "linelabel";

        public const string LINELABELNEW = "linelabelnew";

        public const string LINELABELOLD = "linelabelold";

        public const string MAXLEN = "maxlength";

        public const string FIELD_TRANSLATION_IGNORE = "Ignore";

        public const string TEXTTYPE = "texttype";

        public const string COLCHANGED = "rowchg";

        public const string COLNEW = "rownew";

        public const string CONTENTTYPE = "contenttype";

        public const string LINENO = "lineno";

        /// <summary>
        /// Each PRE_ constant is its base field name followed by a "|" separator; PRE_TRN, for
        /// example, is TRN plus "|".
        /// </summary>
        public const string PRE_TRN = "txt|";

        public const string TRN = "txt";

        public const string PRE_EDITSTATE = "editstate|";

        public const string EDITSTATE = "editstate";

        public const string PRE_FLAGS = "customflags|";

        public const string FLAGS = "customflags";

        public const string PRE_CHU = "changeusr|";

        public const string PRE_CRU = "createusr|";

        public const string PRE_CHD = "changedate|";

        public const string PRE_CRD = "createdate|";

        public const string CRD = "createdate";

        public const string CHD = "changedate";

        public const string CRU = "createusr";

        public const string CHU = "changeusr";

        public const string TRANSLATABLE = "translatable";

        public const string CMPRCNT = "compressed";

        public const string CMPRID = "compressid";

        public const string AMBIGUOUS = "isambiguous";

        public const string CUL = "culture";

        public const string CULREP = "replaceculture";

        public const string CULSRC = "sourceculture";

        public const string CULTGT = "targetculture";

        public const string TMDS = "source";

        public const string TID = "tid";

        /// <summary>
        /// Seven base names. Expanded holds the "|" form of five of them and leaves out createdate|
        /// and createusr|.
        /// </summary>
        public static readonly string[] Expandable = new string[7] { "editstate", "customflags", "createdate", "changedate", "createusr", "changeusr", "txt" };

        /// <summary>
        /// The order differs from Expandable: flags, change user, change date, edit state, text.
        /// </summary>
        public static readonly string[] Expanded = new string[5] { "customflags|", "changeusr|", "changedate|", "editstate|", "txt|" };

        /// <summary>
        /// Five names, each of which is also in MiscObl.
        /// </summary>
        public static readonly string[] Interns = new string[5] { "rowchg", "rownew", "compressid", "translatable", "marks" };

        /// <summary>
        /// Twelve names; together with MiscObl they make up MiscCols.
        /// </summary>
        public static readonly string[] MiscOpt = new string[12]
        {
            "WindowName", "WindowsID", "ObjectID", "Font", "FontRow", "Path", "Category", "Substitution", "linelabel", "X",
            "Y", "TextType2"
        };

        public static readonly string[] MiscObl = new string[8] { "rowchg", "rownew", "compressid", "id", "texttype", "lineno", "translatable", "marks" };

        /// <summary>
        /// MiscObl's eight names followed by MiscOpt's twelve, in the same order.
        /// </summary>
        public static readonly string[] MiscCols = new string[20]
        {
            "rowchg", "rownew", "compressid", "id", "texttype", "lineno", "translatable", "marks", "WindowName", "WindowsID",
            "ObjectID", "Font", "FontRow", "Path", "Category", "Substitution", "linelabel", "X", "Y", "TextType2"
        };
    }
}
