/*
 * Names database tables and their columns as string constants. The TBL_ constants give table
 * names, and the F_ constants give column names, each suffixed with the table it belongs to.
 * Because these are const strings, the compiler copies their values into every caller. Changing a
 * value therefore takes effect only after the dependent assemblies are rebuilt.
 */
namespace Telvinia.DbFactory  {

    public static class DBC {
        /// <summary>
        /// Every table value is lower case with a "tbl_" prefix. Some values are spelled
        /// differently from their constant names, for example TBL_COLUMN_DEFS is
        /// "tbl_column_definitions" and TBL_CONNECTED_CLIENTS is "tbl_connectedclients", so search
        /// the code by value as well as by name.
        /// </summary>
        public const string TBL_CULTURES = "tbl_cultures";
        public const string TBL_DATASOURCE = "tbl_datasource";
        public const string TBL_DATASOURCE_FILES = "tbl_datasource_files";

        public const string TBL_USERS = "tbl_users";
        public const string TBL_GROUPS = "tbl_groups";
        public const string TBL_COLUMN_DEFS = "tbl_column_definitions";
        public const string TBL_ROWLOCK = "tbl_rowlock";
        public const string TBL_HISTORY = "tbl_history";

        public const string TBL_CHANGELOG = "tbl_changelog";
        public const string TBL_USERCONFIG = "tbl_userconfig";
        public const string TBL_CONNECTED_CLIENTS = "tbl_connectedclients";

        public const string TBL_DICTIONARIES = "tbl_dictionaries";

        /// <summary>
        /// CID carries no table suffix, unlike the F_ constants below.
        /// </summary>
        public const string CID = "cid";
        /// <summary>
        /// TRANS_HEADER and EXPAND have no TBL_ constant in this class.
        /// F_SOURCEFILEID_TBL_TRANS_HEADER and F_SOURCEFILEID_TBL_CULTURES hold the same string
        /// "sourcefileid", but they are separate constants, so editing one leaves the other
        /// unchanged.
        /// </summary>
        public const string F_SOURCEFILEID_TBL_TRANS_HEADER = "sourcefileid";
        public const string F_FULLID_TBL_EXPAND = "fullid";
        public const string F_REPLACECULTURE_TBL_CULTURES = "replaceculture";
        public const string F_SOURCEFILEID_TBL_CULTURES = "sourcefileid";
        public const string F_SOURCEFILELANGUAGE_TBL_CULTURES = "sourcefilelanguage";
        public const string F_SOURCEFILECOLUMNINDEX_TBL_CULTURES = "sourcefilecolumnindex";
        public const string F_CODEPAGE_TBL_CULTURES = "codepage";
        public const string F_MAPPINGCODEPAGE_TBL_CULTURES = "mappingcodepage";
        public const string F_COMPRESSION_TBL_CULTURES = "compression";

        /// <summary>
        /// The datasource-files and datasource columns come before the users and groups columns.
        /// Both F_GROUPNAME constants hold "groupname".
        /// </summary>
        public const string F_FILEDATA_TBL_DATASOURCE_FILES = "sourcefiledata";
        public const string F_FILENAME_TBL_DATASOURCE_FILES = "filename";
        public const string F_FILECRC_TBL_DATASOURCE_FILES = "sourcefilecrc";
        public const string F_DATASOURCE_ID_TBL_DATASOURCE_FILES = "datasource_id";
        public const string F_SOURCEFILENAME_TBL_DATASOURCE = "sourcefilename";
        public const string F_SOURCEFILETYPE_TBL_DATASOURCE = "sourcefiletype";
        public const string F_APPLICATIONTYPE_TBL_DATASOURCE = "applicationtype";
        public const string F_USERNAME_TBL_USERS = "username";
        public const string F_USERPASSWD_TBL_USERS = "userpassword";
        public const string F_GROUPNAME_TBL_USERS = "groupname";
        public const string F_GROUPNAME_TBL_GROUPS = "groupname";
        public const string F_GROUPRIGHTS_TBL_GROUPS = "grouprights";
        public const string F_DESCRIPTION_TBL_GROUPS = "description";
        public const string F_COLUMNNAME_TBL_COLUMN_DEFS = "columnname";
        public const string F_SOURCETABLE_TBL_COLUMN_DEFS = "sourcetable";
        public const string F_READONLY_TBL_COLUMN_DEFS = "readonly";
        public const string F_VISIBLE_TBL_COLUMN_DEFS = "visible";
        public const string F_COLUMNTYPE_TBL_COLUMN_DEFS = "columntype";
        public const string F_DISPLAYNAME_TBL_COLUMN_DEFS = "displayname";
        public const string F_DEFAULTVALUE_TBL_COLUMN_DEFS = "defaultvalue";
        public const string F_XMLEXPORT_TBL_COLUMN_DEFS = "xmlexportfield";
        public const string F_ISUNIQUE_TBL_COLUMN_DEFS = "isunique";
        /// <summary>
        /// Rowlock and history use identical spellings for tid, culture, columnname, sourcetable
        /// and usersessionid. History adds idx, oldvalue and newvalue.
        /// </summary>
        public const string F_SOURCETABLE_TBL_ROWLOCK = "sourcetable";
        public const string F_TID_TBL_ROWLOCK = "tid";
        public const string F_CULTURE_TBL_ROWLOCK = "culture";
        public const string F_COLUMNNAME_TBL_ROWLOCK = "columnname";
        public const string F_USERNAME_TBL_ROWLOCK = "username";
        public const string F_USERSESSIONID_TBL_ROWLOCK = "usersessionid";
        public const string F_TID_TBL_HISTORY = "tid";
        public const string F_CULTURE_TBL_HISTORY = "culture";
        public const string F_COLUMNNAME_TBL_HISTORY = "columnname";
        public const string F_SOURCETABLE_TBL_HISTORY = "sourcetable";
        public const string F_IDX_TBL_HISTORY = "idx";
        public const string F_OLDVALUE_TBL_HISTORY = "oldvalue";
        public const string F_NEWVALUE_TBL_HISTORY = "newvalue";
        public const string F_USERSESSIONID_TBL_HISTORY = "usersessionid";

        /// <summary>
        /// The changelog key column is "changelogid", not a bare "id". Oldvalue and newvalue repeat
        /// the spellings used by the history table.
        /// </summary>
        public const string F_ID_TBL_CHANGELOG = "changelogid";
        public const string F_CLIENTID_TBL_CHANGELOG = "clientid";
        public const string F_TABLENAME_TBL_CHANGELOG = "tablename";
        public const string F_REFID_TBL_CHANGELOG = "refid";
        public const string F_COLUMNNAME_TBL_CHANGELOG = "columnname";
        public const string F_DTYPE_TBL_CHANGELOG = "dtype";
        public const string F_OLDVALUE_TBL_CHANGELOG = "oldvalue";
        public const string F_NEWVALUE_TBL_CHANGELOG = "newvalue";

        /// <summary>
        /// "username" appears as a column in users, rowlock, userconfig and connectedclients, each
        /// under its own constant.
        /// </summary>
        public const string F_USERNAME_TBL_USERCONFIG = "username";
        public const string F_SECTION_TBL_USERCONFIG = "configsection";
        public const string F_KEY_TBL_USERCONFIG = "configkey";
        public const string F_VALUE_TBL_USERCONFIG = "configvalue";

        public const string F_CONNECTEDCLIENTID_TBL_CONNECTED_CLIENTS = "clientconnectionid";
        public const string F_USERNAME_TBL_CONNECTED_CLIENTS = "username";
        public const string F_LOGINDATE_TBL_CONNECTED_CLIENTS = "logindate";

        /// <summary>
        /// TERM has no TBL_ constant here. These three column names are "txt", "culture" and
        /// "count".
        /// </summary>
        public const string F_TEXT_TBL_TERM = "txt";
        public const string F_CULTURE_TBL_TERM = "culture";
        public const string F_COUNT_TBL_TERM = "count";
    }
    

}
