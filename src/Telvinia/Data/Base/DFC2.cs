/*
 * Holds the "del_" prefix, the database prefixes for translation, terminology and translation
 * memory, and the translation table names.
 */
namespace Telvinia.Data.Base;

public sealed class DFC2
{
    public const string prefDel = "del_";

    public const string DBPREFIX_TRANSLATION = "trans_";

    public const string DBPREFIX_TERMINOLOGY = "term_";

    public const string DBPREFIX_TRANSLATIONMEMORY = "tm_";

    public static class TBL
    {
        public const string Trn = "tbl_translation";

        public const string TrnHeader = "tbl_translation_header";
    }
}
