/*
 * Holds the SQL text used by the PostgreSQL-backed store: user and group management, change log
 * and history, translations and their headers, id expansion, data sources, cultures, per-user
 * configuration and row locks. Two styles coexist: strings with {0}-style placeholders that are
 * filled by composite formatting before execution, and strings with :name parameters that need
 * matching parameters bound on the command. Every member is a constant except QUERY_USERNAMES,
 * which is assembled once when the type is initialized.
 */
using System.Linq;
using Telvinia.Component;
using Telvinia.DbFactory;
using System.Data.Common;
using System.Runtime;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Sealed holder of SQL strings only; it has no instance members to use.
    /// </summary>
    sealed class PGSQLConst
    {
        /// <summary>
        /// newuserlogin and removenotconnectedusers are server-side database functions called
        /// through a select; their behaviour lives in the database.
        /// </summary>
        public const string FUNC_NEWUSERLOGIN          = "select newuserlogin('{0}', '{1}')";       // username, password 
        public const string FUNC_REMNOTCONNUSERS       = "select removenotconnectedusers()";

        /// <summary>
        /// The insert lists no columns, so the three values bind to the table's columns in their
        /// declared order: group name, rights, description.
        /// </summary>
        public const string CMD_INSERT_GROUP           = "insert into tbl_groups values (:groupname,:grouprights,:description)";
        /// <summary>
        /// origgroup carries the group's previous name, so a group can be renamed in the same
        /// update that changes its rights and description.
        /// </summary>
        public const string CMD_UPDATE_GROUP           = "update tbl_groups set groupname = :groupname, grouprights = :grouprights,description = :description where groupname=:origgroup"; 
        public const string CMD_DELETE_GROUP           = "delete from tbl_groups where groupname=:origgroup;";

        /// <summary>
        /// As with groups, no column list is given, so values go by column order: user name,
        /// password, group name.
        /// </summary>
        public const string CMD_INSERT_USER            = "insert into tbl_users values (:username,:userpassword,:groupname)";
        public const string CMD_UPDATE_USER            = "update tbl_users set username=:username, userpassword=:userpassword, groupname=:groupname where username=:origuser;"; 
        public const string CMD_DELETE_USER            = "delete from tbl_users where username=:origuser;";
        /// <summary>
        /// Counts rows matching both name and password; the text itself wraps the substituted
        /// values in single quotes.
        /// </summary>
        public const string QUERY_USER                 = "select count(*) from tbl_users where username='{0}' and userpassword='{1}'";
        /// <summary>
        /// Not const because its text is computed by exFmt at type initialization from the column
        /// and table names.
        /// </summary>
        public static string QUERY_USERNAMES           = "select {0} from {1}".exFmt("username", "tbl_users");

        /// <summary>
        /// clientid is substituted without quotes, so the value must be numeric text.
        /// </summary>
        public const string QUERY_CHANGELOG            = "select * from tbl_changelog where clientid = {0}";
        public const string DELETE_CHANGELOG           = "delete from tbl_changelog where clientid = {0}";
        public const string DELETE_HISTORY             = "delete from tbl_history";
        public const string QUERY_TRANSLATION          = "select * from tbl_translation where id = {0}";
        public const string QUERY_TRANSLATION_LANG     = "select id,tid,txt from tbl_translation where culture = '{0}'";
        public const string SELECT_EXPAND              = "select * from tbl_expand";
        public const string DELETE_EXPAND              = "delete from tbl_expand";
        public const string CMD_INSERT_EXPAND          = "insert into tbl_expand(fullid, compressid, isambiguous, createdate, createusr, changedate, changeusr) values(:fullid, :compressid, :isambiguous, :createdate, :createusr, :changedate, :changeusr)";
        public const string SELECT_TRANS_HEADER        = "select * from tbl_translation_header";
        public const string SELECT_TRANS               = "select * from tbl_translation";
        public const string SELECT_CONNCLIENTS         = "select * from tbl_connectedclients";
        public const string SELECT_DATASOURCES         = "select * from tbl_datasource";
        /// <summary>
        /// E'...' is PostgreSQL escape-string syntax, so backslashes inside the substituted file
        /// name are read as escape characters.
        /// </summary>
        public const string QUERY_DATASOURCE_FILENAME  = "select * from tbl_datasource where sourcefilename = E'{0}'";
        public const string SELECT_CULTURES            = "select * from tbl_cultures";
        public const string QUERY_CULTURES             = "select * from tbl_cultures where sourcefileid = {0}";
        public const string SELECT_USERS               = "select * from tbl_users";
        public const string SELECT_GROUPS              = "select * from tbl_groups";

        /// <summary>
        /// The user name is substituted inside quotes here, but bound as :username in the insert
        /// below.
        /// </summary>
        public const string QUERY_USERCONFIG           = "select * from tbl_userconfig where username = '{0}'";
        public const string CMD_INSERT_USERCONFIG      = "insert into tbl_userconfig values(:username,:section,:key,:value)";
        public const string CMD_DELETE_USERCONFIG      = "delete from tbl_userconfig where username = '{0}'";

        /// <summary>
        /// The three row lock statements share one four-part key of table, text id, culture and
        /// column; the insert also records the locking user and session.
        /// </summary>
        public const string QUERY_COUNT_ROWLOCK        = "select count(*) from tbl_rowlock where sourcetable='{0}' AND tid={1} AND culture='{2}' AND columnname='{3}'";
        public const string CMD_INSERT_ROWLOCK         = "insert into tbl_rowlock(sourcetable, tid, culture, columnname, username, usersessionid) values(:sourcetable,:tid,:culture,:columnname,:username,:usersessionid)";
        public const string CMD_DELETE_ROWLOCK         = "delete from tbl_rowlock where sourcetable='{0}' AND tid={1} AND culture='{2}' AND columnname='{3}'";

        public const string CMD_INSERT_DATASOURCE      = "insert into tbl_datasource(sourcefilename,sourcefiletype,applicationtype) values(:sourcefilename,:sourcefiletype,:applicationtype)";
        /// <summary>
        /// Returns the highest id currently in tbl_datasource.
        /// </summary>
        public const string QUERY_DATASOURCE_MAX       = "select max(id) from tbl_datasource";
        /// <summary>
        /// Parameter names mirror the column list one for one; the command must bind each of them.
        /// </summary>
        public const string CMD_INSERT_CULTURES        = "insert into tbl_cultures(culture,replaceculture,sourcefileid,sourcefilelanguage,sourcefilecolumnindex,codepage,mappingcodepage,compression) values(:culture,:replaceculture,:sourcefileid,:sourcefilelanguage,:sourcefilecolumnindex,:codepage,:mappingcodepage,:compression)";
        public const string CMD_INSERT_TRANS           = "insert into tbl_translation(tid,culture,txt,createdate,createusr,changedate,changeusr) values(:tid,:culture,:txt,:createdate,:createusr,:changedate,:changeusr)";
        /// <summary>
        /// Header rows take an explicit id, whereas the data source insert above leaves id out of
        /// its column list.
        /// </summary>
        public const string CMD_INSERT_TRANS_HEADER    = "insert into tbl_translation_header(id,lineno,linelabel,texttype,sourcefileid,translatable,createdate,createusr,changedate,changeusr) values(:id,:lineno,:linelabel,:texttype,:sourcefileid,:translatable,:createdate,:createusr,:changedate,:changeusr)";
    }
}
