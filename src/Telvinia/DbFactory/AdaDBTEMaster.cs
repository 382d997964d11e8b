/*
 * Creates and maintains the PostgreSQL permission database "TEMaster": the database itself, a
 * uuid_generate_v4 function, its tables, and rows for roles and users together with matching
 * server login roles. The table DDL lives in string constants, which CreTbls runs in one
 * transaction in dependency order. Most operations form overload chains. A DBAccess overload gets
 * a factory for a named database through DBFacFac.PrvPG. A factory overload opens a connection and
 * transaction. A transaction overload issues the SQL, so several steps can share one commit. Names
 * and passwords spliced into server commands pass through QuoteIdent and QuoteLit.
 */
using System;
using System.Data;
using System.Data.Common;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;

namespace Telvinia.DbFactory {
    /// <summary>
    /// Berechtigungsverwaltung der TEMaster Datenbank
    /// </summary>
    public class AdaDBTEMaster : Adabase {
        private AdaDBTEMaster() { }

        /// <summary>
        /// Because the constructor is private, this is the only instance callers can reach.
        /// </summary>
        public static readonly AdaDBTEMaster I = new AdaDBTEMaster();

        #region Constants

        /// <summary>
        /// The baseroleid column points back into the same table. Deleting a base role sets that
        /// reference to NULL in derived roles rather than deleting them.
        /// </summary>
        public const string ctRoles = @"
CREATE TABLE public.tbl_roles(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  rolename text NOT NULL,
  description text,
  baseroleid uuid,
  isadmin boolean,
  canseeprojects boolean,
  cancreateprojects boolean,
  canadminroles boolean,
  canadminusers boolean,
  canseeothertasks boolean,
  default_canseeproject boolean,
  default_cancreatetasks boolean,
  default_canassigntasks boolean,
  default_caneditproject boolean,
  default_translation_r boolean,
  default_translation_w boolean,
  default_term_r boolean,
  default_term_w boolean,
  default_tm_r boolean,
  default_tm_w boolean,
  default_state_r boolean,
  default_state_w boolean,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_roles_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_roles_baseroleid_fkey FOREIGN KEY (baseroleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE SET NULL
)";

        /// <summary>
        /// Every user must reference a role through userroleid. Deleting that role cascades and
        /// deletes the user. Because username is unique, inserting an existing name fails in the
        /// database.
        /// </summary>
        public const string ctUsers = @"
CREATE TABLE tbl_users(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  username text NOT NULL,
  fullname text,
  additionalinfo text,
  userroleid uuid NOT NULL,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_users_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_users_userroleid_fkey FOREIGN KEY (userroleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_users_username_key UNIQUE (username)
)";

        /// <summary>
        /// This links users to roles, and deleting either side removes the link. It references both
        /// tbl_roles and tbl_users, so CreTbls runs it after both.
        /// </summary>
        public const string ctUserRoles = @"CREATE TABLE public.tbl_userroles(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  userid uuid NOT NULL,
  roleid uuid NOT NULL,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_userroles_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_userroles_roleid_fkey FOREIGN KEY (roleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_userroles_userid_fkey FOREIGN KEY (userid)
      REFERENCES public.tbl_users (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE
)";

        /// <summary>
        /// Projects and tasks reference languages with NO ACTION, so a language still in use cannot
        /// be deleted.
        /// </summary>
        public const string ctLng = @"
CREATE TABLE public.tbl_languages
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  language_iso text NOT NULL,
  language_full text NOT NULL,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_languages_pkey PRIMARY KEY (id)
)";

        /// <summary>
        /// databasetemplate refers to another row of the same table and becomes NULL when that row
        /// is deleted. Unlike the other constants, this text holds several statements: besides the
        /// table, it sets the owner and grants SELECT to PUBLIC, that is, to every role.
        /// </summary>
        public const string ctDBs = @"
CREATE TABLE public.tbl_databases
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  databasename text NOT NULL,
  databasetemplate uuid,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_databases_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_databases_previousversionid_fkey FOREIGN KEY (databasetemplate)
      REFERENCES public.tbl_databases (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE SET NULL,
  CONSTRAINT tbl_databases_unique_databasename UNIQUE (databasename)
)
WITH (
  OIDS=FALSE
);
ALTER TABLE public.tbl_databases
  OWNER TO postgres;
GRANT ALL ON TABLE public.tbl_databases TO postgres;
GRANT SELECT ON TABLE public.tbl_databases TO public;
";

        public const string ctTaskDefs = @"
CREATE TABLE public.tbl_taskdefinitions
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  taskname text NOT NULL,
  taskdescription text,
  taskstep integer NOT NULL,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_taskdefinitions_pkey PRIMARY KEY (id)
)";

        /// <summary>
        /// Tasks reference projects, task definitions, languages and databases. Only deleting the
        /// project cascades; the other three block deletion while a task refers to them. So ctPrjs,
        /// ctTaskDefs, ctLng and ctDBs must run before this statement.
        /// </summary>
        public const string ctTasks = @"
CREATE TABLE public.tbl_tasks
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  projectid uuid NOT NULL,
  taskdefinitionid uuid NOT NULL,
  targetlanguageid uuid NOT NULL,
  databaseid uuid NOT NULL,
  text_n_total integer DEFAULT 0,
  text_n_done integer DEFAULT 0,
  taskstate text NOT NULL,
  startdate timestamp with time zone,
  duration double precision,
  finishdate timestamp with time zone,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_tasks_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_tasks_databaseid_fkey FOREIGN KEY (databaseid)
      REFERENCES public.tbl_databases (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE NO ACTION,
  CONSTRAINT tbl_tasks_projectid_fkey FOREIGN KEY (projectid)
      REFERENCES public.tbl_projects (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_tasks_targetlanguageid_fkey FOREIGN KEY (targetlanguageid)
      REFERENCES public.tbl_languages (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE NO ACTION,
  CONSTRAINT tbl_tasks_taskdefinitionid_fkey FOREIGN KEY (taskdefinitionid)
      REFERENCES public.tbl_taskdefinitions (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE NO ACTION
)";

        /// <summary>
        /// Holds read and write rights per task and role. A row is removed when either its task or
        /// its role is deleted.
        /// </summary>
        public const string ctTaskRoles = @"
CREATE TABLE public.tbl_taskroles
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  taskid uuid NOT NULL,
  roleid uuid NOT NULL,
  translation_r boolean,
  translation_w boolean,
  term_r boolean,
  term_w boolean,
  tm_r boolean,
  tm_w boolean,
  state_r boolean,
  state_w boolean,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_taskroles_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_taskroles_roleid_fkey FOREIGN KEY (roleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_taskroles_taskid_fkey FOREIGN KEY (taskid)
      REFERENCES public.tbl_tasks (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE
)";

        /// <summary>
        /// startdate is required, and the source language must already exist in tbl_languages.
        /// </summary>
        public const string ctPrjs = @"
CREATE TABLE public.tbl_projects
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  projectname text NOT NULL,
  sourcelanguageid uuid NOT NULL,
  startdate timestamp with time zone NOT NULL,
  starttimehour smallint,
  starttimeminute smallint,
  duration double precision,
  finishdate timestamp with time zone,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_projects_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_projects_sourcelanguageid_fkey FOREIGN KEY (sourcelanguageid)
      REFERENCES public.tbl_languages (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE NO ACTION
)";

        /// <summary>
        /// Holds per-project rights for a role. A row is removed when either its project or its
        /// role is deleted.
        /// </summary>
        public const string ctPrjRoles = @"
CREATE TABLE public.tbl_projectroles(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  projectid uuid NOT NULL,
  roleid uuid NOT NULL,
  canseeproject boolean,
  cancreatetasks boolean,
  canassigntasks boolean,
  caneditproject boolean,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_projectroles_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_projectroles_projectid_fkey FOREIGN KEY (projectid)
      REFERENCES public.tbl_projects (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_projectroles_roleid_fkey FOREIGN KEY (roleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE
)";

        public const string ctUsrRoles = @"
CREATE TABLE public.tbl_userroles
(
  id uuid NOT NULL DEFAULT uuid_generate_v4(),
  userid uuid NOT NULL,
  roleid uuid NOT NULL,
  createuser text,
  changeuser text,
  createdate timestamp with time zone,
  changedate timestamp with time zone,
  CONSTRAINT tbl_userroles_pkey PRIMARY KEY (id),
  CONSTRAINT tbl_userroles_roleid_fkey FOREIGN KEY (roleid)
      REFERENCES public.tbl_roles (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE,
  CONSTRAINT tbl_userroles_userid_fkey FOREIGN KEY (userid)
      REFERENCES public.tbl_users (id) MATCH SIMPLE
      ON UPDATE NO ACTION ON DELETE CASCADE
)";

        public const string zzz = null;

        #endregion

        #region Methods
        public void CreAllAdd(DBAccess dbac, string db) {
            using (var dbf = DBFacFac.PrvPG(dbac, db, false)) {
            }
            using (var dbf = DBFacFac.PrvPG(dbac, "TEMaster", false)) {
                try {
                    using (var cn = dbf.OpenConnection()) {
                        using (var tr = cn.BeginTransaction()) {
                            tr.Commit();
                        }
                    }
                } catch (Exception ex) { }
            }
        }
        /// <summary>
        /// Creates TEMaster through a connection to db, then installs the function and tables
        /// through a connection to TEMaster itself. If the function or table step fails, the new
        /// database is dropped and the exception rethrown; the when filter then does not match
        /// because made is true, so the rethrow reaches the caller. If creating the database fails,
        /// for example because it exists, the exception is swallowed and nothing else runs.
        /// </summary>
        public void CreAll(DBAccess dba, string db) {
            using (var dbf = DBFacFac.PrvPG(dba, db, false)) {
                bool made = false;
                try {
                    CreDB(dbf);
                    made = true;

                    try {
                        using (var dbf1 = DBFacFac.PrvPG(dba, "TEMaster", false)) {
                            // The function must exist before the tables, because every table's id
                            // default calls uuid_generate_v4.
                            CreFnc1(dbf1);
                            CreTbls(dbf1);
                        }
                    } catch (Exception ex) {
                        // Runs on dbf, which is connected to db rather than TEMaster, since
                        // PostgreSQL refuses to drop the database a session is connected to.
                        DropDB(dbf);
                        throw;
                    }
                } catch (Exception ex) when (!made) {
                    // CreDB failed: an existing TEMaster stays
                }
            }
        }

        /// <summary>
        /// The name is quoted, so its case is kept; the code elsewhere connects using the exact
        /// name "TEMaster".
        /// </summary>
        public void CreDB(DbFacIF dbf) {
            ExtDB.exNon(dbf, "create database \"TEMaster\"");
        }

        public void DropDB(DbFacIF dbf) {
            ExtDB.exNon(dbf, "drop database \"TEMaster\"");
        }

        public void CreUsrs(DbFacIF dbf, TEMasterDBIF tem) {
            using (var cn = dbf.OpenConnection()) {
                using (var trax = cn.BeginTransaction()) {
                    try {
                        new Role(Guid.NewGuid(), "Nur Lesen", "");
                        new Role(Guid.NewGuid(), "Translators", "");
                        new Role(Guid.NewGuid(), "Administratoren", "Administratorrolle");
                        new Role(Guid.NewGuid(), "ProjektManager", "");
                        trax.Commit();
                    } catch (Exception ex) {
                        trax.Rollback();
                        ExTEMessageBoxIF.ShowErrorGeneric(ExTEMessageBoxIF.ActiveUIFB, ex);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the transactional overload in its own connection and transaction. On any failure
        /// it rolls back, shows the stack trace through the active UI and returns new Guid(), the
        /// empty Guid, instead of throwing. Callers therefore detect failure by that value.
        /// </summary>
        public Guid CreUsr(DbFacIF dbf, string un, string dsc, string pw) {
            using (var cn = dbf.OpenConnection()) {
                using (var tr = cn.BeginTransaction()) {
                    try {
                        var rt = CreUsr(dbf, tr, un, dsc, pw);
                        tr.Commit();
                        return rt;
                    } catch (Exception exc) {
                        tr.Rollback();
                        ExTEMessageBoxIF.ActiveUIFB.ShowStacktrace(exc);
                    }
                }
            }
            return new Guid();
        }

        /// <summary>
        /// Within the caller's transaction, this creates a server login named un with the salted
        /// password. It then inserts a role row named after the user with isadmin true, and finally
        /// a user row pointing to that role. The role comes first because tbl_users.userroleid is a
        /// NOT NULL foreign key. The result is the new user id.
        /// </summary>
        public Guid CreUsr(DbFacIF dbf, DbTransaction dba, string un, string full, string pw) {
            ExtDB.ExCmd(dba, crePGRoleCmd(un, dbf.DBAccess.getPWWithSalt(@pw)));
            var uid = InsUsr(dbf, dba, un, full, InsRol(dbf, dba, un, full, true));

            return uid;
        }

        /// <summary>
        /// Each table is created after the tables it references: roles before users, languages
        /// before projects, projects before projectroles, and task definitions and databases before
        /// tasks. Tasks come before taskroles, and users and roles before userroles. If a statement
        /// moves above a table it references, that CREATE fails. Commit is then never reached, and
        /// disposing the uncommitted transaction rolls back every table already made.
        /// </summary>
        public void CreTbls(DbFacIF dbf) {
            using (var cn = dbf.OpenConnection()) {
                using (var trax = cn.BeginTransaction()) {
                    ExtDB.exNon(trax, ctRoles);
                    ExtDB.exNon(trax, ctUsers);
                    ExtDB.exNon(trax, ctLng);

                    ExtDB.exNon(trax, ctPrjs);
                    ExtDB.exNon(trax, ctPrjRoles);
                    ExtDB.exNon(trax, ctTaskDefs);
                    ExtDB.exNon(trax, ctDBs);
                    ExtDB.exNon(trax, ctTasks);
                    ExtDB.exNon(trax, ctTaskRoles);

                    ExtDB.exNon(trax, ctUserRoles);
                    trax.Commit();
                }
            }
        }

        public void CreTblX(DbTransaction dba) {
            var sql = "";
            ExtDB.exNon(dba, sql);
        }

        /// <summary>
        /// Registers uuid_generate_v4 from the uuid-ossp C library and gives ownership to postgres.
        /// CREATE OR REPLACE lets this run again on an existing function. The library file must be
        /// present on the server.
        /// </summary>
        public void CreFnc1(DbFacIF dbf) {
            var sql = @"
CREATE OR REPLACE FUNCTION public.uuid_generate_v4()
  RETURNS uuid AS
'$libdir/uuid-ossp', 'uuid_generate_v4'
  LANGUAGE c VOLATILE STRICT
  COST 1;
ALTER FUNCTION public.uuid_generate_v4()
  OWNER TO postgres;
";
            ExtDB.exNon(dbf, sql);
        }

        public Guid InsRol(DBAccess crd, string un, string srt) {
            // A convenience overload that always targets the TEMaster database.
            return InsRol(DBFacFac.PrvPG(crd, "TEMaster", false), un, srt);
        }
        /// <summary>
        /// If the inner insert throws, Commit is skipped and disposing the transaction rolls the
        /// insert back.
        /// </summary>
        public Guid InsRol(DbFacIF dbf, string un, string srt, bool? admin = null) {
            using (var cn = dbf.OpenConnection()) {
                using (var trax = cn.BeginTransaction()) {
                    var rid = InsRol(dbf, trax, un, srt, admin);
                    trax.Commit();
                    return rid;
                }
            }
        }
        /// <summary>
        /// The id is generated on the client rather than by the column default, so it can be
        /// returned without reading it back. A null admin boxes to null, so ?? substitutes
        /// DBNull.Value and isadmin is stored as NULL. Both audit users are "Administrator", and
        /// both dates take the same local DateTime.Now.
        /// </summary>
        public Guid InsRol(DbFacIF dbf, DbTransaction dba, string un, string dsc, bool? admin = null) {
            var rid = Guid.NewGuid();
            ExtDB.exNon(
              dba
              , "\r\ninsert into tbl_roles (id, rolename, description, isadmin, createuser, changeuser, createdate, changedate) " +
                "\r\nVALUES(:uid, :unshort, :dsc, :isadmin, :adm, :adm, :now, :now)"
              , dbf.CreateParameter("uid", DbType.Guid, rid)
              , dbf.CreateParameter("unshort", DbType.String, un)
              , dbf.CreateParameter("isadmin", DbType.Boolean, (object)admin ?? DBNull.Value)
              , dbf.CreateParameter("dsc", DbType.String, dsc)
              , dbf.CreateParameter("adm", DbType.String, "Administrator")
              , dbf.CreateParameter("now", DbType.DateTime, DateTime.Now)
            );
            return rid;
        }
        public void RemRol(DBAccess crd, Guid uid) {
            RemRol(DBFacFac.PrvPG(crd, "TEMaster", false), uid);
        }
        /// <summary>
        /// Runs without a transaction. Deleting a role cascades to users whose userroleid is that
        /// role, and to userroles, projectroles and taskroles. It also sets baseroleid to NULL in
        /// roles derived from it.
        /// </summary>
        public void RemRol(DbFacIF dbf, Guid uid) {
            using (var cn = dbf.OpenConnection()) {
                ExtDB.exNon(
                  cn
                  , "delete from tbl_roles where id = :uid"
                  , dbf.CreateParameter("uid", DbType.Guid, uid)
                );
            }
        }
        public void RemUsr(DBAccess crd, Guid uid) {
            RemUsr(DBFacFac.PrvPG(crd, "TEMaster", false), uid);
        }
        /// <summary>
        /// Removes only the table row, cascading to its tbl_userroles links; the server login is
        /// left to RemUsrPG.
        /// </summary>
        public void RemUsr(DbFacIF dbf, Guid uid) {
            using (var cn = dbf.OpenConnection()) {
                ExtDB.exNon(
                  cn
                  , "delete from tbl_users where id = :uid"
                  , dbf.CreateParameter("uid", DbType.Guid, uid)
                );
            }
        }
        public Guid InsUsr(DBAccess crd, string un, string srt, Guid role) {
            return InsUsr(DBFacFac.PrvPG(crd, "TEMaster", false), un, srt, role);
        }
        /// <summary>
        /// Like the role overload, a failure before Commit leaves the transaction to roll back on
        /// dispose.
        /// </summary>
        public Guid InsUsr(DbFacIF dbf, string un, string srt, Guid rid) {
            using (var cn = dbf.OpenConnection()) {
                using (var tr = cn.BeginTransaction()) {
                    var uid = InsUsr(dbf, tr, un, srt, rid);
                    tr.Commit();
                    return uid;
                }
            }
        }
        /// <summary>
        /// additionalinfo is always stored as an empty string, and both audit users are "admin".
        /// Because username is unique, a duplicate name makes the insert fail.
        /// </summary>
        public Guid InsUsr(DbFacIF dbf, DbTransaction dba, string un, string full, Guid rid) {
            var uid = Guid.NewGuid();
            ExtDB.exNon(
              dba
              , "\r\ninsert into tbl_users (id, username, fullname, additionalinfo, userroleid, createuser, changeuser, createdate, changedate) " +
                "\r\nVALUES(:uid, :srt, :name, '', :rid, :adm, :adm, :now, :now)"
              , dbf.CreateParameter("uid", DbType.Guid, uid)
              , dbf.CreateParameter("name", DbType.String, full)
              , dbf.CreateParameter("srt", DbType.String, un)
              , dbf.CreateParameter("rid", DbType.Guid, rid)
              , dbf.CreateParameter("adm", DbType.String, "admin")
              , dbf.CreateParameter("now", DbType.DateTime, DateTime.Now)
            );
            return uid;
        }
        /// <summary>
        /// Passes the access object's Salt value as the password argument.
        /// </summary>
        public void CreUsrPG(DBAccess crd, string un) {
            CreUsrPG(crd, un, crd.Salt);
        }
        /// <summary>
        /// Connects to the "postgres" database, because server login roles belong to the whole
        /// cluster rather than to TEMaster.
        /// </summary>
        public void CreUsrPG(DBAccess crd, string un, string pw) {
            CreUsrPG(DBFacFac.PrvPG(crd, "postgres", false), un, pw);
        }
        /// <summary>
        /// Sends two statements in one command: create a login with superuser, createdb and
        /// createrole rights, then set its password. The password literal is the salted pw (null
        /// treated as "") immediately followed by the username, with both parts escaped. The name
        /// is lowercased by QuoteIdent, so "Anna" becomes role "anna".
        /// </summary>
        public void CreUsrPG(DbFacIF dbf, string un, string pw) {
            ExtDB.exNon(dbf, $"create user {QuoteIdent(un)} superuser createdb createrole inherit;alter role {QuoteIdent(un)} WITH PASSWORD '{QuoteLit(dbf.DBAccess.getPWWithSalt(@pw ?? ""))}{QuoteLit(un)}';");
        }
        /// <summary>
        /// Same commands as CreUsrPG, but takes an already salted password and runs inside the
        /// caller's transaction.
        /// </summary>
        public void CreUsrPG2(DbTransaction dba, string un, string pw) {
            ExtDB.exNon(dba, $"create user {QuoteIdent(un)} superuser createdb createrole inherit;alter role {QuoteIdent(un)} WITH PASSWORD '{QuoteLit(pw)}{QuoteLit(un)}';");
        }
        public void RemUsrPG(DBAccess crd, string srt) {
            RemUsrPG(DBFacFac.PrvPG(crd, "postgres", false), srt);
        }
        public void RemUsrPG(DbFacIF dbf, string srt) {
            // IF EXISTS makes removing a missing login a no-op instead of an error.
            ExtDB.exNon(dbf, $"drop user if exists {QuoteIdent(srt)} ");
        }
        /// <summary>
        /// Runs in one transaction on TEMaster: the login role, a role row whose name and
        /// description are both name, and a user row linked to that role. srt is the password text
        /// that gets salted. Since role creation is transactional in PostgreSQL, a failure before
        /// Commit undoes all three on dispose.
        /// </summary>
        public void CreUsrAll(DBAccess crd, string name, string srt) {
            var dfM = DBFacFac.PrvPG(crd, "TEMaster", false);
            using (var cn = dfM.OpenConnection()) {
                using (var tr = cn.BeginTransaction()) {
                    CreUsrPG2(tr, name, crd.getPWWithSalt(srt));
                    var rid = InsRol(dfM, tr, name, name);
                    InsUsr(dfM, tr, name, name, rid);
                    tr.Commit();
                }
            }
        }
        public Guid getRoleID(DbFacIF dbf, Guid uid) {
            return ExtDB.exSca<Guid>(
              dbf
              , "select userroleid from tbl_users where id = :uid"
              , dbf.CreateParameter("uid", DbType.Guid, uid)
            );
        }
        public void RemUsrAll(DBAccess crd, TEMasterDBIF tem, string srt) {
            // Looks up the user by name through tem, then removes all of its pieces.
            var u = tem.GetUser(srt);
            RemUsrAll(crd, u);
        }
        /// <summary>
        /// The role id is read first, because deleting the user row loses the link to it. Then the
        /// user row, its role and finally the server login are removed. Each step uses a separate
        /// connection without a shared transaction, so a failure midway leaves earlier deletions in
        /// place.
        /// </summary>
        public void RemUsrAll(DBAccess crd, User u) {
            var dfM = DBFacFac.PrvPG(crd, "TEMaster", false);
            var rid = getRoleID(dfM, u.Id);
            RemUsr(dfM, u.Id);
            RemRol(dfM, rid);
            RemUsrPG(dfM, u.UserName);
        }

        /// <summary>
        /// ExecuteScalar returns null when no row matches, and null is not a Guid, so a missing
        /// user yields Guid.Empty. Because username is unique, at most one row can match.
        /// </summary>
        public Guid GetUserId(DbFacIF dbf, string username) {
            using (var cn = dbf.OpenConnection()) {
                using (var cmd = ExtDB.CreateCommand(cn, "select id from tbl_users where username=:username")) {
                    cmd.Parameters.Add(dbf.CreateParameter("username", DbType.String, username));
                    var result = cmd.ExecuteScalar();
                    if (result is Guid) return ((Guid)result);
                    return Guid.Empty;
                }
            }
        }
        /// <summary>
        /// rolename has no unique constraint, and the query has no ORDER BY. So if several roles
        /// share the name, ExecuteScalar returns the id of whichever row comes first.
        /// </summary>
        public Guid GetRoleId(DbFacIF dbf, string rolename) {
            using (var cn = dbf.OpenConnection()) {
                using (var cmd = ExtDB.CreateCommand(cn, "select id from tbl_roles where rolename=:rolename")) {
                    cmd.Parameters.Add(dbf.CreateParameter("rolename", DbType.String, rolename));
                    var result = cmd.ExecuteScalar();
                    return result is Guid ? ((Guid)result) : Guid.Empty;
                }
            }
        }
        /// <summary>
        /// tbl_userroles has no unique constraint on (userid, roleid), so this deletes every link
        /// row for the pair.
        /// </summary>
        public bool RemoveUserFromRole(DbFacIF dbf, Guid userid, Guid roleid) {
            using (var cn = dbf.OpenConnection()) {
                using (var cmd = ExtDB.CreateCommand(cn, "delete from tbl_userroles where userid=:userid and roleid=:roleid")) {
                    cmd.Parameters.Add(dbf.CreateParameter("userid", DbType.Guid, userid));
                    cmd.Parameters.Add(dbf.CreateParameter("roleid", DbType.Guid, roleid));
                    var rows = cmd.ExecuteNonQuery();
                    return true;
                }
            }
        }
        /// <summary>
        /// Used by CreUsr. It grants superuser, createdb, createrole and replication rights, and
        /// expects pw to be salted by the caller.
        /// </summary>
        private string crePGRoleCmd(string un, string pw) {
            return "CREATE ROLE " + QuoteIdent(un) + " LOGIN PASSWORD '" + QuoteLit(pw) + "' SUPERUSER INHERIT CREATEDB CREATEROLE  REPLICATION;";
        }
        /// <summary>
        /// Lowercases the name, doubles embedded double quotes and wraps it in quotes. For example,
        /// My"User becomes "my""user"; null becomes "", an empty quoted identifier.
        /// </summary>
        private static string QuoteIdent(string name) {
            return "\"" + (name ?? "").ToLowerInvariant().Replace("\"", "\"\"") + "\"";
        }
        /// <summary>
        /// Only doubles single quotes; callers write the surrounding quotes themselves. For
        /// example, O'Neil becomes O''Neil, and null becomes an empty string.
        /// </summary>
        private static string QuoteLit(string value) {
            return (value ?? "").Replace("'", "''");
        }
        #endregion
    }
}
