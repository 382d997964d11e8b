/*
 * Manages a PostgreSQL master database and the per-project databases on the same server. It
 * creates, copies, renames and drops databases named with type prefixes such as trans_, term_ and
 * tm_, and keeps tables for users, roles, role languages, projects, project databases, tasks, task
 * templates and languages. Methods generally open a fresh connection from the factory in dbf__,
 * bind values as parameters, and map each row onto a domain object; the larger writes run in one
 * transaction that is rolled back on failure. Each user is mirrored as a PostgreSQL login role and
 * owns a personal role row named $ plus the user name, which many role listings hide with like
 * '$%'. Effective rights come from merging flags along base-role chains, which are resolved by
 * repeated GetRole calls.
 */
using Npgsql;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using Telvinia.Data.Base;
using Telvinia.Component;
using NpgsqlTypes;
using Telvinia.Resources;

namespace Telvinia.DbFactory
{
    /// <summary>
    /// Implements TEMasterDBIF over one master database whose name is fixed at construction in
    /// masterdb_. Construction reads and, if needed, upgrades the schema version, so an instance
    /// has already talked to the server before any other call. The factory in dbf__ is the only
    /// route to the master database and is swapped only when the connected account changes its own
    /// password.
    /// </summary>
    public class TEMasterDB : TEMasterDBIF
    {
        /// <summary>
        /// Holds the exception from the most recent failed UpdateUser, CreateUser or DeleteUser.
        /// Successful calls leave it untouched, so a value can remain from an earlier failure, and
        /// the other methods that catch errors never set it.
        /// </summary>
        public Exception LastError { get; private set; } = null;
        /// <summary>
        /// Server, port and credentials behind every connection this object opens; assigning Creds
        /// replaces the whole object.
        /// </summary>
        public DBAccess DBAccess { get; private set; }
        /// <summary>
        /// Read through DBAccess on each access, so it follows any replacement made by the Creds
        /// setter.
        /// </summary>
        public ServerPort ServerPort { get { return DBAccess.Serverport; } }
        public Creds Creds
        {
            get { return DBAccess.crd; }
            // Builds a new DBAccess from the current ServerPort and the given credentials;
            // ServerPort is evaluated from the old DBAccess before the assignment, so server and
            // port carry over. The factory in dbf__ is not rebuilt here, which is why
            // ChangePassword creates a new factory right after assigning Creds.
            set { DBAccess = new DBAccess(ServerPort, value); }
        }
        /// <summary>
        /// Schema version the constructor brings tbl_meta up to; the only upgrade step that exists
        /// leads from 0 to 1.
        /// </summary>
        const int LATEST_DB_VERSION = 1;
        /// <summary>
        /// Connection factory for the master database, created in the constructor and replaced only
        /// by ChangePassword, which disposes the previous one after the swap.
        /// </summary>
        private DbFacIF dbf__;
        /// <summary>
        /// Master database name, kept so ChangePassword can build a replacement factory for the
        /// same database.
        /// </summary>
        readonly string masterdb_;

        private void Log(string message) {
        }

        /// <summary>
        /// Doubles every double quote so the value can sit between double quotes as one PostgreSQL
        /// identifier; for example my"db becomes my""db and the statement sees "my""db". Null is
        /// returned unchanged.
        /// </summary>
        private static string EscapeIdent(string name)
        {
            return name == null ? name : name.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL literal; for
        /// example it's becomes it''s. Null is returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Accepts only non-null strings made entirely of word characters, dots, whitespace and
        /// commas. For example "t1.projectid, t2.taskstep desc" passes, while "id)" or "id;" fail
        /// because of the bracket or semicolon; an empty string fails because the pattern needs at
        /// least one character. Callers fall back to a fixed order when this returns false.
        /// </summary>
        private static bool IsSafeSortExpression(string expr)
        {
            return expr != null && Regex.IsMatch(expr, @"^[\w\.\s,]+$");
        }


        /// <summary>
        /// Splits the given DBAccess into server and credentials; the chain below then builds a
        /// fresh DBAccess from them instead of keeping this instance.
        /// </summary>
        public TEMasterDB(DBAccess crd, bool useSalt = true) : this(crd.Serverport, crd.crd, useSalt) { }
        /// <summary>
        /// Uses TEMaster as the master database name.
        /// </summary>
        public TEMasterDB(ServerPort sp, Creds cr, bool useSalt = true) : this(sp, cr, "TEMaster", useSalt) { }
        /// <summary>
        /// Wraps server and credentials into a new DBAccess and hands it to the main constructor.
        /// </summary>
        public TEMasterDB(ServerPort sp, Creds cr, string db, bool useSalt = true) : this(new DBAccess(sp, cr), db, useSalt) { }

        /// <summary>
        /// Stores the access data and database name, builds the factory with the salt setting, then
        /// reads the schema version and runs the upgrade when it is behind LATEST_DB_VERSION.
        /// Everything later in the class relies on dbf__ being set here.
        /// </summary>
        public TEMasterDB(DBAccess dba, string db, bool useSalt = true)
        {
            DBAccess = dba;
            masterdb_ = db;
            // Null is passed as the prefix here, whereas CreateDatabase passes the type prefix
            // when it opens a database it has just created.
            dbf__ = this.GetTelviniaDbFactory(null, db, useSalt);
            int vers;
            using (DbConnection conn = dbf__.OpenConnection()) {
                // Any failure of the version query, including a missing tbl_meta on a fresh
                // database or a metavalue that is not a number, counts as version 0. When the
                // table exists but has no version row, ExecuteScalar gives null and
                // Convert.ToInt32 turns that into 0 as well.
                try {
                    vers = Convert.ToInt32(conn.CreateCommand("select metavalue from tbl_meta where metakey='version'").ExecuteScalar());
                } catch (Exception) {
                    vers = 0;
                }
            }
            // Example: a fresh database makes the query fail, vers becomes 0 and
            // UpdateMasterDBToVersion1 creates tbl_meta holding version 1; the next construction
            // reads 1 and skips this block. A stored negative value passes the first check but
            // matches no step, so nothing runs.
            if (vers < LATEST_DB_VERSION) {
                if (vers == 0) UpdateMasterDBToVersion1();
            }
        }

        /// <summary>
        /// Creates tbl_meta and records the version row in it, as two statements on one connection
        /// without a transaction; the constructor calls it only after reading version 0.
        /// </summary>
        private void UpdateMasterDBToVersion1()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                conn.CreateCommand("create table tbl_meta(id serial not null primary key, metakey text not null, metavalue text not null);")
                    .ExecuteNonQuery();
                // Key and value are stored as text, so the constructor converts the value back
                // with Convert.ToInt32 when it reads it.
                var cmd = conn.CreateCommand("insert into tbl_meta(metakey, metavalue) values (:metakey, :metavalue)");
                cmd.Parameters.Add(dbf__.CreateParameter("metakey", DbType.String, "version"));
                cmd.Parameters.Add(dbf__.CreateParameter("metavalue", DbType.String, "1"));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Counts pg_database rows with exactly this name. Any exception, including a failed
        /// connection, gives false, so false means either that the database is absent or that the
        /// check could not run.
        /// </summary>
        public bool DatabaseExists(string dbname)
        {
            try {
                using (var conn = dbf__.OpenConnection()) {
                    // pg_database is the server-wide catalog, so this query sees every database
                    // regardless of which database the master connection is attached to.
                    var cmd = conn.CreateCommand("select count(datname) from pg_database where datname=:dbname");
                    cmd.Parameters.Add(dbf__.CreateParameter("dbname", DbType.String, dbname));
                    return Convert.ToInt64(cmd.ExecuteScalar()) != 0;
                }
            } catch (Exception) {
                return false;
            }
        }
        /// <summary>
        /// Adds the trans_ prefix before checking; for example manual is looked up as trans_manual.
        /// </summary>
        public bool TranslationDatabaseExists(string dbname)
        {
            return DatabaseExists("trans_" + dbname);
        }
        /// <summary>
        /// Adds the term_ prefix before checking.
        /// </summary>
        public bool TerminologyExists(string dbname)
        {
            return DatabaseExists("term_" + dbname);
        }
        /// <summary>
        /// Adds the tm_ prefix before checking.
        /// </summary>
        public bool TranslationMemoryExists(string dbname)
        {
            return DatabaseExists("tm_" + dbname);
        }
        /// <summary>
        /// Creates the database named by the type's prefix followed by dbname with UNICODE
        /// encoding. When removeplpgsql is true it then drops plpgsql inside the new database.
        /// Creation errors are translated as the catch blocks below show, and a failure while
        /// dropping the language propagates unchanged and leaves the new database in place.
        /// </summary>
        public void CreateDatabase(string dbname, EnumTelviniaDBType type, bool removeplpgsql) {
            var prefix = type.ToPrefix();
            using (var conn = dbf__.OpenConnection()) {
                try {
                    // CREATE DATABASE takes no bind parameters for its name, so the full name is
                    // put between double quotes and passed through EscapeIdent.
                    conn.ExCmd("CREATE DATABASE \"" + EscapeIdent(prefix + dbname) + "\" ENCODING = 'UNICODE'");
                } catch (PostgresException ex) {
                    if (ex.ToString().Contains("42P04")) {
                        throw new ExcDBExists();
                    } else {
                        throw new Exception("Could not create database", ex);
                    }
                } catch (DbException ex) {
                    throw new Exception("Could not create database", ex);
                }
            }
            // The language is dropped through a separate factory on the new database, opened only
            // after the creating connection has been disposed; CASCADE also removes objects that
            // depend on the language.
            if (removeplpgsql) {
                using (var dbf = this.GetTelviniaDbFactory(prefix, dbname, true))
                using (var connDb = dbf.OpenConnection()) {
                    connDb.ExCmd("drop language if exists plpgsql CASCADE;");
                }
            }
        }
        /// <summary>
        /// Creates targetdb with sourcedb as template, so the target starts as a full copy;
        /// PostgreSQL refuses this while other sessions are connected to the source, and that
        /// exception propagates to the caller.
        /// </summary>
        public void CopyDatabase(string sourcedb, string targetdb)
        {
            using (var conn = dbf__.OpenConnection()) {
                conn.ExCmd("create database \"" + EscapeIdent(targetdb) + "\" template \"" + EscapeIdent(sourcedb) + "\";");
            }
        }
        /// <summary>
        /// Removes a database softly by renaming it to del_ plus its name; true on success, false
        /// on a DbException such as an unknown name or an existing target. Example: trans_manual_V2
        /// becomes del_trans_manual_V2, which DeleteDatabaseFinal with deleted true later drops.
        /// </summary>
        public bool DeleteDatabase(string dbname)
        {
            using (var conn = dbf__.OpenConnection()) {
                try {
                    // The rename goes through ExCmdOpenCon on the factory; both names are
                    // double-quoted and escaped since ALTER DATABASE takes no parameters for
                    // identifiers.
                    dbf__.ExCmdOpenCon("ALTER DATABASE \"" + EscapeIdent(dbname) + "\" RENAME TO \"" + EscapeIdent("del_" + dbname) + "\"");
                    return true;
                } catch (DbException) {
                    return false;
                }
            }

        }
        /// <summary>
        /// Drops a database for good. With deleted true, the default, the del_ prefix is added
        /// first so it pairs with DeleteDatabase; with false the name is dropped as given. A
        /// DbException gives false.
        /// </summary>
        public bool DeleteDatabaseFinal(string dbname, bool deleted = true)
        {
            using (dbf__.OpenConnection()) {
                try {
                    dbf__.ExCmdOpenCon("drop database \"" + EscapeIdent((deleted ? "del_" : "") + dbname) + "\"");
                    return true;
                } catch (DbException) {
                    return false;
                }
            }
        }

        /// <summary>
        /// Lists databases whose names start with the type's prefix, skipping postgres, template0
        /// and template1, and returns them sorted with the prefix cut off. Example with prefix
        /// trans_: trans_manual_V2 is returned as manual_V2.
        /// </summary>
        public List<string> GetDatabaseList(EnumTelviniaDBType type) {
            var prefix = type.ToPrefix();
            var list = new List<string>();
            using (var masterConn = dbf__.OpenConnection()) {
                try {
                    // Only InvalidOperationException is wrapped in a new exception here; other
                    // errors from the query propagate unchanged.
                    using (var reader = masterConn.CreateCommand("select datname from pg_database").ExecuteReader()) {
                        while (reader.Read()) {
                            string dbname = reader.GetString(0);
                            if (dbname != "postgres"
                                && dbname != "template0"
                                && dbname != "template1"
                                && dbname.StartsWith(prefix)) {
                                    // Remove(0, prefix.Length) cuts exactly the prefix, which the
                                    // StartsWith test above guarantees is present.
                                    list.Add(dbname.Remove(0, prefix.Length));
                            }
                        }
                    }
                } catch (InvalidOperationException ex) {
                    throw new Exception("Database information could not be retrieved", ex);
                }
            }
            // List.Sort on strings uses the default comparer, which follows the current culture's
            // ordering.
            list.Sort();
            return list;
        }

        /// <summary>
        /// Loads every user joined with its personal role, ordered by user id, reading flags and
        /// stamps from the same row. Each row must have a userroleid, because it is cast straight
        /// to Guid.
        /// </summary>
        public List<User> GetUsers()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var users = new List<User>();
                using (var reader = conn.CreateCommand("select * from tbl_users t1 left join tbl_roles t2 on t1.userroleid=t2.id order by t1.id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var user = new User((Guid)reader["id"], reader["username"].ToString(), reader["fullname"].ToString(), (Guid)reader["userroleid"]);
                        user.AdditionalInfo = reader["additionalinfo"].ToString();
                        user.Flags.FromReader(reader);
                        user.ReadUsrDate(reader);
                        users.Add(user);
                    }
                }
                return users;
            }
        }

        /// <summary>
        /// Same query as GetUsers, returned as a DataTable through exFill without mapping to User
        /// objects.
        /// </summary>
        public DataTable GetUsersAsDataTable()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                return dbf__.exFill(conn, "select * from tbl_users t1 left join tbl_roles t2 on t1.userroleid=t2.id order by t1.id;");
            }
        }

        /// <summary>
        /// Keeps users who may work on the given ordered language pair. The pairs on the user's
        /// personal role are checked first; otherwise each role assigned to the user is checked
        /// together with the pairs of its whole base-role chain. Every user costs several queries,
        /// one per role and per ancestor.
        /// </summary>
        public List<User> GetUsers(Guid sourcelanguageid, Guid targetlanguageid)
        {
            var users = GetUsers();
            var filteredusers = new List<User>();
            foreach (var user in users) {
                var langsOfUser = GetUserLanguages(user.Id);
                if (ContainsLanguage(langsOfUser, sourcelanguageid, targetlanguageid)) {
                    filteredusers.Add(user);
                } else {
                    foreach (var c in GetRolesForUser(user.Id)) {
                        var langsOfRole = GetRoleLanguages(c.Id);
                        // Ancestors' pairs are appended to the role's own list, so a pair
                        // inherited from any level of the chain counts.
                        foreach (var bc in GetBaseRoles(c.Id)) {
                            langsOfRole.AddRange(GetRoleLanguages(bc.Id));
                        }

                        // The break after the first matching role keeps each user in the result at
                        // most once.
                        if (ContainsLanguage(langsOfRole, sourcelanguageid, targetlanguageid)) {
                            filteredusers.Add(user);
                            break;
                        }
                    }
                }
            }

            return filteredusers;
        }

        /// <summary>
        /// Returns the pairs in tbl_rolelanguages that belong to the user's personal role, the one
        /// referenced by tbl_users.userroleid; pairs on roles assigned through tbl_userroles are
        /// not included. Source and target ids come from the joins with tbl_languages, so each pair
        /// must point at existing languages for the Guid casts to succeed.
        /// </summary>
        public List<LanguagePair> GetUserLanguages(Guid userid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<LanguagePair>();
                var cmd = conn.CreateCommand("select t1.*, src.id as srclangid, tgt.id as tgtlangid from tbl_rolelanguages t1 inner join tbl_users t2 on t2.userroleid=t1.roleid left join tbl_languages src on t1.sourcelanguageid=src.id left join tbl_languages tgt on t1.targetlanguageid=tgt.id where t2.id=:userid");
                cmd.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var language = new LanguagePair((Guid)reader["id"], (Guid)reader["srclangid"], (Guid)reader["tgtlangid"]);
                        language.ReadUsrDate(reader);
                        list.Add(language);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Stores a user's language pair as a row on the user's personal role. The user is loaded
        /// only to get UserRoleId; for an unknown id GetUser returns null and reading UserRoleId
        /// throws before anything is inserted. The same pair can be added more than once, since
        /// nothing checks for an existing row.
        /// </summary>
        public void AddUserLanguage(Guid userid, Guid srclangid, Guid tgtlangid)
        {
            var user = GetUser(userid);
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("insert into tbl_rolelanguages(roleid, sourcelanguageid, targetlanguageid, createuser, createdate, changeuser, changedate) values(:roleid, :srcid, :tgtid, :createuser, :createdate, :changeuser, :changedate);");
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, user.UserRoleId));
                cmd.Parameters.Add(dbf__.CreateParameter("srcid", DbType.Guid, srclangid));
                cmd.Parameters.Add(dbf__.CreateParameter("tgtid", DbType.Guid, tgtlangid));
                cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Same insert as AddUserLanguage with the role id given directly; nothing checks for an
        /// existing row, so calling it twice stores the pair twice.
        /// </summary>
        public void AddRoleLanguage(Guid roleid, Guid srclangid, Guid tgtlangid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("insert into tbl_rolelanguages(roleid, sourcelanguageid, targetlanguageid, createuser, createdate, changeuser, changedate) values(:roleid, :srcid, :tgtid, :createuser, :createdate, :changeuser, :changedate);");
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                cmd.Parameters.Add(dbf__.CreateParameter("srcid", DbType.Guid, srclangid));
                cmd.Parameters.Add(dbf__.CreateParameter("tgtid", DbType.Guid, tgtlangid));
                cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Deletes one tbl_rolelanguages row by its own id, so it serves pairs of personal and
        /// ordinary roles alike.
        /// </summary>
        public void DeleteLanguagePair(Guid langid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("delete from tbl_rolelanguages where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, langid));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Makes the personal role's pairs match the list: entries with an id are updated, entries
        /// with Guid.Empty are inserted, and stored pairs whose id does not appear in the list are
        /// deleted. The user and the current pairs are read before the transaction opens; all
        /// writes then commit together, or roll back and return false.
        /// </summary>
        public bool UpdateUserLanguages(List<LanguagePair> languages, Guid userid)
        {
            var user = GetUser(userid);
            var userlangs = GetUserLanguages(userid);
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    foreach (var lang in languages) {
                        if (lang.Id != Guid.Empty) {
                            // User Language has id - must already exist
                            var cmd = trans.CreateCommand("update tbl_rolelanguages set (sourcelanguageid, targetlanguageid, changeuser, changedate) =(:srclangid, :tgtlangid, :changeuser, :changedate) where id=:id;");
                            cmd.Parameters.Add(dbf__.CreateParameter("srclangid", DbType.Guid, lang.SourceLanguageId));
                            cmd.Parameters.Add(dbf__.CreateParameter("tgtlangid", DbType.Guid, lang.TargetLanguageId));
                            cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                            cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                            cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, lang.Id));
                            cmd.ExecuteNonQuery();
                        } else {
                            // User Language has no id - must be newly-added
                            var cmd = trans.CreateCommand("insert into tbl_rolelanguages(roleid, sourcelanguageid, targetlanguageid, createuser, createdate, changeuser, changedate) values(:roleid, :srcid, :tgtid, :createuser, :createdate, :changeuser, :changedate);");
                            cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, user.UserRoleId));
                            cmd.Parameters.Add(dbf__.CreateParameter("srcid", DbType.Guid, lang.SourceLanguageId));
                            cmd.Parameters.Add(dbf__.CreateParameter("tgtid", DbType.Guid, lang.TargetLanguageId));
                            cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                            cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                            cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                            cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    // Entries added above still carry Guid.Empty in the list, so only ids already
                    // present in the list protect a stored row. Example: stored A and B, list with
                    // A and one new entry gives A updated, the new entry inserted and B deleted.
                    foreach (var userlang in userlangs) {
                        bool found = false;
                        foreach (var lang in languages) {
                            if (lang.Id == userlang.Id) {
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            var cmd = trans.CreateCommand("delete from tbl_rolelanguages where id=:id;");
                            cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, userlang.Id));
                            cmd.ExecuteNonQuery();
                        }
                    }
                    trans.Commit();
                    return true;
                } catch (Exception ex) {
                    trans.Rollback();
                    Log("UpdateUserLanguages() Exception:" + ex.ToString());
                    return false;
                }
            }
        }

        public Role GetRole(Guid roleid)
        {
            // Passes Guid.Empty for project and task, so no specific project or task is asked for.
            return GetRole(roleid, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// Loads one role with the name of its base role, or returns null when no role has this id.
        /// The left joins attach the tbl_projectroles and tbl_taskroles columns for this role in
        /// the given project and task, so they are present in the row the flags and base role are
        /// read from.
        /// </summary>
        public Role GetRole(Guid roleid, Guid projectid, Guid taskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                Role role = null;
                var cmd = conn.CreateCommand("select t1.*,tbl_projectroles.*,tbl_taskroles.*,t2.rolename as baserolename from tbl_roles t1 left join tbl_projectroles on tbl_projectroles.projectid=:projectid and tbl_projectroles.roleid=t1.id left join tbl_taskroles on tbl_taskroles.taskid=:taskid and tbl_taskroles.roleid=t1.id left join tbl_roles t2 on t1.baseroleid=t2.id where t1.id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, roleid));
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        string name = reader["rolename"].ToString();
                        // A leading $ marks a personal role and is cut off here, so $translator1
                        // is returned as translator1; other names stay as stored.
                        if (name.StartsWith("$"))
                            name = name.Remove(0, 1);
                        role = new Role((Guid)reader["id"], name, reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.ReadUsrDate(reader);
                        role.ReadBaseRole(reader);
                    }
                }
                return role;
            }
        }

        /// <summary>
        /// Lists all roles except personal ones, ordered by id, with the base-role name taken from
        /// the self-join.
        /// </summary>
        public List<Role> GetRoles()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                // The like '$%' test hides names beginning with $, the form CreateUser gives
                // personal roles.
                using (var reader = conn.CreateCommand("select t1.*, t2.rolename as baserolename from tbl_roles t1 left join tbl_roles t2 on t1.baseroleid=t2.id where not t1.rolename like '$%' order by t1.id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.ReadBaseRole(reader);
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }

        /// <summary>
        /// Lists non-personal roles that may work on the given ordered language pair, counting
        /// pairs of the role and of all its ancestors. One language query runs per role and per
        /// ancestor, after the role list itself has been read and its connection closed.
        /// </summary>
        public List<Role> GetRoles(Guid sourcelanguageid, Guid targetlanguageid)
        {
            var roles = new List<Role>();
            using (DbConnection conn = dbf__.OpenConnection()) {
                using (var reader = conn.CreateCommand("select t1.*, t2.rolename as baserolename from tbl_roles t1 left join tbl_roles t2 on t1.baseroleid=t2.id where not t1.rolename like '$%' order by t1.id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.ReadBaseRole(reader);
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
            }
            var filteredroles = new List<Role>();
            foreach (var role in roles) {
                var langsOfRole = GetRoleLanguages(role.Id);
                foreach (var bc in GetBaseRoles(role.Id)) {
                    langsOfRole.AddRange(GetRoleLanguages(bc.Id));
                }

                // A role whose whole chain holds no pairs at all is kept, so a role without
                // language entries counts as open to every pair; otherwise the exact ordered pair
                // must appear somewhere in the chain.
                if (langsOfRole.Count == 0 || ContainsLanguage(langsOfRole, sourcelanguageid, targetlanguageid)) {
                    filteredroles.Add(role);
                }
            }
            return filteredroles;
        }

        /// <summary>
        /// Collects the ancestors of a role from its direct base role upward, stopping when
        /// BaseRoleId is Guid.Empty; the starting role itself is not in the result.
        /// </summary>
        private List<Role> GetBaseRoles(Guid roleid)
        {
            var baseRoles = new List<Role>();
            Guid baseRoleId = GetRole(roleid, Guid.Empty, Guid.Empty).BaseRoleId;
            while (baseRoleId != Guid.Empty) {
                var baseRole = GetRole(baseRoleId, Guid.Empty, Guid.Empty);
                baseRoles.Add(baseRole);
                // When an ancestor id has no row, GetRole returns null; that null has already been
                // added to the list and the walk ends here.
                baseRoleId = baseRole == null ? Guid.Empty : baseRole.BaseRoleId;
            }
            return baseRoles;
        }

        /// <summary>
        /// True only when one entry has both ids in the same direction; a pair stored as (A, B)
        /// does not match a request for (B, A). An empty list gives false.
        /// </summary>
        private bool ContainsLanguage(List<LanguagePair> list, Guid sourcelanguageid, Guid targetlanguageid)
        {
            foreach (var lang in list) {
                if (lang.SourceLanguageId == sourcelanguageid
                    && lang.TargetLanguageId == targetlanguageid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the pairs stored in tbl_rolelanguages for one role, with source and target ids
        /// taken from the joined tbl_languages rows.
        /// </summary>
        public List<LanguagePair> GetRoleLanguages(Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<LanguagePair>();
                var cmd = conn.CreateCommand("select tbl_rolelanguages.*, src.id as srclangid, tgt.id as tgtlangid from tbl_rolelanguages inner join tbl_roles on tbl_roles.id=tbl_rolelanguages.roleid left join tbl_languages src on tbl_rolelanguages.sourcelanguageid=src.id left join tbl_languages tgt on tbl_rolelanguages.targetlanguageid=tgt.id where tbl_roles.id=:roleid");
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var language = new LanguagePair((Guid)reader["id"], (Guid)reader["srclangid"], (Guid)reader["tgtlangid"]);
                        language.ReadUsrDate(reader);
                        list.Add(language);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns one personal role per user, in user id order, taking the id from userroleid and
        /// removing the first character of the name, which for personal roles is the $.
        /// </summary>
        public List<Role> GetUserRoles()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                using (var reader = conn.CreateCommand("select * from tbl_users t1 left join tbl_roles t2 on t1.userroleid=t2.id order by t1.id;").ExecuteReader()) {
                    while (reader.Read()) {
                        // Remove(0, 1) needs a name of at least one character, which holds for the
                        // $ plus user name form.
                        var role = new Role((Guid)reader["userroleid"], reader["rolename"].ToString().Remove(0, 1), reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }
        /// <summary>
        /// Saves a user's name, full name and info, rewrites the personal role from the user's
        /// flags, renames the PostgreSQL role when the name changed and sets its superuser status,
        /// all in one transaction. Returns true on commit; on failure rolls back, stores the
        /// exception in LastError and returns false.
        /// </summary>
        public bool UpdateUser(User user)
        {
            // The stored user is read before the transaction so a change of UserName can be
            // detected and the PostgreSQL role renamed from its old name.
            var oldUser = GetUser(user.Id);
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    // UPDATE user
                    var cmd1 = trans.CreateCommand("update tbl_users set (username, fullname, additionalinfo, changeuser, changedate) = (:username, :fullname, :info, :changeuser, :changedate) where id=:id;");
                    cmd1.Parameters.Add(dbf__.CreateParameter("username", DbType.String, user.UserName));
                    cmd1.Parameters.Add(dbf__.CreateParameter("fullname", DbType.String, user.FullName));
                    cmd1.Parameters.Add(dbf__.CreateParameter("info", DbType.String, user.AdditionalInfo));
                    cmd1.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd1.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd1.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, user.Id));
                    cmd1.ExecuteNonQuery();

                    // UPDATE userrole
                    var cmd2 = trans.CreateCommand("update tbl_roles set(rolename, description, isadmin, canseeprojects, cancreateprojects, canadminroles, canadminusers, canseeothertasks, default_canseeproject, default_cancreatetasks, default_canassigntasks, default_caneditproject,default_translation_r, default_translation_w, default_term_r, default_term_w, default_tm_r, default_tm_w, default_state_r, default_state_w, changeuser, changedate) =(:rolename, :desc, :isadmin, :csps, :ccp, :car, :cau, :csot, :csp, :cct, :cat, :cep, :tr, :tw, :ter, :tew, :tmr, :tmw, :sr, :sw, :changeuser, :changedate) where id=(select userroleid from tbl_users where id=:userid);");
                    // The personal role is kept in step with the user: its name is always $ plus
                    // the user name and its description the full name, and the row is found
                    // through the user's userroleid rather than an id on the User object.
                    cmd2.Parameters.Add(dbf__.CreateParameter("rolename", DbType.String, "$" + user.UserName));
                    cmd2.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, user.FullName));
                    cmd2.Parameters.Add(dbf__.CreateParameter("isadmin", DbType.Boolean, user.Flags.IsAdmin));
                    cmd2.Parameters.Add(dbf__.CreateParameter("csps", DbType.Boolean, user.Flags.CanSeeProjects));
                    cmd2.Parameters.Add(dbf__.CreateParameter("ccp", DbType.Boolean, user.Flags.CanCreateProjects));
                    cmd2.Parameters.Add(dbf__.CreateParameter("car", DbType.Boolean, user.Flags.CanAdminRoles));
                    cmd2.Parameters.Add(dbf__.CreateParameter("cau", DbType.Boolean, user.Flags.CanAdminUsers));
                    cmd2.Parameters.Add(dbf__.CreateParameter("csot", DbType.Boolean, user.Flags.CanSeeOtherTasks));
                    cmd2.Parameters.Add(dbf__.CreateParameter("csp", DbType.Boolean, user.Flags.CanSeeProject));
                    cmd2.Parameters.Add(dbf__.CreateParameter("cct", DbType.Boolean, user.Flags.CanCreateTasks));
                    cmd2.Parameters.Add(dbf__.CreateParameter("cat", DbType.Boolean, user.Flags.CanAssignTasks));
                    cmd2.Parameters.Add(dbf__.CreateParameter("cep", DbType.Boolean, user.Flags.CanEditProject));
                    cmd2.Parameters.Add(dbf__.CreateParameter("tr", DbType.Boolean, user.Flags.TransR));
                    cmd2.Parameters.Add(dbf__.CreateParameter("tw", DbType.Boolean, user.Flags.TransW));
                    cmd2.Parameters.Add(dbf__.CreateParameter("ter", DbType.Boolean, user.Flags.TermR));
                    cmd2.Parameters.Add(dbf__.CreateParameter("tew", DbType.Boolean, user.Flags.TermW));
                    cmd2.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, user.Flags.TmR));
                    cmd2.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, user.Flags.TmW));
                    cmd2.Parameters.Add(dbf__.CreateParameter("sr", DbType.Boolean, user.Flags.StateR));
                    cmd2.Parameters.Add(dbf__.CreateParameter("sw", DbType.Boolean, user.Flags.StateW));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd2.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, user.Id));
                    cmd2.ExecuteNonQuery();

                    // ALTER ROLE runs on the same transaction, so a failure in a later step also
                    // undoes the rename in PostgreSQL.
                    if (oldUser != null && oldUser.UserName != user.UserName)
                        trans.ExCmd("ALTER ROLE \"" + EscapeIdent(oldUser.UserName) + "\" RENAME TO \"" + EscapeIdent(user.UserName) + "\";");
                    // Runs on every update: admins get SUPERUSER, others NOSUPERUSER. IsAdmin is
                    // nullable, and .Value throws when it is null, which lands in the catch and
                    // rolls everything back.
                    UpdatePostgresMasterAccess(trans, user.UserName, user.Flags.IsAdmin.Value);

                    trans.Commit();
                    // The in-memory stamps are set only after commit, with a new DateTime.Now that
                    // can differ slightly from the value written to the row.
                    user.ChangeUser = Creds.un;
                    user.ChangeDate = DateTime.Now;
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("UpdateUser() Exception:" + x.ToString());
                    LastError = x;
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes all stored columns of the role, including baseroleid and every flag, in one
        /// statement without a transaction. It returns true whenever the statement runs, also when
        /// no row has the id, and exceptions propagate to the caller.
        /// </summary>
        public bool UpdateRole(Role role)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_roles set(rolename, description, baseroleid, isadmin, canseeprojects, cancreateprojects, canadminroles, canadminusers, canseeothertasks, default_canseeproject, default_cancreatetasks, default_canassigntasks, default_caneditproject,default_translation_r, default_translation_w, default_term_r, default_term_w, default_tm_r, default_tm_w, default_state_r, default_state_w, changeuser, changedate) =(:rolename, :desc, :baseroleid, :isadmin, :csps, :ccp, :car, :cau, :csot, :csp, :cct, :cat, :cep, :tr, :tw, :ter, :tew, :tmr, :tmw, :sr, :sw, :changeuser, :changedate) where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("rolename", DbType.String, role.RoleName));
                cmd.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, role.Description));
                cmd.Parameters.Add(dbf__.CreateParameter("baseroleid", DbType.Guid, role.BaseRoleId));
                cmd.Parameters.Add(dbf__.CreateParameter("isadmin", DbType.Boolean, role.Flags.IsAdmin));
                cmd.Parameters.Add(dbf__.CreateParameter("csps", DbType.Boolean, role.Flags.CanSeeProjects));
                cmd.Parameters.Add(dbf__.CreateParameter("ccp", DbType.Boolean, role.Flags.CanCreateProjects));
                cmd.Parameters.Add(dbf__.CreateParameter("car", DbType.Boolean, role.Flags.CanAdminRoles));
                cmd.Parameters.Add(dbf__.CreateParameter("cau", DbType.Boolean, role.Flags.CanAdminUsers));
                cmd.Parameters.Add(dbf__.CreateParameter("csot", DbType.Boolean, role.Flags.CanSeeOtherTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("csp", DbType.Boolean, role.Flags.CanSeeProject));
                cmd.Parameters.Add(dbf__.CreateParameter("cct", DbType.Boolean, role.Flags.CanCreateTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("cat", DbType.Boolean, role.Flags.CanAssignTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("cep", DbType.Boolean, role.Flags.CanEditProject));
                cmd.Parameters.Add(dbf__.CreateParameter("tr", DbType.Boolean, role.Flags.TransR));
                cmd.Parameters.Add(dbf__.CreateParameter("tw", DbType.Boolean, role.Flags.TransW));
                cmd.Parameters.Add(dbf__.CreateParameter("ter", DbType.Boolean, role.Flags.TermR));
                cmd.Parameters.Add(dbf__.CreateParameter("tew", DbType.Boolean, role.Flags.TermW));
                cmd.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                cmd.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                cmd.Parameters.Add(dbf__.CreateParameter("sr", DbType.Boolean, role.Flags.StateR));
                cmd.Parameters.Add(dbf__.CreateParameter("sw", DbType.Boolean, role.Flags.StateW));
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, role.Id));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
                role.ChangeUser = Creds.un;
                role.ChangeDate = DateTime.Now;
                return true;
            }
        }
        public List<Role> GetProjectRoles(Guid projectid)
        {
            // Leaves personal roles out.
            return GetProjectRoles(projectid, false);
        }

        /// <summary>
        /// Returns the roles attached to the project through tbl_projectroles, ordered by role id,
        /// with project-level flags read by FromReaderCanAB and ProjectId set. Personal roles
        /// appear only when includeuserroles is true, and their names keep the $ prefix.
        /// </summary>
        public List<Role> GetProjectRoles(Guid projectid, bool includeuserroles)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                DbCommand cmd;
                if (includeuserroles)
                    cmd = conn.CreateCommand("select t2.*, cancreatetasks, canassigntasks, canseeproject, caneditproject from tbl_projectroles t1 inner join tbl_roles t2 on t2.id=t1.roleid and t1.projectid=:projectid order by t2.id;");
                else
                    cmd = conn.CreateCommand("select t2.*, cancreatetasks, canassigntasks, canseeproject, caneditproject from tbl_projectroles t1 inner join tbl_roles t2 on t2.id=t1.roleid and t1.projectid=:projectid where not t2.rolename like '$%' order by t2.id;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.ProjectId = projectid;
                        role.Flags.FromReaderCanAB(reader);
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }

        /// <summary>
        /// Returns only the personal roles attached to the project, with the $ removed, ProjectId
        /// set and IsAdmin read from the role row. A NULL isadmin becomes null through
        /// ConvertToBoolean instead of throwing.
        /// </summary>
        public List<Role> GetProjectUsers(Guid projectid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                // The project id sits in the join condition of a left join, so rows of other
                // projects get no role columns; the rolename test in the where clause then drops
                // them.
                var cmd = conn.CreateCommand("select t2.*, cancreatetasks, canassigntasks, canseeproject, caneditproject from tbl_projectroles t1 left join tbl_roles t2 on t2.id=t1.roleid and t1.projectid=:projectid where t2.rolename like '$%' order by t2.id;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString().Remove(0, 1), reader["description"].ToString());
                        role.Flags.FromReaderCanAB(reader);
                        role.Flags.IsAdmin = ConvertToBoolean(reader["isadmin"]);
                        role.ProjectId = projectid;
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }

        /// <summary>
        /// Returns the non-personal roles assigned to the user through tbl_userroles, ordered by
        /// id, with base-role names from the second join.
        /// </summary>
        public List<Role> GetRolesForUser(Guid userid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                var cmd = conn.CreateCommand(@"
select t1.*,
	t3.rolename as baserolename 
from tbl_roles t1 
join tbl_userroles t2 on t2.roleid=t1.id and t2.userid=:userid 
left join tbl_roles t3 on t3.id=t1.baseroleid 
where not t1.rolename like '$%' 
order by t1.id;");
                cmd.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.ReadBaseRole(reader);
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }
        /// <summary>
        /// Returns the user's personal role together with the roles assigned through tbl_userroles,
        /// with names unchanged and BaseRoleId read straight from the column; IsUserAssignedToTask
        /// uses it as its starting set.
        /// </summary>
        public List<Role> GetRolesForUserAll(Guid userid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var roles = new List<Role>();
                var cmd = conn.CreateCommand("select tbl_roles.* from tbl_roles left join tbl_users on tbl_users.userroleid=tbl_roles.id left join tbl_userroles on tbl_userroles.roleid=tbl_roles.id where tbl_userroles.userid=:userid or tbl_users.id=:userid;");
                cmd.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.Flags.FromReader(reader);
                        role.BaseRoleId = reader["baseroleid"].ToGuid();
                        role.ReadUsrDate(reader);
                        roles.Add(role);
                    }
                }
                return roles;
            }
        }

        /// <summary>
        /// Reads one project or returns null. finishdate may be NULL and becomes a null DateTime?,
        /// while startdate and duration must be present and duration must come back as a double for
        /// the cast.
        /// </summary>
        public Project GetProject(Guid projectid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select * from tbl_projects where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        DateTime? finishdate;
                        if (reader["finishdate"] is DBNull)
                            finishdate = null;
                        else
                            finishdate = Convert.ToDateTime(reader["finishdate"]);
                        var project = new Project((Guid)reader["id"], reader["projectname"].ToString(), (Guid)reader["sourcelanguageid"], Convert.ToDateTime(reader["startdate"]), (double)reader["duration"], finishdate);
                        project.ReadUsrDate(reader);
                        return project;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Creates a user together with its personal role and a PostgreSQL login role, returning
        /// the new User. Null is returned both when the name is already in tbl_users, without
        /// touching LastError, and when a step fails, after rollback and with LastError set, so a
        /// null alone does not tell which case occurred.
        /// </summary>
        public User CreateUser(string username, string pw, string fullname, string info, RoleFlags rf)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                // Check whether the username already exists
                var check = conn.CreateCommand("select exists(select id from tbl_users where username=:username);");
                check.Parameters.Add(dbf__.CreateParameter("username", DbType.String, username));
                // The existence check runs before the transaction on the same connection.
                if (Convert.ToBoolean(check.ExecuteScalar())) {
                    // User exists already
                    return null;
                }

                // Begin new transaction: multiple operations have to be done atomically
                var trans = conn.BeginTransaction();
                try {
                    // One timestamp is shared by all stamps of the role and the user, so both rows
                    // carry identical create and change times.
                    var now = DateTime.Now;
                    var role = new Role();
                    // The role's flags come from the template rf and the user's flags are copied
                    // from the role, so both start out identical.
                    role.Flags.FromTemplate(rf);
                    role.Id = Guid.NewGuid();
                    // The $ prefix is what the like '$%' filters elsewhere use to tell personal
                    // roles from ordinary ones.
                    role.RoleName = "$" + username;
                    role.Description = username;
                    role.CreateUser = Creds.un;
                    role.CreateDate = now;
                    role.ChangeUser = Creds.un;
                    role.ChangeDate = now;
                    var user = new User();
                    user.Id = Guid.NewGuid();
                    user.Flags.FromTemplate(role.Flags);
                    user.CreateUser = Creds.un;
                    user.CreateDate = now;
                    user.ChangeUser = Creds.un;
                    user.ChangeDate = now;

                    // INSERT new userrole
                    var cmd1 = trans.CreateCommand("insert into tbl_roles values (:id, :rolename, :desc, null, :isadmin, :csps, :ccp, :car, :cau, :csot, :csp, :cct, :cat, :cep,:tr, :tw, :ter, :tew, :tmr, :tmw, :sr, :sw, :createuser, :changeuser, :createdate, :changedate);");
                    // The insert lists no column names, so values bind by position: id, name,
                    // description, a null base role, eighteen flag values in order, then
                    // createuser, changeuser, createdate, changedate. The column order of
                    // tbl_roles has to stay in line with this list.
                    cmd1.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, role.Id));
                    cmd1.Parameters.Add(dbf__.CreateParameter("rolename", DbType.String, role.RoleName));
                    cmd1.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, role.Description));
                    cmd1.Parameters.Add(dbf__.CreateParameter("isadmin", DbType.Boolean, role.Flags.IsAdmin));
                    cmd1.Parameters.Add(dbf__.CreateParameter("csps", DbType.Boolean, role.Flags.CanSeeProjects));
                    cmd1.Parameters.Add(dbf__.CreateParameter("ccp", DbType.Boolean, role.Flags.CanCreateProjects));
                    cmd1.Parameters.Add(dbf__.CreateParameter("car", DbType.Boolean, role.Flags.CanAdminRoles));
                    cmd1.Parameters.Add(dbf__.CreateParameter("cau", DbType.Boolean, role.Flags.CanAdminUsers));
                    cmd1.Parameters.Add(dbf__.CreateParameter("csot", DbType.Boolean, role.Flags.CanSeeOtherTasks));
                    cmd1.Parameters.Add(dbf__.CreateParameter("csp", DbType.Boolean, role.Flags.CanSeeProject));
                    cmd1.Parameters.Add(dbf__.CreateParameter("cct", DbType.Boolean, role.Flags.CanCreateTasks));
                    cmd1.Parameters.Add(dbf__.CreateParameter("cat", DbType.Boolean, role.Flags.CanAssignTasks));
                    cmd1.Parameters.Add(dbf__.CreateParameter("cep", DbType.Boolean, role.Flags.CanEditProject));
                    cmd1.Parameters.Add(dbf__.CreateParameter("tr", DbType.Boolean, role.Flags.TransR));
                    cmd1.Parameters.Add(dbf__.CreateParameter("tw", DbType.Boolean, role.Flags.TransW));
                    cmd1.Parameters.Add(dbf__.CreateParameter("ter", DbType.Boolean, role.Flags.TermR));
                    cmd1.Parameters.Add(dbf__.CreateParameter("tew", DbType.Boolean, role.Flags.TermW));
                    cmd1.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                    cmd1.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                    cmd1.Parameters.Add(dbf__.CreateParameter("sr", DbType.Boolean, role.Flags.StateR));
                    cmd1.Parameters.Add(dbf__.CreateParameter("sw", DbType.Boolean, role.Flags.StateW));
                    cmd1.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, role.CreateUser));
                    cmd1.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, role.ChangeUser));
                    cmd1.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, role.CreateDate));
                    cmd1.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, role.ChangeDate));
                    // The role row goes in before the user row, whose userroleid refers to it.
                    cmd1.ExecuteNonQuery();

                    // INSERT new user
                    user.UserName = username;
                    user.FullName = fullname;
                    user.AdditionalInfo = info;
                    user.UserRoleId = role.Id;
                    // Also positional: id, user name, full name, info, personal role id, then
                    // createuser, changeuser, createdate, changedate, matching the column order of
                    // tbl_users.
                    var cmd2 = trans.CreateCommand("insert into tbl_users values(:id, :username, :fullname, :info, :roleid, :createuser, :changeuser, :createdate, :changedate);");
                    cmd2.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, user.Id));
                    cmd2.Parameters.Add(dbf__.CreateParameter("username", DbType.String, user.UserName));
                    cmd2.Parameters.Add(dbf__.CreateParameter("fullname", DbType.String, user.FullName));
                    cmd2.Parameters.Add(dbf__.CreateParameter("info", DbType.String, user.AdditionalInfo));
                    cmd2.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, user.CreateUser));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, user.ChangeUser));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, user.CreateDate));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, user.ChangeDate));
                    cmd2.ExecuteNonQuery();

                    // CREATE POSTGRES USER
                    CreatePostgresRole(trans, user.UserName, pw);
                    // The PostgreSQL role is created and given its superuser status inside the
                    // same transaction as the table inserts, so a rejected role name or password
                    // also rolls back both rows. IsAdmin.Value throws when the template left
                    // IsAdmin null.
                    UpdatePostgresMasterAccess(trans, user.UserName, user.Flags.IsAdmin.Value);


                    // After commit the rows and the login role become visible together; the
                    // returned User carries the generated Id and no password.
                    trans.Commit();
                    return user;
                } catch (Exception x) {
                    trans.Rollback();
                    LastError = x;
                    Log("CreateUser() Exception:" + x.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// Drops the PostgreSQL role under its quoted, escaped name; PostgreSQL refuses while the
        /// role still owns objects or holds privileges, and the exception is left to the caller's
        /// transaction handling.
        /// </summary>
        private void DeletePostgresRole(DbTransaction dba, string un)
        {
            dba.ExCmd("drop role \"" + EscapeIdent(un) + "\";");
        }
        /// <summary>
        /// Creates a login role without superuser rights that may create databases. The stored
        /// password is the result of getPWWithSalt, not pw itself, and ChangePassword salts the
        /// same way so the two stay consistent.
        /// </summary>
        private void CreatePostgresRole(DbTransaction dba, string un, string pw)
        {
            dba.ExCmd(
                S.exFmt("CREATE ROLE \"{0}\" PASSWORD '{1}' LOGIN NOSUPERUSER CREATEDB",
                EscapeIdent(un), 
                EscapeLiteral(dbf__.DBAccess.getPWWithSalt(pw))));
        }
        private void UpdatePostgresMasterAccess(DbTransaction dba, string un, bool isadmin) {
            // Only the superuser attribute changes; other role attributes set by
            // CreatePostgresRole stay as they are.
            dba.ExCmd(isadmin ? "ALTER ROLE \"" + EscapeIdent(un) + "\" WITH SUPERUSER;" : "ALTER ROLE \"" + EscapeIdent(un) + "\" WITH NOSUPERUSER;");
        }

        /// <summary>
        /// Inserts a role without an id column, so the role's Id property is not updated from the
        /// database. Stamps use Creds.un and are set on the object afterwards with new DateTime.Now
        /// calls. Always returns true; exceptions propagate.
        /// </summary>
        public bool AddRole(Role role)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("insert into tbl_roles(rolename, description, baseroleid, isadmin, canseeprojects, cancreateprojects, canadminroles, canadminusers, canseeothertasks, default_canseeproject, default_cancreatetasks, default_canassigntasks, default_caneditproject,default_translation_r, default_translation_w, default_term_r, default_term_w, default_tm_r, default_tm_w,default_state_r, default_state_w, createuser, createdate, changeuser, changedate) values (:rolename, :desc, :baseroleid, :isadmin, :csps, :ccp, :car, :cau, :csot, :csp, :cct, :cat, :cep,:tr, :tw, :ter, :tew, :tmr, :tmw, :sr, :sw, :createuser, :createdate, :changeuser, :changedate);");
                cmd.Parameters.Add(dbf__.CreateParameter("rolename", DbType.String, role.RoleName));
                cmd.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, role.Description));
                cmd.Parameters.Add(dbf__.CreateParameter("baseroleid", DbType.Guid, role.BaseRoleId));
                cmd.Parameters.Add(dbf__.CreateParameter("isadmin", DbType.Boolean, role.Flags.IsAdmin));
                cmd.Parameters.Add(dbf__.CreateParameter("csps", DbType.Boolean, role.Flags.CanSeeProjects));
                cmd.Parameters.Add(dbf__.CreateParameter("ccp", DbType.Boolean, role.Flags.CanCreateProjects));
                cmd.Parameters.Add(dbf__.CreateParameter("car", DbType.Boolean, role.Flags.CanAdminRoles));
                cmd.Parameters.Add(dbf__.CreateParameter("cau", DbType.Boolean, role.Flags.CanAdminUsers));
                cmd.Parameters.Add(dbf__.CreateParameter("csot", DbType.Boolean, role.Flags.CanSeeOtherTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("csp", DbType.Boolean, role.Flags.CanSeeProject));
                cmd.Parameters.Add(dbf__.CreateParameter("cct", DbType.Boolean, role.Flags.CanCreateTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("cat", DbType.Boolean, role.Flags.CanAssignTasks));
                cmd.Parameters.Add(dbf__.CreateParameter("cep", DbType.Boolean, role.Flags.CanEditProject));
                cmd.Parameters.Add(dbf__.CreateParameter("tr", DbType.Boolean, role.Flags.TransR));
                cmd.Parameters.Add(dbf__.CreateParameter("tw", DbType.Boolean, role.Flags.TransW));
                cmd.Parameters.Add(dbf__.CreateParameter("ter", DbType.Boolean, role.Flags.TermR));
                cmd.Parameters.Add(dbf__.CreateParameter("tew", DbType.Boolean, role.Flags.TermW));
                cmd.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                cmd.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                cmd.Parameters.Add(dbf__.CreateParameter("sr", DbType.Boolean, role.Flags.StateR));
                cmd.Parameters.Add(dbf__.CreateParameter("sw", DbType.Boolean, role.Flags.StateW));
                cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
                role.CreateUser = Creds.un;
                role.CreateDate = DateTime.Now;
                role.ChangeUser = Creds.un;
                role.ChangeDate = DateTime.Now;
                return true;
            }
        }
        public User GetUser(string username)
        {
            // Resolves the name to an id through AdaDBTEMaster.I; Guid.Empty from that lookup
            // means no such user and gives null.
            var id = AdaDBTEMaster.I.GetUserId(dbf__, username);
            if (id == Guid.Empty) {
                return null;
            }
            return GetUser(id);
        }
        /// <summary>
        /// Loads the user with its personal role's columns, or returns null when no row matches.
        /// username is cast directly to string, unlike fullname, so the column must not be NULL.
        /// </summary>
        public User GetUser(Guid userid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select * from tbl_users left join tbl_roles on tbl_roles.id=tbl_users.userroleid where tbl_users.id=:id");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, userid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        var user = new User((Guid)reader["id"], (string)reader["username"], reader["fullname"].ToString(), (Guid)reader["userroleid"]);
                        user.AdditionalInfo = reader["additionalinfo"].ToString();
                        user.Flags.FromReader(reader);
                        user.ReadUsrDate(reader);
                        return user;
                    } else {
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Effective rights of all users without a project or task context.
        /// </summary>
        public List<User> GetUsersWithEffectiveRights()
        {
            return GetUsersWithEffectiveRights(Guid.Empty, Guid.Empty);
        }
        /// <summary>
        /// Loads all users, then copies into each one the flags from GetUserWithEffectiveRights in
        /// the given project and task context. Each user is loaded again and its roles walked, so
        /// the query count grows with users times roles times chain length.
        /// </summary>
        public List<User> GetUsersWithEffectiveRights(Guid projectid, Guid taskid)
        {
            var list = GetUsers();
            foreach (var user in list) {
                var effectiveUser = GetUserWithEffectiveRights(user.Id, projectid, taskid);
                user.Flags.FromTemplate(effectiveUser.Flags);
            }
            return list;
        }

        public User GetUserWithEffectiveRights(string username, Guid projectid, Guid taskid)
        {
            // Null for an unknown user name, instead of the exception the Guid overload would
            // raise.
            var id = AdaDBTEMaster.I.GetUserId(dbf__, username);
            if (id == Guid.Empty) {
                return null;
            }
            return GetUserWithEffectiveRights(id, projectid, taskid);
        }

        /// <summary>
        /// Computes a user's rights in the given project and task context. The userid must exist,
        /// because the loaded user is used without a null check.
        /// </summary>
        public User GetUserWithEffectiveRights(Guid userid, Guid projectid, Guid taskid)
        {
            User user = GetUser(userid);
            // The user named admin gets every flag set, whatever its roles say.
            if (user.UserName == "admin") {
                user.Flags.FromTrue();
            } else {
                // Starts from the personal role's flags for this project and task via
                // SetRightsC2RW, then merges in each assigned role's flags, including everything
                // inherited along that role's base-role chain, through AddRights.
                Role role = GetRole(user.UserRoleId, projectid, taskid);
                user.Flags.SetRightsC2RW(role.Flags);
                foreach (Role role2 in GetRolesForUser(userid)) {
                    var role3 = GetRoleWithInheritedRights(role2.Id, projectid, taskid);
                    user.Flags.AddRights(role3.Flags);
                }
            }
            return user;
        }
        /// <summary>
        /// Loads the role and folds each ancestor's flags into it with AddRights, using the same
        /// project and task context at every level. Example: role C based on B, which is based on
        /// A, ends with the flags of C, B and A combined.
        /// </summary>
        private Role GetRoleWithInheritedRights(Guid roleid, Guid projectid, Guid taskid)
        {
            var ret = GetRole(roleid, projectid, taskid);
            var baserole = ret.BaseRoleId;
            while (baserole != Guid.Empty) {
                var r = GetRole(baserole, projectid, taskid);
                ret.Flags.AddRights(r.Flags);
                baserole = r.BaseRoleId;
            }
            return ret;
        }
        /// <summary>
        /// Returns all non-personal roles with inherited rights folded in; each list entry is
        /// replaced by a freshly loaded role, without project or task context.
        /// </summary>
        public List<Role> GetRolesWithInheritedRights()
        {
            var roles = GetRoles();
            for (int i = 0; i < roles.Count; i++) {
                roles[i] = GetRoleWithInheritedRights(roles[i].Id, Guid.Empty, Guid.Empty);
            }
            return roles;
        }
        public bool DeleteUser(string username)
        {
            // Null lookup result gives false without touching LastError.
            var user = GetUser(username);
            if (user == null)
                return false;
            return DeleteUser(user);
        }

        /// <summary>
        /// Deletes a user's personal role row and drops its PostgreSQL role in one transaction; the
        /// user named admin is refused with false. On failure both steps are rolled back, LastError
        /// is set and false is returned.
        /// </summary>
        public bool DeleteUser(User user)
        {
            // Verbietung, letzten Admin zu löschen!
            if (user.UserName == "admin")
                return false;
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    // The role is found through tbl_users, so this statement must run while the
                    // user row still exists; the command itself touches only tbl_roles.
                    var cmd1 = trans.CreateCommand("delete from tbl_roles where id=(select userroleid from tbl_users where id=:userid);");
                    cmd1.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, user.Id));
                    cmd1.ExecuteNonQuery();

                    DeletePostgresRole(trans, user.UserName);

                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("DeleteUser() Exception:" + x.ToString());
                    LastError = x;
                    return false;
                }
            }
        }

        /// <summary>
        /// Sets a new password on the PostgreSQL role. It returns true or throws, since nothing
        /// here catches exceptions.
        /// </summary>
        public bool ChangePassword(string username, string pw) {
            using (DbConnection conn = dbf__.OpenConnection()) {
                // The password is salted with getPWWithSalt and embedded as an escaped literal,
                // because ALTER ROLE takes no bind parameters.
                conn.ExCmd("alter role \"" + EscapeIdent(username) + "\" with password '" + EscapeLiteral(dbf__.DBAccess.getPWWithSalt(pw)) + "'");
            }
            // When the changed account is the one this object connects as, the stored credentials
            // and the factory are replaced so later connections log in with the new password.
            // Creds is assigned first because its setter replaces DBAccess, which PrvPG then
            // reads; the old factory is disposed only after dbf__ points at the new one.
            if (Creds.un == username) {
                Creds = Creds.setPW(pw);
                var oldDbf = dbf__;
                dbf__ = DBFacFac.PrvPG(DBAccess, masterdb_, true);
                oldDbf.Dispose();
            }
            return true;
        }

        /// <summary>
        /// Checks only assignments in tbl_userroles, matched by user name and role name; a user's
        /// personal role does not count.
        /// </summary>
        public bool IsUserInRole(string username, string rolename)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select exists(select 1 from tbl_userroles t1 left join tbl_users t2 on t2.id=t1.userid left join tbl_roles t3 on t3.id=t1.roleid where t2.username=:username and t3.rolename=:rolename);");
                cmd.Parameters.Add(dbf__.CreateParameter("username", DbType.String, username));
                cmd.Parameters.Add(dbf__.CreateParameter("rolename", DbType.String, rolename));
                return Convert.ToBoolean(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Same check by ids; true when tbl_userroles holds the pair.
        /// </summary>
        public bool IsUserInRole(Guid userid, Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select exists(select 1 from tbl_userroles where roleid=:roleid and userid=:userid);");
                cmd.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                return Convert.ToBoolean(cmd.ExecuteScalar());
            }
        }

        public bool AddUserToRole(string username, string rolename)
        {
            // Either name failing to resolve gives false, the same result as an assignment that
            // already exists.
            var userid = AdaDBTEMaster.I.GetUserId(dbf__, username);
            var roleid = AdaDBTEMaster.I.GetRoleId(dbf__, rolename);
            if (userid == Guid.Empty || roleid == Guid.Empty)
                return false;
            return AddUserToRole(userid, roleid);
        }

        /// <summary>
        /// Check and insert run on one connection without a transaction. Returns true only when a
        /// row was inserted, false when the pair was already there.
        /// </summary>
        public bool AddUserToRole(Guid userid, Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select exists(select 1 from tbl_userroles where roleid=:roleid and userid=:userid);");
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                cmd.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                if (!Convert.ToBoolean(cmd.ExecuteScalar())) {
                    var cmd2 = conn.CreateCommand("insert into tbl_userroles (roleid, userid, createuser, createdate, changeuser, changedate) values(:roleid, :userid, :createuser, :createdate, :changeuser, :changedate);");
                    cmd2.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                    cmd2.Parameters.Add(dbf__.CreateParameter("userid", DbType.Guid, userid));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd2.ExecuteNonQuery();
                    return true;
                }
                return false;
            }
        }

        public bool RemoveUserFromRole(string username, string rolename)
        {
            var userid = AdaDBTEMaster.I.GetUserId(dbf__, username);
            var roleid = AdaDBTEMaster.I.GetRoleId(dbf__, rolename);
            if (userid == Guid.Empty || roleid == Guid.Empty)
                return false;
            // Removal itself runs through AdaDBTEMaster.I with both resolved ids.
            return AdaDBTEMaster.I.RemoveUserFromRole(dbf__, userid, roleid);
        }

        public List<User> GetUsersInRole(string rolename)
        {
            var id = AdaDBTEMaster.I.GetRoleId(dbf__, rolename);
            // Null for an unknown role name, whereas a known role without members gives an empty
            // list.
            if (id == Guid.Empty)
                return null;
            return GetUsersInRole(id);
        }

        /// <summary>
        /// Lists users assigned to the role through tbl_userroles, ordered by user id. Only
        /// tbl_users columns are selected, so no flags are read and the users keep the User
        /// defaults.
        /// </summary>
        public List<User> GetUsersInRole(Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var users = new List<User>();
                var cmd = conn.CreateCommand("select tbl_users.* from tbl_userroles left join tbl_users on tbl_users.id=tbl_userroles.userid left join tbl_roles on tbl_roles.id=tbl_userroles.roleid where tbl_roles.id=:roleid order by tbl_users.id;");
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var user = new User((Guid)reader["id"], reader["username"].ToString(), reader["fullname"].ToString(), (Guid)reader["userroleid"]);
                        user.AdditionalInfo = reader["additionalinfo"].ToString();
                        user.ReadUsrDate(reader);
                        users.Add(user);
                    }
                }
                return users;
            }
        }

        public bool DeleteRole(string roleName)
        {
            // Unknown role name gives false without opening a transaction.
            var roleid = AdaDBTEMaster.I.GetRoleId(dbf__, roleName);
            if (roleid == Guid.Empty)
                return false;
            return DeleteRole(roleid);
        }

        public bool DeleteRole(Role role)
        {
            return DeleteRole(role.Id);
        }

        /// <summary>
        /// Removes the role and every reference to it in one transaction: roles based on it lose
        /// their base role and become top-level, and its user assignments, language pairs, task
        /// entries and project entries are deleted. The id is not checked for the $ prefix, so a
        /// personal role is accepted too.
        /// </summary>
        public bool DeleteRole(Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    // Delete Role
                    var cmd1 = trans.CreateCommand("delete from tbl_roles where id=:roleid;" +
                        "update tbl_roles set baseroleid=null where baseroleid=:roleid;" +
                        "delete from tbl_userroles where roleid=:roleid;" +
                        "delete from tbl_rolelanguages where roleid=:roleid;" +
                        "delete from tbl_taskroles where roleid=:roleid;" +
                        "delete from tbl_projectroles where roleid=:roleid;");
                    // All six statements share this one roleid parameter.
                    cmd1.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                    cmd1.ExecuteNonQuery();

                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("DeleteRole() Exception:" + x.ToString());
                    return false;
                }

            }
        }

        /// <summary>
        /// Lists all projects ordered by id; finishdate may be NULL, while startdate and duration
        /// must be present.
        /// </summary>
        public List<Project> GetProjects()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var projects = new List<Project>();
                using (var reader = conn.CreateCommand("select * from tbl_projects order by id;").ExecuteReader()) {
                    while (reader.Read()) {
                        DateTime? finishdate;
                        if (reader["finishdate"] is DBNull)
                            finishdate = null;
                        else
                            finishdate = Convert.ToDateTime(reader["finishdate"]);
                        var project = new Project((Guid)reader["id"], reader["projectname"].ToString(), (Guid)reader["sourcelanguageid"], Convert.ToDateTime(reader["startdate"]), (double)reader["duration"], finishdate);
                        project.ReadUsrDate(reader);
                        projects.Add(project);
                    }
                }
                return projects;
            }
        }
        /// <summary>
        /// Same mapping as GetProjects with a caller-chosen order. An empty or rejected expression,
        /// and also null, since IsSafeSortExpression returns false for it, falls back to ordering
        /// by id; an accepted one such as projectname desc becomes the order by clause.
        /// </summary>
        public List<Project> GetProjects(string sortExpression)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var projects = new List<Project>();
                DbCommand cmd;
                if (sortExpression != "" && IsSafeSortExpression(sortExpression)) {
                    cmd = conn.CreateCommand(String.Format("select * from tbl_projects order by {0};", sortExpression));
                } else {
                    cmd = conn.CreateCommand("select * from tbl_projects order by id;");
                }
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        DateTime? finishdate;
                        if (reader["finishdate"] is DBNull)
                            finishdate = null;
                        else
                            finishdate = Convert.ToDateTime(reader["finishdate"]);
                        var project = new Project((Guid)reader["id"], reader["projectname"].ToString(), (Guid)reader["sourcelanguageid"], Convert.ToDateTime(reader["startdate"]), (double)reader["duration"], finishdate);
                        project.ReadUsrDate(reader);
                        projects.Add(project);
                    }
                }
                return projects;
            }
        }

        /// <summary>
        /// Writes the editable project columns plus change stamps by id. Always returns true;
        /// exceptions propagate.
        /// </summary>
        public bool UpdateProject(Project project)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_projects set (projectname, sourcelanguageid, startdate, duration, finishdate, changeuser, changedate)=(:projectname, :prjlang, :startdate, :duration, :finishdate, :changeuser, :changedate) where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectname", DbType.String, project.Name));
                cmd.Parameters.Add(dbf__.CreateParameter("prjlang", DbType.Guid, project.SourceLanguageId));
                cmd.Parameters.Add(dbf__.CreateParameter("startdate", DbType.DateTime, project.StartDate));
                cmd.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, project.Duration));
                cmd.Parameters.Add(dbf__.CreateParameter("finishdate", DbType.DateTime, project.FinishDate));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, project.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Creates a project together with its database rows, tasks from the template for each
        /// database, task roles and project roles. All rows are written in one transaction that
        /// returns false after rollback on any failure.
        /// </summary>
        public bool AddProject(string projectname, Guid projectsourcelanguageid, string startdate, double duration, List<Role> roles, List<Database> databases, List<TemplateTask> template, Guid targetlanguageid, bool newdatabaseversion, Creds cr)
        {
            // With newdatabaseversion set, each passed database is first created by copying from a
            // clone whose Version is one lower: the clone is the source and the passed database
            // the target, so a database at Version 3 is copied from its Version 2 counterpart.
            // These copies run before and outside the transaction below, so a later rollback does
            // not remove them.
            if (newdatabaseversion) {
                foreach (var db in databases) {
                    var newdb = (Database)db.Clone();
                    newdb.Version -= 1;
                    CopyDatabase(newdb, db);
                }
            }
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    // The new project id is not read back; the following inserts use
                    // currval('tbl_projects_id_seq'), which PostgreSQL resolves to the value most
                    // recently drawn from that sequence in this session.
                    var cmd = trans.CreateCommand("insert into tbl_projects (projectname, sourcelanguageid, startdate, duration, createuser, createdate, changeuser, changedate) values(:projectname, :prjlang, :startdate, :duration, :createuser, :createdate, :changeuser, :changedate);");
                    cmd.Parameters.Add(dbf__.CreateParameter("projectname", DbType.String, projectname));
                    cmd.Parameters.Add(dbf__.CreateParameter("prjlang", DbType.Guid, projectsourcelanguageid));
                    // The start date is parsed by ConvertToInvariantDateTime, which uses
                    // Convert.ToDateTime with current-culture rules; an empty string gives null.
                    cmd.Parameters.Add(dbf__.CreateParameter("startdate", DbType.DateTime, ConvertToInvariantDateTime(startdate)));
                    cmd.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, duration));
                    cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                    cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                    cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd.ExecuteNonQuery();

                    // Each database row is inserted right before its tasks, so
                    // currval('tbl_databases_id_seq') in the task insert refers to this database;
                    // likewise each task-role insert must follow its task insert for
                    // currval('tbl_tasks_id_seq') to point at it.
                    foreach (var db in databases) {
                        var cmd2 = trans.CreateCommand("insert into tbl_databases(projectid, databasename, server, port, version, versiontext, previousversionid, nextversionid, createuser, createdate, changeuser, changedate) values(currval('tbl_projects_id_seq'), :database, :server, :port, :version, :versiontext, :previd, :nextid, :createuser, :createdate, :changeuser, :changedate);");
                        cmd2.Parameters.Add(dbf__.CreateParameter("previd", DbType.Guid, Guid.Empty));
                        cmd2.Parameters.Add(dbf__.CreateParameter("nextid", DbType.Guid, Guid.Empty));
                        cmd2.Parameters.Add(dbf__.CreateParameter("database", DbType.String, db.DatabasenameInternal));
                        cmd2.Parameters.Add(dbf__.CreateParameter("server", DbType.String, db.Server));
                        // The port is stored as text; GetDatabase later parses it back with
                        // Convert.ToInt32.
                        cmd2.Parameters.Add(dbf__.CreateParameter("port", DbType.String, db.Port.ToString()));
                        cmd2.Parameters.Add(dbf__.CreateParameter("version", DbType.Int32, db.Version));
                        cmd2.Parameters.Add(dbf__.CreateParameter("versiontext", DbType.String, db.VersionText));
                        cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                        cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                        cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                        cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                        cmd2.ExecuteNonQuery();

                        if (template != null) {
                            // The template branch needs a start date: with an empty startdate,
                            // .Value throws here and the whole project insert is rolled back.
                            var now = ConvertToInvariantDateTime(startdate).Value;
                            foreach (var taskdefinition in template) {
                                var cmd3 = trans.CreateCommand("insert into tbl_tasks(projectid, databaseid, taskdefinitionid, targetlanguageid, text_n_total, text_n_done, taskstate, startdate, duration, createuser, createdate, changeuser, changedate) values(currval('tbl_projects_id_seq'), currval('tbl_databases_id_seq'), :taskid, :tgtlangid, :ntotal, 0, :taskstate, :startdate, :duration, :createuser, :createdate, :changeuser, :changedate);");
                                cmd3.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskdefinition.TaskDefinitionId));
                                cmd3.Parameters.Add(dbf__.CreateParameter("tgtlangid", DbType.Guid, targetlanguageid));
                                // The text count comes from the translation database over a
                                // separate connection with the credentials cr; a failure there
                                // yields 0 instead of aborting the insert.
                                cmd3.Parameters.Add(dbf__.CreateParameter("ntotal", DbType.Int32, GetNumberOfTexts(db.DatabasenameInternal, db.ServerPort, cr)));
                                cmd3.Parameters.Add(dbf__.CreateParameter("taskstate", DbType.String, TaskState.NotFinished.ToString()));
                                cmd3.Parameters.Add(dbf__.CreateParameter("startdate", DbType.DateTime, now));
                                cmd3.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, duration));
                                cmd3.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                                cmd3.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                                cmd3.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                                cmd3.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                                cmd3.ExecuteNonQuery();

                                // Template task roles are read through a new master connection
                                // outside the transaction; their read and write flags are copied
                                // into tbl_taskroles for the new task.
                                var taskroles = GetTemplateTaskRoles(taskdefinition.Id);
                                foreach (var role in taskroles) {
                                    var cmd4 = trans.CreateCommand("insert into tbl_taskroles(taskid, roleid, translation_r, translation_w, term_r, term_w, tm_r, tm_w, state_r, state_w, createuser, createdate, changeuser, changedate) values(currval('tbl_tasks_id_seq'), :roleid, :trr, :trw, :ter, :tew, :tmr, :tmw, :str, :stw, :createuser, :createdate, :changeuser, :changedate);");
                                    cmd4.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("trr", DbType.Boolean, role.Flags.TransR));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("trw", DbType.Boolean, role.Flags.TransW));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("ter", DbType.Boolean, role.Flags.TermR));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("tew", DbType.Boolean, role.Flags.TermW));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("str", DbType.Boolean, role.Flags.StateR));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("stw", DbType.Boolean, role.Flags.StateW));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                                    cmd4.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                                    cmd4.ExecuteNonQuery();
                                }
                            }
                        }
                    }

                    // Project roles go in last, each with its project-level flags from the passed
                    // Role objects.
                    foreach (var role in roles) {
                        var cmd5 = trans.CreateCommand("insert into tbl_projectroles (projectid, roleid, cancreatetasks, canassigntasks, canseeproject, caneditproject, createuser, createdate, changeuser, changedate) values(currval('tbl_projects_id_seq'), :roleid, :cancreatetasks, :canassigntasks, :canseeproject, :caneditproject, :createuser, :createdate, :changeuser, :changedate);");
                        cmd5.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                        cmd5.Parameters.Add(dbf__.CreateParameter("cancreatetasks", DbType.Boolean, role.Flags.CanCreateTasks));
                        cmd5.Parameters.Add(dbf__.CreateParameter("canassigntasks", DbType.Boolean, role.Flags.CanAssignTasks));
                        cmd5.Parameters.Add(dbf__.CreateParameter("canseeproject", DbType.Boolean, role.Flags.CanSeeProject));
                        cmd5.Parameters.Add(dbf__.CreateParameter("caneditproject", DbType.Boolean, role.Flags.CanEditProject));
                        cmd5.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                        cmd5.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                        cmd5.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                        cmd5.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                        cmd5.ExecuteNonQuery();
                    }

                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("AddProject() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Inserts the task and its role rows in one transaction, returning false after rollback on
        /// failure. text_n_done always starts at 0, the task's own Id is not used, and the role
        /// rows are linked through currval('tbl_tasks_id_seq').
        /// </summary>
        public bool AddTask(Task task, List<Role> roles)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    var cmd2 = trans.CreateCommand("insert into tbl_tasks (projectid, databaseid, taskdefinitionid, targetlanguageid, text_n_total, text_n_done, taskstate, startdate, duration, finishdate, createuser, createdate, changeuser, changedate) values(:projectid, :databaseid, :taskdefinitionid, :targetlanguageid, :ntotal, 0, :taskstate, :startdate, :duration, :finishdate, :createuser, :createdate, :changeuser, :changedate);");
                    cmd2.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, task.ProjectId));
                    cmd2.Parameters.Add(dbf__.CreateParameter("databaseid", DbType.Guid, task.DatabaseId));
                    cmd2.Parameters.Add(dbf__.CreateParameter("taskdefinitionid", DbType.Guid, task.TaskDefinitionId));
                    cmd2.Parameters.Add(dbf__.CreateParameter("targetlanguageid", DbType.Guid, task.TargetLanguageId));
                    cmd2.Parameters.Add(dbf__.CreateParameter("ntotal", DbType.Int32, task.TextNTotal));
                    cmd2.Parameters.Add(dbf__.CreateParameter("taskstate", DbType.String, task.TaskState.ToString()));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd2.Parameters.Add(dbf__.CreateParameter("startdate", DbType.DateTime, task.StartDate));
                    cmd2.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, task.Duration));
                    cmd2.Parameters.Add(dbf__.CreateParameter("finishdate", DbType.DateTime, task.FinishDate));
                    cmd2.ExecuteNonQuery();
                    foreach (var role in roles) {
                        var cmd3 = trans.CreateCommand("insert into tbl_taskroles (taskid, roleid, translation_r, translation_w, term_r, term_w, tm_r, tm_w, state_r, state_w, createuser, createdate, changeuser, changedate) values(currval('tbl_tasks_id_seq'), :roleid, :transr, :transw, :termr, :termw, :tmr, :tmw, :stater, :statew, :createuser, :createdate, :changeuser, :changedate);");
                        cmd3.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                        cmd3.Parameters.Add(dbf__.CreateParameter("transr", DbType.Boolean, role.Flags.TransR));
                        cmd3.Parameters.Add(dbf__.CreateParameter("transw", DbType.Boolean, role.Flags.TransW));
                        cmd3.Parameters.Add(dbf__.CreateParameter("termr", DbType.Boolean, role.Flags.TermR));
                        cmd3.Parameters.Add(dbf__.CreateParameter("termw", DbType.Boolean, role.Flags.TermW));
                        cmd3.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                        cmd3.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                        cmd3.Parameters.Add(dbf__.CreateParameter("stater", DbType.Boolean, role.Flags.StateR));
                        cmd3.Parameters.Add(dbf__.CreateParameter("statew", DbType.Boolean, role.Flags.StateW));
                        cmd3.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                        cmd3.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                        cmd3.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                        cmd3.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                        cmd3.ExecuteNonQuery();
                    }
                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("AddTask() Exception:" + x.ToString());
                    return false;
                }
            }

        }
        /// <summary>
        /// Creates one task per template task, all starting at the same moment taken once before
        /// the loop, each with the template's duration and the state NotFinished.
        /// </summary>
        public void AddTasksWithTemplate(Guid projectid, Guid templateid, Guid targetlangid, Guid databaseid, Creds cr)
        {
            var list = GetTemplateTasks(templateid);
            var starttime = DateTime.Now;
            foreach (var task in list) {
                var roles = GetTemplateTaskRoles(task.Id);
                // The database lookup and the text count are repeated for every template task.
                var db = GetDatabase(databaseid);
                var newTask = new Task();
                newTask.ProjectId = projectid;
                newTask.TaskDefinitionId = task.TaskDefinitionId;
                newTask.DatabaseId = db.Id;
                newTask.TargetLanguageId = targetlangid;
                newTask.TextNTotal = GetNumberOfTexts(db.DatabasenameInternal, db.ServerPort, cr);
                newTask.TaskState = TaskState.NotFinished;
                newTask.StartDate = starttime;
                newTask.Duration = task.TaskDuration;
                // The result of AddTask is not checked, so tasks already created stay when a later
                // one fails.
                AddTask(newTask, roles);
            }
        }

        /// <summary>
        /// Upserts the given roles' read and write flags for the task, then deletes stored entries
        /// whose role is not in the list, all in one transaction. The stored list includes personal
        /// roles, so a personal role missing from roles is deleted as well.
        /// </summary>
        public bool UpdateTaskRoles(List<Role> roles, Guid taskid)
        {
            var oldroles = GetTaskRoles(taskid, true);
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    foreach (var role in roles) {
                        var cmd = trans.CreateCommand("update tbl_taskroles set (translation_r, translation_w, term_r, term_w, tm_r, tm_w, state_r, state_w, changeuser, changedate) = (:transr, :transw, :termr, :termw, :tmr, :tmw, :stater, :statew, :changeuser, :changedate) where taskid=:taskid and roleid=:roleid;");
                        cmd.Parameters.Add(dbf__.CreateParameter("transr", DbType.Boolean, role.Flags.TransR));
                        cmd.Parameters.Add(dbf__.CreateParameter("transw", DbType.Boolean, role.Flags.TransW));
                        cmd.Parameters.Add(dbf__.CreateParameter("termr", DbType.Boolean, role.Flags.TermR));
                        cmd.Parameters.Add(dbf__.CreateParameter("termw", DbType.Boolean, role.Flags.TermW));
                        cmd.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                        cmd.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                        cmd.Parameters.Add(dbf__.CreateParameter("stater", DbType.Boolean, role.Flags.StateR));
                        cmd.Parameters.Add(dbf__.CreateParameter("statew", DbType.Boolean, role.Flags.StateW));
                        cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                        cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                        cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                        cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                        // An update that touches no row means the role is not on the task yet, so
                        // the same values are inserted with fresh create stamps.
                        if (cmd.ExecuteNonQuery() == 0) {
                            var cmd2 = trans.CreateCommand("insert into tbl_taskroles(taskid, roleid, translation_r, translation_w, term_r, term_w, tm_r, tm_w, state_r, state_w, createuser, createdate, changeuser, changedate) values(:taskid, :roleid, :transr, :transw, :termr, :termw, :tmr, :tmw, :stater, :statew, :createuser, :createdate, :changeuser, :changedate);");
                            cmd2.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                            cmd2.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                            cmd2.Parameters.Add(dbf__.CreateParameter("transr", DbType.Boolean, role.Flags.TransR));
                            cmd2.Parameters.Add(dbf__.CreateParameter("transw", DbType.Boolean, role.Flags.TransW));
                            cmd2.Parameters.Add(dbf__.CreateParameter("termr", DbType.Boolean, role.Flags.TermR));
                            cmd2.Parameters.Add(dbf__.CreateParameter("termw", DbType.Boolean, role.Flags.TermW));
                            cmd2.Parameters.Add(dbf__.CreateParameter("tmr", DbType.Boolean, role.Flags.TmR));
                            cmd2.Parameters.Add(dbf__.CreateParameter("tmw", DbType.Boolean, role.Flags.TmW));
                            cmd2.Parameters.Add(dbf__.CreateParameter("stater", DbType.Boolean, role.Flags.StateR));
                            cmd2.Parameters.Add(dbf__.CreateParameter("statew", DbType.Boolean, role.Flags.StateW));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                            cmd2.ExecuteNonQuery();
                        }
                    }
                    // remove old roles
                    foreach (var role in oldroles) {
                        bool found = false;
                        foreach (var newrole in roles) {
                            if (newrole.Id == role.Id) {
                                found = true;
                                break;
                            }
                        }
                        // Matching is by role id only; an old entry survives when any role in the
                        // new list has its id.
                        if (!found) {
                            var cmd = trans.CreateCommand("delete from tbl_taskroles where taskid=:taskid and roleid=:roleid;");
                            cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                            cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                            cmd.ExecuteNonQuery();
                        }
                    }

                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("UpdateTaskRoles() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Same upsert-then-delete pattern as UpdateTaskRoles, applied to tbl_projectroles with the
        /// four project-level flags. The stored list includes personal roles, so they too are
        /// removed when absent from roles.
        /// </summary>
        public bool UpdateProjectRoles(List<Role> roles, Guid projectid)
        {
            var oldroles = GetProjectRoles(projectid, true);
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    foreach (var role in roles) {
                        var cmd = trans.CreateCommand("update tbl_projectroles set (cancreatetasks, canassigntasks, canseeproject, caneditproject, changeuser, changedate) = (:cancreatetasks, :canassigntasks, :canseeproject, :caneditproject, :changeuser, :changedate) where projectid=:projectid and roleid=:roleid;");
                        cmd.Parameters.Add(dbf__.CreateParameter("cancreatetasks", DbType.Boolean, role.Flags.CanCreateTasks));
                        cmd.Parameters.Add(dbf__.CreateParameter("canassigntasks", DbType.Boolean, role.Flags.CanAssignTasks));
                        cmd.Parameters.Add(dbf__.CreateParameter("canseeproject", DbType.Boolean, role.Flags.CanSeeProject));
                        cmd.Parameters.Add(dbf__.CreateParameter("caneditproject", DbType.Boolean, role.Flags.CanEditProject));
                        cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                        cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                        cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                        cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                        // No row updated means the role is not yet attached to the project, so it
                        // is inserted with these flags.
                        if (cmd.ExecuteNonQuery() == 0) {
                            var cmd2 = trans.CreateCommand("insert into tbl_projectroles(projectid, roleid, cancreatetasks, canassigntasks, canseeproject, caneditproject, createuser, createdate, changeuser, changedate) values(:projectid, :roleid, :cancreatetasks, :canassigntasks, :canseeproject, :caneditproject, :createuser, :createdate, :changeuser, :changedate);");
                            cmd2.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                            cmd2.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                            cmd2.Parameters.Add(dbf__.CreateParameter("cancreatetasks", DbType.Boolean, role.Flags.CanCreateTasks));
                            cmd2.Parameters.Add(dbf__.CreateParameter("canassigntasks", DbType.Boolean, role.Flags.CanAssignTasks));
                            cmd2.Parameters.Add(dbf__.CreateParameter("canseeproject", DbType.Boolean, role.Flags.CanSeeProject));
                            cmd2.Parameters.Add(dbf__.CreateParameter("caneditproject", DbType.Boolean, role.Flags.CanEditProject));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                            cmd2.ExecuteNonQuery();
                        }
                    }
                    // remove old roles
                    foreach (var role in oldroles) {
                        bool found = false;
                        foreach (var newrole in roles) {
                            if (newrole.Id == role.Id) {
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            var cmd = trans.CreateCommand("delete from tbl_projectroles where projectid=:projectid and roleid=:roleid;");
                            cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                            cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, role.Id));
                            cmd.ExecuteNonQuery();
                        }
                    }

                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("UpdateProjectRoles() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Makes the project's database rows match the list: old rows not equal to any entry are
        /// deleted, entries with Guid.Empty are inserted, and existing ones only get their version
        /// text updated when it changed. Old rows are read before the transaction and indexed by
        /// id.
        /// </summary>
        public bool UpdateProjectDatabases(List<Database> databases, Guid projectid)
        {
            var oldDatabases = GetProjectDatabases(projectid);
            var dbsDictionary = new Dictionary<Guid, Database>();
            foreach (var item in oldDatabases) {
                dbsDictionary.Add(item.Id, item);
            }
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    // remove old databases
                    foreach (var oldDatabase in oldDatabases) {
                        bool found = false;
                        foreach (var newDatabase in databases) {
                            // Keeping an old row depends on Database.Equals, not on a plain id
                            // comparison.
                            if (newDatabase.Equals(oldDatabase)) {
                                found = true;
                                break;
                            }
                        }
                        if (!found) {
                            var cmd = trans.CreateCommand("delete from tbl_databases where id=:id;");
                            cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, oldDatabase.Id));
                            cmd.ExecuteNonQuery();
                        }
                    }

                    // For an entry with an id, dbsDictionary[db.Id] throws KeyNotFoundException
                    // when the id is not among this project's old rows, which rolls back the whole
                    // update and returns false.
                    foreach (var db in databases) {
                        // New rows take their project from db.ProjectId, not from the projectid
                        // argument.
                        if (db.Id == Guid.Empty) {
                            var cmd2 = trans.CreateCommand("insert into tbl_databases(projectid, databasename, server, port, version, versiontext, previousversionid, nextversionid, createuser, createdate, changeuser, changedate) values(:prjid, :dbname, :server, :port, :version, :versiontext, :previd, :nextid, :createuser, :createdate, :changeuser, :changedate);");
                            cmd2.Parameters.Add(dbf__.CreateParameter("previd", DbType.Guid, Guid.Empty));
                            cmd2.Parameters.Add(dbf__.CreateParameter("nextid", DbType.Guid, Guid.Empty));
                            cmd2.Parameters.Add(dbf__.CreateParameter("prjid", DbType.Guid, db.ProjectId));
                            cmd2.Parameters.Add(dbf__.CreateParameter("dbname", DbType.String, db.DatabasenameInternal));
                            cmd2.Parameters.Add(dbf__.CreateParameter("server", DbType.String, db.Server));
                            cmd2.Parameters.Add(dbf__.CreateParameter("port", DbType.String, db.Port.ToString()));
                            cmd2.Parameters.Add(dbf__.CreateParameter("version", DbType.Int32, db.Version));
                            cmd2.Parameters.Add(dbf__.CreateParameter("versiontext", DbType.String, db.VersionText));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                            cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                            cmd2.ExecuteNonQuery();
                        } else {
                            // Only allow editing of version text at the moment
                            if (dbsDictionary[db.Id].VersionText != db.VersionText) {
                                var cmd4 = trans.CreateCommand("update tbl_databases set (versiontext,changeuser,changedate) = (:versiontext,:changeuser,:changedate) where id=:id;");
                                cmd4.Parameters.Add(dbf__.CreateParameter("versiontext", DbType.String, db.VersionText));
                                cmd4.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                                cmd4.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                                cmd4.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, db.Id));
                                cmd4.ExecuteNonQuery();
                            }
                        }
                    }
                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("UpdateProjectDatabases() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Loads the project's tasks joined with task definition and target language, ordered by
        /// task step. Start and finish dates may be NULL, duration must be a double, the step
        /// becomes a TaskType and the state text is converted by toTaskState.
        /// </summary>
        public List<Task> GetProjectTasks(Guid projectid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var tasks = new List<Task>();
                var cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where projectid=:projectid order by t2.taskstep;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        DateTime? datetime1;
                        if (reader["startdate"] is DBNull)
                            datetime1 = null;
                        else
                            datetime1 = Convert.ToDateTime(reader["startdate"]);
                        DateTime? datetime2;
                        if (reader["finishdate"] is DBNull)
                            datetime2 = null;
                        else
                            datetime2 = Convert.ToDateTime(reader["finishdate"]);
                        // targetlanguage is the alias added for tbl_languages.language_full and
                        // becomes the task's language name.
                        var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), datetime1, (double)reader["duration"], datetime2);
                        task.ReadUsrDate(reader);
                        tasks.Add(task);
                    }
                }
                return tasks;
            }
        }
        /// <summary>
        /// Same as GetProjectTasks with a caller-chosen order; an empty, null or rejected
        /// expression falls back to ordering by task step.
        /// </summary>
        public List<Task> GetProjectTasks(Guid projectid, string sortExpression)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var tasks = new List<Task>();
                DbCommand cmd;
                if (sortExpression == "" || !IsSafeSortExpression(sortExpression))
                    cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where projectid=:projectid order by t2.taskstep;");
                else
                    cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where projectid=:projectid order by " + sortExpression);
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        DateTime? datetime1;
                        if (reader["startdate"] is DBNull)
                            datetime1 = null;
                        else
                            datetime1 = Convert.ToDateTime(reader["startdate"]);
                        DateTime? datetime2;
                        if (reader["finishdate"] is DBNull)
                            datetime2 = null;
                        else
                            datetime2 = Convert.ToDateTime(reader["finishdate"]);
                        var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), datetime1, (double)reader["duration"], datetime2);
                        task.ReadUsrDate(reader);
                        tasks.Add(task);
                    }
                }
                return tasks;
            }
        }

        /// <summary>
        /// Returns the database row with this id, or null. The port text is converted with
        /// Convert.ToInt32, and the previous and next version ids must be non-null for the Guid
        /// casts.
        /// </summary>
        public Database GetDatabase(Guid databaseid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select * from tbl_databases where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, databaseid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        var db = new Database((Guid)reader["id"], reader["databasename"].ToString(), reader["server"].ToString(), Convert.ToInt32(reader["port"]), (Guid)reader["projectid"], Convert.ToInt32(reader["version"]), reader["versiontext"].ToString(), (Guid)reader["previousversionid"], (Guid)reader["nextversionid"]);
                        db.ReadUsrDate(reader);
                        return db;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Changes only versiontext; unlike UpdateProjectDatabases it leaves changeuser and
        /// changedate as they were.
        /// </summary>
        public void UpdateDatabase(Database db)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_databases set versiontext=:versiontext where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("versiontext", DbType.String, db.VersionText));
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, db.Id));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Builds Database objects from the names of existing translation databases on the server,
        /// not from tbl_databases.
        /// </summary>
        public List<Database> GetDatabases()
        {

            var ret = new List<Database>();
            foreach (var item in GetDatabaseList(EnumTelviniaDBType.All)) {
                if (item.StartsWith("trans_")) {
                    // Each entry gets a fresh random Guid on every call, so ids differ between
                    // calls and match no table row.
                    var db = GetNewDatabase(Guid.NewGuid(), item, ServerPort);
                    ret.Add(db);
                }
            }
            return ret;
        }

        /// <summary>
        /// Derives the version from the name: trans_manual_V3 gives version 3, while trans_manual,
        /// lacking _V and digits at its end, gives version 1. The id and name are kept; project and
        /// version links are left empty.
        /// </summary>
        private Database GetNewDatabase(Guid id, string internaldbname, ServerPort sp)
        {
            if (!Regex.Match(internaldbname, @"_V\d+$").Success && internaldbname.StartsWith("trans_"))
                return new Database(id, internaldbname, ServerPort, Guid.Empty, 1, "", Guid.Empty, Guid.Empty);
            // Group 1 captures the base name and group 2 the digits after the last _V, since (.*)
            // is greedy; trans_a_V1_V2 gives version 2. Only group 2 is used.
            var regex = new Regex("trans_(.*)_V(\\d*)$");
            var match = regex.Match(internaldbname);
            if (match.Groups.Count != 3)
                throw new ArgumentException("Illegal internal database name " + internaldbname);
            return new Database(id, internaldbname, ServerPort, Guid.Empty, Convert.ToInt32(match.Groups[2].Value), "", Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// Creates the translation database for dbname with _V and the version appended, for
        /// example manual at version 2 as manual_V2 under the Translation prefix, and returns an
        /// unsaved Database for it with a Guid.Empty id. Any failure, including ExcDBExists, gives
        /// null.
        /// </summary>
        public Database CreateDatabase(string dbname, int version, string versiontext)
        {
            try {
                CreateDatabase($"{dbname}_V{version}", EnumTelviniaDBType.Translation, false);
            } catch (Exception x) {
                Log("CreateDatabase() Exception:" + x.ToString());
                return null;
            }
            // The returned name writes trans_ out literally, so it names the created database only
            // while the Translation prefix is trans_.
            return new Database(Guid.Empty, $"trans_{dbname}_V{version}", ServerPort, Guid.Empty, version, versiontext, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// Copies by the internal names of the two Database objects.
        /// </summary>
        private void CopyDatabase(Database olddb, Database newdb)
        {
            CopyDatabase(olddb.DatabasenameInternal, newdb.DatabasenameInternal);
        }

        /// <summary>
        /// Clones db, raises the clone's Version by one, copies the PostgreSQL database from db to
        /// the clone's internal name, and clears the clone's Id. Example: version 2 yields a clone
        /// at version 3.
        /// </summary>
        public Database CreateNewDatabaseVersion(Database db)
        {
            var ret = (Database)db.Clone();
            ret.Version++;
            CopyDatabase(db, ret);
            // The empty Id makes UpdateProjectDatabases treat the clone as a new row and insert
            // it.
            ret.Id = Guid.Empty;
            return ret;
        }

        /// <summary>
        /// Removes only the row in tbl_databases; the PostgreSQL database itself stays, and
        /// DeleteDatabase(string) handles that.
        /// </summary>
        public void DeleteDatabase(Database db)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("delete from tbl_databases where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, db.Id));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Counts distinct compressid values in tbl_expand of the given database, connecting with
        /// the passed server and credentials through a factory that is disposed afterwards. Any
        /// error gives 0.
        /// </summary>
        private int GetNumberOfTexts(string dbname, ServerPort sp, Creds crd)
        {
            using (var dbf = DBFacFac.PrvPG(sp, crd, dbname, true))
            try {
                using (var conn = dbf.OpenConnection()) {
                    return conn.GetScalarInt2("select count(distinct compressid) from tbl_expand;");
                }
            } catch (Exception x) {
                Log("GetNumerOfTexts() Exception:" + x.ToString());
                return 0;
            }
        }

        /// <summary>
        /// Lists the project's database rows by id, using the argument as ProjectId instead of
        /// reading that column.
        /// </summary>
        public List<Database> GetProjectDatabases(Guid projectid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Database>();
                var cmd = conn.CreateCommand("select * from tbl_databases where projectid=:projectid order by id;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var db = new Database((Guid)reader["id"], reader["databasename"].ToString(), reader["server"].ToString(), Convert.ToInt32(reader["port"]), projectid, Convert.ToInt32(reader["version"]), reader["versiontext"].ToString(), (Guid)reader["previousversionid"], (Guid)reader["nextversionid"]);
                        db.ReadUsrDate(reader);
                        list.Add(db);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns null when the project already has a row with the same name, server, port and
        /// version. Otherwise it inserts a row with a Guid made here, writes that Guid into db.Id
        /// and returns the same object. Check and insert are separate statements without a
        /// transaction.
        /// </summary>
        public Database AddDatabaseToProject(Database db)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd1 = conn.CreateCommand("select count(id) from tbl_databases where projectid=:prjid and databasename=:dbname and server=:server and port=:port and version=:version;");
                cmd1.Parameters.Add(dbf__.CreateParameter("prjid", DbType.Guid, db.ProjectId));
                cmd1.Parameters.Add(dbf__.CreateParameter("dbname", DbType.String, db.DatabasenameInternal));
                cmd1.Parameters.Add(dbf__.CreateParameter("server", DbType.String, db.Server));
                cmd1.Parameters.Add(dbf__.CreateParameter("port", DbType.String, db.Port.ToString()));
                cmd1.Parameters.Add(dbf__.CreateParameter("version", DbType.Int32, db.Version));
                if (Convert.ToInt32(cmd1.ExecuteScalar()) > 0)
                    return null;

                var cmd2 = conn.CreateCommand("insert into tbl_databases(id, projectid, databasename, server, port, version, versiontext, previousversionid, nextversionid, createuser, createdate, changeuser, changedate)values (:id, :prjid, :dbname, :server, :port, :version, :versiontext, :previd, :nextid, :createuser, :createdate, :changeuser, :changedate);");
                var newdbid = Guid.NewGuid();
                cmd2.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, newdbid));
                cmd2.Parameters.Add(dbf__.CreateParameter("prjid", DbType.Guid, db.ProjectId));
                cmd2.Parameters.Add(dbf__.CreateParameter("dbname", DbType.String, db.DatabasenameInternal));
                cmd2.Parameters.Add(dbf__.CreateParameter("server", DbType.String, db.Server));
                cmd2.Parameters.Add(dbf__.CreateParameter("port", DbType.String, db.Port.ToString()));
                cmd2.Parameters.Add(dbf__.CreateParameter("version", DbType.Int32, db.Version));
                cmd2.Parameters.Add(dbf__.CreateParameter("versiontext", DbType.String, db.VersionText));
                cmd2.Parameters.Add(dbf__.CreateParameter("previd", DbType.Guid, db.PreviousVersionId));
                cmd2.Parameters.Add(dbf__.CreateParameter("nextid", DbType.Guid, db.NextVersionId));
                cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd2.ExecuteNonQuery();
                db.Id = newdbid;
                return db;
            }
        }

        /// <summary>
        /// Loads one task with its definition and target language name, or null when no task has
        /// this id.
        /// </summary>
        public Task GetTask(Guid taskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where t1.id=:taskid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        DateTime? datetime1;
                        if (reader["startdate"] is DBNull)
                            datetime1 = null;
                        else
                            datetime1 = Convert.ToDateTime(reader["startdate"]);
                        DateTime? datetime2;
                        if (reader["finishdate"] is DBNull)
                            datetime2 = null;
                        else
                            datetime2 = Convert.ToDateTime(reader["finishdate"]);
                        var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), datetime1, (double)reader["duration"], datetime2);
                        task.ReadUsrDate(reader);
                        return task;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the task that precedes this one in step order for the same database and target
        /// language, or null.
        /// </summary>
        public Task GetPreviousTask(Guid taskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                // The inner subqueries find this task's step and then the largest taskstep below
                // it among tbl_tasks; the outer filter keeps rows at exactly that step with this
                // task's database and target language. Example: with steps 1, 2 and 4 present, the
                // task at step 4 yields the one at step 2.
                var cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where t2.taskstep=(select max(taskstep) from tbl_tasks t5 left join tbl_taskdefinitions t6 on t6.id=t5.taskdefinitionid where taskstep<(select taskstep from tbl_tasks left join tbl_taskdefinitions on tbl_taskdefinitions.id=taskdefinitionid where tbl_tasks.id=:id)) and t1.databaseid=(select databaseid from tbl_tasks where id=:id) and t1.targetlanguageid=(select targetlanguageid from tbl_tasks where id=:id);");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    // HasRows covers the case of no predecessor; when several tasks share the
                    // step, the first row read is returned.
                    if (!reader.HasRows)
                        return null;
                    reader.Read();
                    DateTime? starttime;
                    if (reader["startdate"] is DBNull)
                        starttime = null;
                    else
                        starttime = Convert.ToDateTime(reader["startdate"]);
                    DateTime? finishtime;
                    if (reader["finishdate"] is DBNull)
                        finishtime = null;
                    else
                        finishtime = Convert.ToDateTime(reader["finishdate"]);
                    var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), starttime, (double)reader["duration"], finishtime);
                    task.ReadUsrDate(reader);
                    return task;
                }
            }
        }

        /// <summary>
        /// Mirror of GetPreviousTask: the smallest taskstep above this task's step, restricted to
        /// the same database and target language, or null.
        /// </summary>
        public Task GetNextTask(Guid taskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id where t2.taskstep=(select min(taskstep) from tbl_tasks t5 left join tbl_taskdefinitions t6 on t6.id=t5.taskdefinitionid where taskstep>(select taskstep from tbl_tasks left join tbl_taskdefinitions on tbl_taskdefinitions.id=taskdefinitionid where tbl_tasks.id=:id)) and t1.databaseid=(select databaseid from tbl_tasks where id=:id) and t1.targetlanguageid=(select targetlanguageid from tbl_tasks where id=:id);");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    // Null when no later step exists; otherwise the first matching row is
                    // returned.
                    if (!reader.HasRows)
                        return null;
                    reader.Read();
                    DateTime? starttime;
                    if (reader["startdate"] is DBNull)
                        starttime = null;
                    else
                        starttime = Convert.ToDateTime(reader["startdate"]);
                    DateTime? finishtime;
                    if (reader["finishdate"] is DBNull)
                        finishtime = null;
                    else
                        finishtime = Convert.ToDateTime(reader["finishdate"]);
                    var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), starttime, (double)reader["duration"], finishtime);
                    task.ReadUsrDate(reader);
                    return task;
                }
            }
        }

        /// <summary>
        /// Sets the task's state in a transaction and, when openfollowingtasks is true, reopens
        /// every later task in the chain that is Finished; tasks in other states are passed over
        /// unchanged. A failure is rethrown after rollback, unlike the methods here that return
        /// false.
        /// </summary>
        public void UpdateTaskState(Guid taskid, TaskState newstate, bool openfollowingtasks)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    UpdateTaskStateInternal(taskid, newstate, trans);
                    if (openfollowingtasks) {
                        // The chain is read through GetTask and GetNextTask on separate
                        // connections outside the transaction, so it reflects committed data; the
                        // walk ends when GetNextTask returns null.
                        var t = GetTask(taskid);
                        while ((t = GetNextTask(t.Id)) != null) {
                            if (t.TaskState == TaskState.Finished)
                                UpdateTaskStateInternal(t.Id, TaskState.NotFinished, trans);
                        }
                    }
                    trans.Commit();
                    return;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("UpdateTaskState failed: " + x.ToString());
                    throw;
                }
            }
        }

        /// <summary>
        /// Only a change to Finished writes finishdate, set to now; any other state leaves the
        /// stored finish date as it was, so a reopened task keeps its old finish date. The state is
        /// stored as the enum name.
        /// </summary>
        private void UpdateTaskStateInternal(Guid taskid, TaskState newstate, DbTransaction action)
        {
            DbCommand cmd;
            if (newstate != TaskState.Finished) {
                cmd = action.CreateCommand("update tbl_tasks set (taskstate, changeuser, changedate)=(:taskstate, :changeuser, :changedate) where id=:id;");
            } else {
                cmd = action.CreateCommand("update tbl_tasks set (taskstate, finishdate, changeuser, changedate)=(:taskstate, :finishdate, :changeuser, :changedate) where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("finishdate", DbType.DateTime, DateTime.Now));
            }
            cmd.Parameters.Add(dbf__.CreateParameter("taskstate", DbType.String, newstate.ToString()));
            cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
            cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
            cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, taskid));
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Lists tasks of all projects; the default order is project, database name and task step.
        /// The sorted variant also joins tbl_projects as t6, so an accepted expression may name
        /// columns of t1 through t6.
        /// </summary>
        public List<Task> GetTasks(string sortExpression)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var tasks = new List<Task>();
                DbCommand cmd;
                if (sortExpression == "" || !IsSafeSortExpression(sortExpression))
                    cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id left join tbl_databases t5 on t1.databaseid=t5.id order by t1.projectid,t5.databasename,t2.taskstep;");
                else
                    cmd = conn.CreateCommand("select *, t4.language_full as targetlanguage from tbl_tasks t1 left join tbl_taskdefinitions t2 on t1.taskdefinitionid=t2.id left join tbl_languages t4 on t1.targetlanguageid=t4.id left join tbl_databases t5 on t1.databaseid=t5.id left join tbl_projects t6 on t1.projectid=t6.id order by " + sortExpression);
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        DateTime? datetime1;
                        if (reader["startdate"] is DBNull)
                            datetime1 = null;
                        else
                            datetime1 = Convert.ToDateTime(reader["startdate"]);
                        DateTime? datetime2;
                        if (reader["finishdate"] is DBNull)
                            datetime2 = null;
                        else
                            datetime2 = Convert.ToDateTime(reader["finishdate"]);
                        var task = new Task((Guid)reader["id"], (Guid)reader["projectid"], (Guid)reader["databaseid"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]), (Guid)reader["targetlanguageid"], reader["targetlanguage"].ToString(), Convert.ToInt32(reader["text_n_total"]), Convert.ToInt32(reader["text_n_done"]), (reader["taskstate"]).toTaskState(), datetime1, (double)reader["duration"], datetime2);
                        task.ReadUsrDate(reader);
                        tasks.Add(task);
                    }
                }
                return tasks;
            }
        }

        /// <summary>
        /// Counts the project's tasks, or with onlyfinished only those whose state text equals the
        /// name of TaskState.Finished, the same form UpdateTaskStateInternal stores.
        /// </summary>
        public int GetNumberOfTasks(Guid projectid, bool onlyfinished)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                DbCommand cmd;
                if (onlyfinished)
                    cmd = conn.CreateCommand($"select count(*) from tbl_tasks where projectid=:projectid and taskstate='{TaskState.Finished.ToString()}';");
                else
                    cmd = conn.CreateCommand("select count(*) from tbl_tasks where projectid=:projectid;");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Lists all task definitions by id; taskstep is converted to TaskType by its number.
        /// </summary>
        public List<TaskDefinition> GetTaskDefinitions()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<TaskDefinition>();
                using (var reader = conn.CreateCommand("select * from tbl_taskdefinitions order by id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var taskdef = new TaskDefinition((Guid)reader["id"], reader["taskname"].ToString(), reader["taskdescription"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]));
                        taskdef.ReadUsrDate(reader);
                        list.Add(taskdef);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Loads one task definition, or null when the id has no row.
        /// </summary>
        public TaskDefinition GetTaskDefinition(Guid id)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select * from tbl_taskdefinitions where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, id));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        var taskdef = new TaskDefinition((Guid)reader["id"], reader["taskname"].ToString(), reader["taskdescription"].ToString(), (TaskType)Convert.ToInt32(reader["taskstep"]));
                        taskdef.ReadUsrDate(reader);
                        return taskdef;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Lists all templates ordered by id.
        /// </summary>
        public List<Template> GetTemplates()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Template>();
                using (var reader = conn.CreateCommand("select * from tbl_templates order by id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var template = new Template((Guid)reader["id"], reader["templatename"].ToString(), reader["templatedescription"].ToString());
                        template.ReadUsrDate(reader);
                        list.Add(template);
                    }
                }
                return list;
            }
        }
        public List<TemplateTask> GetTemplateTasks(Guid templateid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<TemplateTask>();
                var cmd = conn.CreateCommand("select *,tbl_taskdefinitions.taskname from tbl_templatetasks left join tbl_taskdefinitions on tbl_templatetasks.taskdefinitionid=tbl_taskdefinitions.id where tbl_templatetasks.templateid=:id order by tbl_taskdefinitions.taskstep;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, templateid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var task = new TemplateTask((Guid)reader["id"], (Guid)reader["taskdefinitionid"], reader["taskname"].ToString(), Convert.ToDouble(reader["taskduration"]));
                        task.ReadUsrDate(reader);
                        list.Add(task);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns the non-personal roles linked to the template task, with read and write flags
        /// read by FromReaderRW from the combined row of tbl_roles and tbl_templatetaskroles.
        /// AddProject copies these flags into new task roles.
        /// </summary>
        public List<Role> GetTemplateTaskRoles(Guid templatetaskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Role>();
                var cmd = conn.CreateCommand(@"select tbl_roles.*,tbl_templatetaskroles.* from tbl_templatetaskroles, tbl_roles   where tbl_templatetaskroles.templatetaskid=:templatetaskid   and tbl_templatetaskroles.roleid=tbl_roles.id  and not tbl_roles.rolename like '$%';");
                cmd.Parameters.Add(dbf__.CreateParameter("templatetaskid", DbType.Guid, templatetaskid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["id"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.Flags.FromReaderRW(reader);
                        role.ReadUsrDate(reader);
                        list.Add(role);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Returns false when the link already exists; otherwise inserts it with only ids and
        /// stamps, so its flag columns receive whatever the table supplies.
        /// </summary>
        public bool AddTemplateTaskRole(Guid templatetaskid, Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select exists(select 1 from tbl_templatetaskroles where templatetaskid=:taskid and roleid=:roleid);");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, templatetaskid));
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                if (!Convert.ToBoolean(cmd.ExecuteScalar())) {
                    var cmd2 = conn.CreateCommand("insert into tbl_templatetaskroles(templatetaskid, roleid, createuser, createdate, changeuser, changedate) values(:taskid, :roleid, :createuser, :createdate, :changeuser, :changedate);");
                    cmd2.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, templatetaskid));
                    cmd2.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                    cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                    cmd2.ExecuteNonQuery();
                    return true;
                } else
                    return false;
            }
        }
        /// <summary>
        /// Removes the link between one template task and one role; nothing happens when none
        /// exists.
        /// </summary>
        public void DeleteTemplateTaskRole(Guid templatetaskid, Guid roleid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("delete from tbl_templatetaskroles where templatetaskid=:taskid and roleid=:roleid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, templatetaskid));
                cmd.Parameters.Add(dbf__.CreateParameter("roleid", DbType.Guid, roleid));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a template without checking for an existing name; always true unless the insert
        /// throws.
        /// </summary>
        public bool CreateTemplate(string name, string description)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("insert into tbl_templates(templatename, templatedescription, createuser, createdate, changeuser, changedate) values (:name, :desc, :createuser, :createdate, :changeuser, :changedate);");
                cmd.Parameters.Add(dbf__.CreateParameter("name", DbType.String, name));
                cmd.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, description));
                cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Each task definition may appear once per template; a second attempt returns false
        /// without writing.
        /// </summary>
        public bool CreateTemplateTask(Guid templateid, Guid taskdefinitionid, double duration)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select count(*) from tbl_templatetasks where templateid=:templateid and taskdefinitionid=:taskid;");
                cmd.Parameters.Add(dbf__.CreateParameter("templateid", DbType.Guid, templateid));
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskdefinitionid));
                if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                    return false;
                var cmd2 = conn.CreateCommand("insert into tbl_templatetasks(templateid, taskdefinitionid, taskduration, createuser, createdate, changeuser, changedate) values(:templateid, :taskid, :duration, :createuser, :createdate, :changeuser, :changedate);");
                cmd2.Parameters.Add(dbf__.CreateParameter("templateid", DbType.Guid, templateid));
                cmd2.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskdefinitionid));
                cmd2.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, duration));
                cmd2.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd2.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd2.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd2.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd2.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Writes name, description and change stamps by id; always true unless the statement
        /// throws.
        /// </summary>
        public bool UpdateTemplate(Template template)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_templates set(templatename, templatedescription, changeuser, changedate) = (:name, :desc, :changeuser, :changedate) where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("name", DbType.String, template.Name));
                cmd.Parameters.Add(dbf__.CreateParameter("desc", DbType.String, template.Description));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, template.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Writes task definition and duration by id; always true unless the statement throws.
        /// </summary>
        public bool UpdateTemplateTask(TemplateTask task)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_templatetasks set(taskdefinitionid, taskduration, changeuser, changedate) = (:taskid, :duration, :changeuser, :changedate) where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, task.TaskDefinitionId));
                cmd.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, task.TaskDuration));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, task.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Deletes child rows before parents in one transaction: first the role links of the
        /// template's tasks, through a delete joined with tbl_templatetasks, then the template
        /// tasks, then the template itself.
        /// </summary>
        public bool DeleteTemplate(Template template)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    var cmd = trans.CreateCommand("delete from tbl_templatetaskroles using tbl_templatetasks " +
                        " where templatetaskid=tbl_templatetasks.id and tbl_templatetasks.templateid=:id;" +
                        "delete from tbl_templatetasks where templateid=:id;" +
                        "delete from tbl_templates where id=:id;");
                    cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, template.Id));
                    cmd.ExecuteNonQuery();
                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("DeleteTemplate() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        /// <summary>
        /// Removes the task's role links and then the task, as two statements in one command
        /// without an explicit transaction; always true unless it throws.
        /// </summary>
        public bool DeleteTemplateTask(TemplateTask task)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("delete from tbl_templatetaskroles where templatetaskid=:id;delete from tbl_templatetasks where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, task.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Lists all languages ordered by id.
        /// </summary>
        public List<Language> GetLanguages()
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Language>();
                using (var reader = conn.CreateCommand("select * from tbl_languages order by id;").ExecuteReader()) {
                    while (reader.Read()) {
                        var lang = new Language((Guid)reader["id"], reader["language_iso"].ToString(), reader["language_full"].ToString());
                        lang.ReadUsrDate(reader);
                        list.Add(lang);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// Loads one language, or null when the id has no row.
        /// </summary>
        public Language GetLanguage(Guid langid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select * from tbl_languages where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, langid));
                using (var reader = cmd.ExecuteReader()) {
                    if (reader.Read()) {
                        var lang = new Language((Guid)reader["id"], reader["language_iso"].ToString(), reader["language_full"].ToString());
                        lang.ReadUsrDate(reader);
                        return lang;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Deletes only the tbl_languages row with this id.
        /// </summary>
        public void DeleteLanguage(Language lang)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("delete from tbl_languages where id=:id;");
                cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, lang.Id));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts a language with stamps; the new row's id is not read back into the Language
        /// object.
        /// </summary>
        public void AddLanguage(Language language)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("insert into tbl_languages(language_iso, language_full, createuser, createdate, changeuser, changedate) values(:langiso, :langfull, :createuser, :createdate, :changeuser, :changedate);");
                cmd.Parameters.Add(dbf__.CreateParameter("langiso", DbType.String, language.LanguageISO));
                cmd.Parameters.Add(dbf__.CreateParameter("langfull", DbType.String, language.LanguageFull));
                cmd.Parameters.Add(dbf__.CreateParameter("createuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("createdate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Overwrites every stored task column from the object, including state, counters and both
        /// dates; always true unless the statement throws.
        /// </summary>
        public bool UpdateTask(Task task)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_tasks set (taskdefinitionid, targetlanguageid, databaseid, taskstate, text_n_total, text_n_done, startdate, duration, finishdate, changeuser, changedate) = (:taskdefinitionid, :tgtlangid, :dbid, :taskstate, :text_n_total, :text_n_done, :startdate, :duration, :finishdate, :changeuser, :changedate) where id=:taskid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskdefinitionid", DbType.Guid, task.TaskDefinitionId));
                cmd.Parameters.Add(dbf__.CreateParameter("tgtlangid", DbType.Guid, task.TargetLanguageId));
                cmd.Parameters.Add(dbf__.CreateParameter("dbid", DbType.Guid, task.DatabaseId));
                cmd.Parameters.Add(dbf__.CreateParameter("taskstate", DbType.String, task.TaskState.ToString()));
                cmd.Parameters.Add(dbf__.CreateParameter("text_n_total", DbType.Int32, task.TextNTotal));
                cmd.Parameters.Add(dbf__.CreateParameter("text_n_done", DbType.Int32, task.TextNDone));
                cmd.Parameters.Add(dbf__.CreateParameter("startdate", DbType.DateTime, task.StartDate));
                cmd.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, task.Duration));
                cmd.Parameters.Add(dbf__.CreateParameter("finishdate", DbType.DateTime, task.FinishDate));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, task.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Overwrites only task definition, target language, database and duration, leaving state,
        /// counters and dates untouched, so an edit can be saved without resetting progress.
        /// </summary>
        public bool UpdateTaskEditsOnly(Task task)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("update tbl_tasks set (taskdefinitionid, targetlanguageid, databaseid, duration, changeuser, changedate) = (:taskdefinitionid, :tgtlangid, :databaseid, :duration, :changeuser, :changedate) where id=:taskid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskdefinitionid", DbType.Guid, task.TaskDefinitionId));
                cmd.Parameters.Add(dbf__.CreateParameter("tgtlangid", DbType.Guid, task.TargetLanguageId));
                cmd.Parameters.Add(dbf__.CreateParameter("databaseid", DbType.Guid, task.DatabaseId));
                cmd.Parameters.Add(dbf__.CreateParameter("duration", DbType.Double, task.Duration));
                cmd.Parameters.Add(dbf__.CreateParameter("changeuser", DbType.String, Creds.un));
                cmd.Parameters.Add(dbf__.CreateParameter("changedate", DbType.DateTime, DateTime.Now));
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, task.Id));
                cmd.ExecuteNonQuery();
                return true;
            }
        }

        /// <summary>
        /// Deletes the project row and the task, database and project-role rows that refer to it,
        /// in one transaction; false after rollback on failure.
        /// </summary>
        public bool DeleteProject(Project project)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    var cmd = trans.CreateCommand("delete from tbl_projects where id=:id;" +
                        "delete from tbl_tasks where projectid=:id;" +
                        "delete from tbl_databases where projectid=:id;" +
                        "delete from tbl_projectroles where projectid=:id;");
                    cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, project.Id));
                    cmd.ExecuteNonQuery();
                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("DeleteProject() Exception:" + x.ToString());
                    return false;
                }
            }
        }
        /// <summary>
        /// Deletes the task and its role rows in one transaction; false after rollback on failure.
        /// </summary>
        public bool DeleteTask(Task task)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var trans = conn.BeginTransaction();
                try {
                    var cmd = trans.CreateCommand("delete from tbl_tasks where id=:id;delete from tbl_taskroles where taskid=:id;");
                    cmd.Parameters.Add(dbf__.CreateParameter("id", DbType.Guid, task.Id));
                    cmd.ExecuteNonQuery();
                    trans.Commit();
                    return true;
                } catch (Exception x) {
                    trans.Rollback();
                    Log("DeleteTask() Exception:" + x.ToString());
                    return false;
                }
            }
        }

        public List<Role> GetTaskRoles(Guid taskid)
        {
            // Leaves personal roles out.
            return GetTaskRoles(taskid, false);
        }

        /// <summary>
        /// Returns the roles on the task with their read and write flags, ordered by role id;
        /// personal roles are included only when includeuserroles is true and then keep their $
        /// prefix.
        /// </summary>
        public List<Role> GetTaskRoles(Guid taskid, bool includeuserroles)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Role>();
                DbCommand cmd;
                if (includeuserroles)
                    cmd = conn.CreateCommand("select * from tbl_taskroles t1 left join tbl_roles t2 on t2.id=t1.roleid where t1.taskid=:taskid order by t1.roleid;");
                else
                    cmd = conn.CreateCommand("select * from tbl_taskroles t1 left join tbl_roles t2 on t2.id=t1.roleid where t1.taskid=:taskid and not t2.rolename like '$%' order by t1.roleid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        // The role id is read from t1.roleid because select * returns an id column
                        // from both tables.
                        var role = new Role((Guid)reader["roleid"], reader["rolename"].ToString(), reader["description"].ToString());
                        role.TaskId = taskid;
                        role.Flags.FromReaderRW(reader);
                        role.ReadUsrDate(reader);
                        list.Add(role);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// True when any role the user holds, personal or assigned, or any ancestor of such a role
        /// is on the task; the user named admin is always assigned. The userid must exist, because
        /// the loaded user is used without a null check.
        /// </summary>
        public bool IsUserAssignedToTask(Guid userid, Guid taskid)
        {
            if (GetUser(userid).UserName == "admin")
                return true;
            // get user roles and task roles
            var userRoles = GetRolesForUserAll(userid);
            var taskRoles = GetTaskRoles(taskid, true);
            foreach (var role in userRoles) {
                var current = role;
                // Each role is followed up its base-role chain; the walk ends when GetRole finds
                // no row, which happens at a root role whose BaseRoleId is Guid.Empty. Example:
                // the user holds C, based on B, and the task lists B; C does not match, B does, so
                // the result is true.
                while (current != null) {
                    if (IsInRoleList(current, taskRoles))
                        return true;
                    current = GetRole(current.BaseRoleId, Guid.Empty, Guid.Empty);
                }
            }
            return false;
        }

        /// <summary>
        /// Compares by id only, so role objects loaded in different contexts still match.
        /// </summary>
        private bool IsInRoleList(Role role, List<Role> roles)
        {
            foreach (var item in roles) {
                if (role.Id == item.Id)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns only the personal roles on the task, with the $ removed, TaskId set and read and
        /// write flags from the task row.
        /// </summary>
        public List<Role> GetTaskUsers(Guid taskid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var list = new List<Role>();
                var cmd = conn.CreateCommand("select * from tbl_taskroles t1 left join tbl_roles t2 on t2.id=t1.roleid where t1.taskid=:taskid and t2.rolename like '$%' order by t1.roleid;");
                cmd.Parameters.Add(dbf__.CreateParameter("taskid", DbType.Guid, taskid));
                using (var reader = cmd.ExecuteReader()) {
                    while (reader.Read()) {
                        var role = new Role((Guid)reader["roleid"], reader["rolename"].ToString().Remove(0, 1), reader["description"].ToString());
                        role.TaskId = taskid;
                        role.Flags.FromReaderRW(reader);
                        role.ReadUsrDate(reader);
                        list.Add(role);
                    }
                }
                return list;
            }
        }

        /// <summary>
        /// True when at least one task of the project uses this database.
        /// </summary>
        public bool HasProjectTasksDatabase(Guid projectid, Guid dbid)
        {
            using (DbConnection conn = dbf__.OpenConnection()) {
                var cmd = conn.CreateCommand("select exists (select 1 from tbl_tasks where projectid=:projectid and databaseid=:dbid);");
                cmd.Parameters.Add(dbf__.CreateParameter("projectid", DbType.Guid, projectid));
                cmd.Parameters.Add(dbf__.CreateParameter("dbid", DbType.Guid, dbid));
                return Convert.ToBoolean(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// An empty string gives null; anything else goes to Convert.ToDateTime(string), which
        /// parses with the current culture, returns DateTime.MinValue for null and throws
        /// FormatException for text it cannot parse.
        /// </summary>
        public static DateTime? ConvertToInvariantDateTime(string dt)
        {
            if (dt == "")
                return null;
            return Convert.ToDateTime(dt);
        }
        /// <summary>
        /// Turns DBNull into null so a missing flag stays distinguishable from false.
        /// </summary>
        private static bool? ConvertToBoolean(object value)
        {
            if (value is DBNull)
                return null;
            return Convert.ToBoolean(value);
        }

        /// <summary>
        /// Treats an unset flag as not allowed; only an explicit true allows.
        /// </summary>
        public static bool IsAllowed(bool? b)
        {
            if (b == null)
                return false;
            return b.Value;
        }

        /// <summary>
        /// Maps each task state to a fixed display text, with a separate fallback text for any
        /// value not listed.
        /// </summary>
        public string GetStatusText(TaskState taskstate)
        {
            switch (taskstate) {
                case TaskState.Finished: return "Abgeschlossen";
                case TaskState.NotFinished: return "Offen";
                case TaskState.Problem: return "Frage";
                case TaskState.ProblemSolved: return "Frage beantwortet";
                default: return "unbekannt";
            }
        }

    }
}
