/*
 * Holds the string names for two tables, a relation, two term fields and the fields of
 * column-definition rows, so all code that builds or reads those data sets uses one spelling.
 */
namespace Telvinia.TE.DataSource
{
    public sealed class DSConstants
    {
        public const string FIELD_TERM_CULTURE = "culture";
        public const string FIELD_TERM_COUNT = "count";
        public const string TABLE_TERMS = "Terms";
        public const string TABLE_TRANSLATIONS = "Translations";
        public const string TERM_RELATION = "TermTranslations";
        /// <summary>
        /// The FIELD_COLDEF_ values are column names inside each column-definition row, so changing
        /// one changes which column every user of that constant reads.
        /// </summary>
        public const string FIELD_COLDEF_NAME = "columnname";
        public const string FIELD_COLDEF_TABLE = "sourcetable";
        public const string FIELD_COLDEF_READONLY = "readonly";
        public const string FIELD_COLDEF_TYPE = "columntype";
        public const string FIELD_COLDEF_DISPLAYNAME = "displayname";
        public const string FIELD_COLDEF_XMLEXPORT = "xmlexportfield";
        public const string FIELD_COLDEF_VISIBLE = "visible";
        public const string FIELD_COLDEF_DEFAULTVALUE = "defaultvalue";
        public const string FIELD_COLDEF_ISINTERNAL = "isinternal";
        public const string FIELD_COLDEF_ISUNIQUE = "isunique";
    }
}
