/*
 * Holds the script directory name and a SQL string that calls createtrigger on two translation
 * tables.
 */
namespace Telvinia.DbFactory {
    public static class AdaDBDSConsts {
        public const string S_SCRIPT_DIR = "SQLCreateDB";
        public const string CMD_CREATE_TRIGGER = "select createtrigger('tbl_translation'); select createtrigger('tbl_translation_header');";
    }
}
