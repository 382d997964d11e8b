/*
 * Brings a PostgreSQL terminology database up to the newest schema inside one transaction.
 * UpgradeDatabase finds or creates the tbl_info version row and then enters a switch. Each case
 * there runs one upgrade step and jumps to the next case, so a database at version N receives
 * every step from N+1 through 10 in order. Every step works on the transaction passed down from
 * UpgradeDatabase and reads the connection factory and master object from the
 * PostgresDBTerminology given to the constructor. Version 4 rebuilds the term tables from
 * in-memory objects of the nested classes, and version 5 replaces integer keys with random UUIDs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Telvinia.TE.DataSource;

using Telvinia.DbFactory;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
    /// <summary>
    /// Holds only the terminology object and reads every database handle through the accessors
    /// below, so it keeps no state of its own between calls.
    /// </summary>
    public class UpgradeDBTrmPG
    {
        // Fields
        private readonly PostgresDBTerminology termi;


        // accesser
        private DbFacIF dbf
        {
            get
            {
                // Factory used both to open the upgrade connection and to build every command
                // parameter.
                return this.termi.dbf;
            }
        }

        private TEMasterDBIF tem
        {
            get
            {
                // Only its Creds.un value is read, as the fallback user name when a migrated row
                // has no create or change user.
                return this.termi.master__;
            }
        }

        private int latest
        {
            get
            {
                // Version number written into the version record after a successful chain,
                // whatever case the switch stopped at.
                return this.termi.VersionLatest;
            }
        }


        // Constructors
        public UpgradeDBTrmPG( PostgresDBTerminology termi )
        {
            // Nothing is read from the terminology object until UpgradeDatabase runs.
            this.termi = termi;
        }


        // Methods
        public void UpgradeDatabase( PrgSinkIF ps )
        {
            // -1 is only a starting value; both branches below overwrite it before the switch.
            int version = -1;
            // The connection is disposed when the using block ends, after either commit or
            // rollback.
            using ( DbConnection connection = this.dbf.OpenConnection( false ) )
            {
                // One transaction covers every step, including the DDL, so PostgreSQL can undo
                // created tables and changed columns on rollback.
                DbTransaction action = connection.BeginTransaction();
                try
                {
                    // count(*) yields a PostgreSQL bigint, hence the cast to long; a zero count
                    // means tbl_info does not exist in the public schema.
                    if ( ( long )ExtDB.CreateCommand( action, "select count(*) from pg_tables where schemaname='public' and tablename='tbl_info';" )
                                .ExecuteScalar() == 0x0L ) {

                        // A fresh database gets tbl_info with its version-0 row, and version is
                        // then set to 1 so the switch continues with the version 2 step.
                        this.UpgradeToVersion1( action );
                        version = 1;
                    }
                    else {

                        // ExecuteScalar takes the version of the first row only, and
                        // Convert.ToInt32 turns it into the switch key.
                        version = Convert.ToInt32( ExtDB.CreateCommand( action, "select version from tbl_info" ).ExecuteScalar() );
                    }

                    // Each case runs the step that lifts the database from that version to the
                    // next and then jumps to the following case. Example: a stored version of 6
                    // runs the version 7 and 8 steps, then the classes for 9 and 10, and stops at
                    // case 10.
                    switch ( version ) {

                        // A stored -1 gets tbl_info created again before the chain starts at case
                        // 1.
                        case -1:
                            this.UpgradeToVersion1( action );
                            goto case 1;

                        // Version 0 is routed to default and so fails with the same exception as
                        // an unknown version.
                        case 0:
                            goto default;
                        case 1:
                            this.UpgradeToVersion2( action );
                            goto case 2;
                        case 2:
                            this.UpgradeToVersion3( action );
                            goto case 3;
                        case 3:
                            this.UpgradeToVersion4( action );
                            goto case 4;
                        case 4:
                            this.UpgradeToVersion5( action );
                            goto case 5;
                        case 5:
                            this.UpgradeToVersion6( action );
                            goto case 6;
                        case 6:
                            this.UpgradeToVersion7( action );
                            goto case 7; //v7
                        case 7:
                            this.UpgradeToVersion8( action );
                            goto case 8; //v8
                        case 8:
                            // The steps for 9 and 10 live in separate classes that receive the
                            // factory and the same transaction.
                            new PGTrmUpgradeV9().upGrade( dbf, action );
                            goto case 9; //v9
                        case 9:
                            new PGTrmUpgradeV10().upGrade( dbf,action );
                            goto case 10; //v10
                        // End of the chain; a database already at version 10 runs no step.
                        case 10:
                            break;
                        default:
                            // Thrown inside the try, so the catch below rolls the transaction back
                            // and wraps this exception as the inner one.
                            throw new DataSourceException( "Database upgrade failed. Unknown database version or version newer." );
                    }
                    ;


                    // The version record is updated through AdaDBTerm.I before the commit, so the
                    // new version and the schema changes are committed together.
                    AdaDBTerm.I.updVer( action, this.latest );

                    action.Commit();
                }
                catch ( Exception exception )
                {
                    // Rollback undoes every step run so far, because none of them committed on its
                    // own; the original error becomes the inner exception.
                    action.Rollback();
                    throw new DataSourceException( "Database upgrade failed.", exception );
                }
            }
        }




        /// <summary>
        /// Creates tbl_info with a serial key and inserts its row with version 0, the current local
        /// time for both dates and Administrator for both users. Later steps read this table with
        /// ExecuteScalar, which looks at the first row only.
        /// </summary>
        private void UpgradeToVersion1( DbTransaction dba )
        {
            ExtDB.CreateCommand( dba, "create table tbl_info(infoid serial not NULL,version integer,createdate timestamp with time zone,createusr character varying(255),changedate timestamp with time zone,changeusr character varying(255),languages character varying(255),CONSTRAINT pk_tbl_info PRIMARY KEY (infoid))" ).ExecuteNonQuery();
            // Parameters use the :name form, and each name must match the one given to
            // CreateParameter below.
            DbCommand command = ExtDB.CreateCommand( dba, "insert into tbl_info (version,changedate,changeusr,createdate,createusr) values (:version,:changedate,:changeusr,:createdate,:createusr)" );
            command.Parameters.Add( this.dbf.CreateParameter( "version", DbType.Int32, 0 ) );
            command.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime, DateTime.Now ) );
            command.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String, "Administrator" ) );
            command.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime, DateTime.Now ) );
            command.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String, "Administrator" ) );
            command.ExecuteNonQuery();
        }

        /// <summary>
        /// Adds the required sourcelanguage column, filled from the languages column when it holds
        /// a value and from de-DE otherwise.
        /// </summary>
        private void UpgradeToVersion2( DbTransaction dba )
        {
            // ExecuteScalar returns DBNull when languages is NULL in the first row, which keeps
            // the de-DE default.
            object languages = ExtDB.CreateCommand( dba, "select languages from tbl_info" ).ExecuteScalar();
            Cul sourceLanguage = CulFac.FromIETF( "de-DE", false );
            if ( !( languages is DBNull ) )
            {
                sourceLanguage = CulFac.FromIETF( ( string )languages, false );
            }
            // The column is added nullable, filled, then set NOT NULL; adding it as NOT NULL at
            // once would fail on the existing row, which has no value for it.
            ExtDB.ExCmd( dba, "alter table tbl_info add sourcelanguage character varying(10);" );
            DbCommand command = ExtDB.CreateCommand( dba, "update tbl_info set sourcelanguage=:lang" );
            // Stores the Name of the parsed culture rather than the raw languages text.
            command.Parameters.Add( this.dbf.CreateParameter( "lang", DbType.String, sourceLanguage.Name ) );
            command.ExecuteNonQuery();
            ExtDB.ExCmd( dba, "alter table tbl_info alter column sourcelanguage set not null;" );
        }

        /// <summary>
        /// Adds audit columns to both term tables in one multi-statement command. Existing rows
        /// receive current_timestamp in createdate from the column default, while the change date
        /// and both user columns stay NULL; the version 4 step fills such blanks.
        /// </summary>
        private void UpgradeToVersion3( DbTransaction action )
        {
            ExtDB.CreateCommand( action, "alter table tbl_term add createdate timestamp with time zone default current_timestamp;alter table tbl_term add changedate timestamp with time zone;alter table tbl_term add createusr text;alter table tbl_term add changeusr text;alter table tbl_term_comment add createdate timestamp with time zone default current_timestamp;alter table tbl_term_comment add changedate timestamp with time zone;alter table tbl_term_comment add createusr text;alter table tbl_term_comment add changeusr text;" ).ExecuteNonQuery();
        }

        /// <summary>
        /// Rebuilds the term tables. Old term and comment rows become MainTerm_V4 and SubTerm_V4
        /// objects grouped by term entry, and entries whose source-language text repeats are
        /// merged. tbl_term and tbl_term_comment are then dropped, and the objects are written into
        /// tbl_term, tbl_subterm and tbl_termrelation.
        /// </summary>
        private void UpgradeToVersion4( DbTransaction dba )
        {
            //DB値取得
            string lang_src = ExtDB.CreateCommand( dba, "select sourcelanguage from tbl_info" ).ExecuteScalar().ToString();
            // This culture decides which terms receive comments and which texts are checked for
            // duplicates.
            Cul sourceLanguage = CulFac.FromIETF( lang_src, false );
            
            //=============================================================================
            // 旧コメントテーブルのコメントを読み込む
            //=============================================================================
            Dictionary<int, SubTerm_V4> commentsById = new Dictionary<int, SubTerm_V4>();
            // Loads comments keyed by their own id, which is later looked up with a term's
            // termentryid. Rows with empty txt are skipped. A NULL column reads as an empty string
            // through ToString, so a missing date becomes DateTime.Now and a missing user becomes
            // tem.Creds.un. A repeated id makes Dictionary.Add throw, and the whole upgrade rolls
            // back.
            using ( DbDataReader commentReader = ExtDB.CreateCommand( dba, "select * from tbl_term_comment" ).ExecuteReader() )
            {
                while ( commentReader.Read() )
                {
                    if ( commentReader[ "txt" ].ToString() != "" )
                    {
                        SubTerm_V4 item = new SubTerm_V4();
                        item.Type = TermType.Description;
                        item.Text = commentReader[ "txt" ].ToString();
                        // For a NULL date the conditional yields DateTime.Now; otherwise
                        // Convert.ToDateTime converts the column value itself.
                        item.CreateDate = Convert.ToDateTime( (commentReader[ "createdate" ].ToString() == "") ? DateTime.Now : commentReader[ "createdate" ] );
                        item.CreateUser = ( commentReader[ "createusr" ].ToString() == "" ) ? tem.Creds.un : commentReader[ "createusr" ].ToString();
                        item.ChangeDate = Convert.ToDateTime( (commentReader[ "changedate" ].ToString() == "") ? DateTime.Now : commentReader[ "changedate" ] );
                        item.ChangeUser = ( commentReader[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : commentReader[ "changeusr" ].ToString();
                        commentsById.Add( ( int )commentReader[ "id" ], item );
                    }
                }
            }

            //=============================================================================
            // （旧）ターム属性にしたがって整理し直し。なお、旧コメントの情報の追記は条件付き
            //=============================================================================
            Dictionary<int, List<MainTerm_V4>> termsByEntryId = new Dictionary<int, List<MainTerm_V4>>();
            using ( DbDataReader termReader = ExtDB.CreateCommand( dba, "select * from tbl_term" ).ExecuteReader() )
            {
                while ( termReader.Read() )
                {
                    // The entry id groups all cultures of one concept and becomes the
                    // tbl_termrelation id when rows are reinserted.
                    int id = Convert.ToInt32( termReader[ "termentryid" ] );
                    Cul culture = CulFac.FromIETF( termReader[ "culture" ].ToString(), false );
                    

                    MainTerm_V4 item = new MainTerm_V4();
                    // The list is created before the empty-row check, so an entry whose rows are
                    // all blank is still present, with no terms.
                    if ( !termsByEntryId.ContainsKey( id ) )
                    {

                        termsByEntryId.Add( id, new List<MainTerm_V4>() );
                    }

                    //旧略語とかに登録できてしまう空のタームを弾く
                    if ( ( termReader[ "txt" ].ToString() != "" ) || ( termReader[ "abbrev" ].ToString() != "" ) )
                    {

                        //旧マスター・旧略語のレコードはここ
                        if ( termReader[ "txt" ].ToString() == "" )
                        {

                            item.ID = id;
                            item.Type = TermType.Abbreviation;
                            item.Text = termReader[ "abbrev" ].ToString();
                            item.Culture = culture;
                            item.Category = "";
                            item.CreateDate = Convert.ToDateTime( (termReader[ "createdate" ].ToString() == "") ? DateTime.Now : termReader[ "createdate" ] );
                            item.CreateUser = ( termReader[ "createusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "createusr" ].ToString();
                            item.ChangeDate = Convert.ToDateTime( (termReader[ "changedate" ].ToString() == "") ? DateTime.Now : termReader[ "changedate" ] );
                            item.ChangeUser = ( termReader[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "changeusr" ].ToString();
                            // Sub-terms are kept in a SortedList ordered by TermComparer_V4, whose
                            // Add throws when the comparer reports an equal key already present.
                            item.SubTerms = new SortedList<ITerm_V4, object>( new TermComparer_V4() );
                            // The entry's comment is attached only to source-language terms, so
                            // terms in other cultures do not carry it. The same SubTerm_V4 object
                            // is shared by every source-language term of the entry.
                            if ( commentsById.ContainsKey( id ) && ( culture.Equals( sourceLanguage ) ) )
                            {

                                item.SubTerms.Add( commentsById[ id ], null );
                            }

                            termsByEntryId[ id ].Add( item );
                        }

                        else
                        {

                            // With txt filled the row becomes a main term of type Term, whatever
                            // abbrev holds.
                            item.ID = id;
                            item.Type = TermType.Term;
                            item.Text = termReader[ "txt" ].ToString();
                            item.Culture = culture;
                            item.Category = "";
                            item.CreateDate = Convert.ToDateTime( (termReader[ "createdate" ].ToString() == "") ? DateTime.Now : termReader[ "createdate" ] );
                            item.CreateUser = ( termReader[ "createusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "createusr" ].ToString();
                            item.ChangeDate = Convert.ToDateTime( (termReader[ "changedate" ].ToString() == "") ? DateTime.Now : termReader[ "changedate" ] );
                            item.ChangeUser = ( termReader[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "changeusr" ].ToString();
                            item.SubTerms = new SortedList<ITerm_V4, object>( new TermComparer_V4() );
                            // A filled abbrev next to a filled txt becomes an Abbreviation
                            // sub-term under the term and copies the row's audit values.
                            if ( termReader[ "abbrev" ].ToString() != "" )
                            {
                                SubTerm_V4 abbrevSubTerm = new SubTerm_V4();
                                abbrevSubTerm.Type = TermType.Abbreviation;
                                abbrevSubTerm.Text = termReader[ "abbrev" ].ToString();
                                abbrevSubTerm.CreateDate = Convert.ToDateTime( (termReader[ "createdate" ].ToString() == "") ? DateTime.Now : termReader[ "createdate" ] );
                                abbrevSubTerm.CreateUser = ( termReader[ "createusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "createusr" ].ToString();
                                abbrevSubTerm.ChangeDate = Convert.ToDateTime( (termReader[ "changedate" ].ToString() == "") ? DateTime.Now : termReader[ "changedate" ] );
                                abbrevSubTerm.ChangeUser = ( termReader[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : termReader[ "changeusr" ].ToString();
                                item.SubTerms.Add( abbrevSubTerm, null );
                            }
                            if ( commentsById.ContainsKey( id ) && ( culture.Equals( sourceLanguage ) ) )
                            {

                                item.SubTerms.Add( commentsById[ id ], null );
                            }

                            termsByEntryId[ id ].Add( item );
                        }

                    }
                }
            }   //取得完了

            //=============================================================================
            // 重複するタームをDB上の１レコードに入れ直す
            //=============================================================================
            Dictionary<string, MainTerm_V4> sourceTermByText = new Dictionary<string, MainTerm_V4>();
            // Merges entries whose source-language terms have equal text. The first entry
            // enumerated with a text owns it in sourceTermByText. A later entry with that text
            // moves its source-language sub-terms onto the owner's term and its other-language
            // terms into the owner's list, and is then emptied. Example: entry 5 holds de Haus and
            // en house, and entry 9 holds de Haus and fr maison; afterwards entry 5 holds all
            // three terms and entry 9 none.
            foreach ( KeyValuePair<int, List<MainTerm_V4>> pair in termsByEntryId )
            {
                bool duplicateFound = false;
                foreach ( MainTerm_V4 term in pair.Value )
                {
                    
                    if ( term.Culture.Equals( sourceLanguage ) )
                    {

                        if ( sourceTermByText.ContainsKey( term.Text ) )
                        {
                            // Two source-language terms with equal text in the same entry, such as
                            // a term and an abbreviation, do not count as a duplicate and are left
                            // as they are.
                            if ( sourceTermByText[ term.Text ].ID == pair.Key ) continue;
                            duplicateFound = true;
                            foreach ( MainTerm_V4 entryTerm in pair.Value )
                            {
                                if ( entryTerm.Culture.Equals( sourceLanguage ) )
                                {

                                    // Sub-terms that TermComparer_V4 finds equal to one already on
                                    // the owner are skipped, so none is added twice.
                                    foreach ( SubTerm_V4 subTerm in entryTerm.SubTerms.Keys )
                                    {
                                        if ( !sourceTermByText[ term.Text ].SubTerms.ContainsKey( subTerm ) )
                                        {

                                            sourceTermByText[ term.Text ].SubTerms.Add( subTerm, null );
                                        }
                                    }
                                    
                                    // This entry's source-language terms are discarded together
                                    // with the entry below, so their sub-terms remain only on the
                                    // owner.
                                    entryTerm.SubTerms.Clear();
                                }
                                else
                                {

                                    // Other-language terms join the owner's list; the list is a
                                    // dictionary value, so the dictionary being enumerated is
                                    // itself unchanged.
                                    termsByEntryId[ sourceTermByText[ term.Text ].ID ].Add( entryTerm );
                                }
                            }


                            // Moves on to the next term of this entry without registering this
                            // text again.
                            continue;
                        }
                        
                        sourceTermByText.Add( term.Text, term );
                    }
                }
                if ( duplicateFound )
                {

                    // The emptied entry writes no rows in the insert loop, so its old entry id
                    // does not reach tbl_termrelation.
                    termsByEntryId[ pair.Key ].Clear();
                }
            }

            //=============================================================================
            // テーブル作り直し
            //=============================================================================
            //古いターム階層テーブル削除
            ExtDB.CreateCommand( dba, "drop table tbl_term, tbl_term_comment" ).ExecuteNonQuery();
            //新しいアドレスで作り直し
            ExtDB.CreateCommand( dba, 
                    "CREATE TABLE tbl_term\r\n" +
                    "                (\r\n" +
                    "                   id serial NOT NULL PRIMARY KEY,\r\n" +
                    "                   type text NOT NULL,\r\n" +
                    "                   txt text NOT NULL default '',\r\n" +
                    "                   culture text NOT NULL,\r\n" +
                    "                   category text,\r\n" +
                    "                   partofspeech text,\r\n" +
                    "                   createdate timestamp with time zone default current_timestamp,\r\n" +
                    "                   createusr text,\r\n" +
                    "                   changedate timestamp with time zone,\r\n" +
                    "                   changeusr text\r\n" +
                    "                );\r\n" +
                    "                CREATE TABLE tbl_subterm\r\n" +
                    "                (\r\n" +
                    "                   id serial NOT NULL PRIMARY KEY,\r\n" +
                    "                   termid integer NOT NULL REFERENCES tbl_term(id) ON DELETE CASCADE,\r\n" +
                    "                   type text NOT NULL,\r\n" +
                    "                   txt text NOT NULL default '',\r\n" +
                    "                   createdate timestamp with time zone default current_timestamp,\r\n" +
                    "                   createusr text,\r\n" +
                    "                   changedate timestamp with time zone,\r\n" +
                    "                   changeusr text\r\n" +
                    "                );\r\n" +
                    "                CREATE TABLE tbl_termrelation\r\n" +
                    "                (\r\n" +
                    "                   id integer NOT NULL,\r\n" +
                    "                   termid integer NOT NULL REFERENCES tbl_term(id) ON DELETE CASCADE,\r\n" +
                    "                   PRIMARY KEY (id, termid)\r\n" +
                    "                );"
                ).ExecuteNonQuery();
            
            //=============================================================================
            // 新テーブルに再登録
            //=============================================================================
            DbCommand insertTerm = ExtDB.CreateCommand( dba, "insert into tbl_term (id, type, txt, culture, category, partofspeech, createdate, createusr, changedate, changeusr) values(default, :type, :txt, :culture, '', '', :createdate, :createusr, :changedate, :changeusr)" );
            // Parameters are added without values and each command is prepared once; the loop
            // below only sets values and executes. Category and partofspeech are written as empty
            // strings by the SQL text itself.
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "type", DbType.String ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "txt", DbType.String ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "culture", DbType.String ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime ) );
            insertTerm.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String ) );
            insertTerm.Prepare();
            // currval('tbl_term_id_seq') returns the id taken from the serial sequence by this
            // session's most recent tbl_term insert, so each sub-term and relation insert must run
            // right after the insert of its own term.
            DbCommand insertSubTerm = ExtDB.CreateCommand( dba, "insert into tbl_subterm (id, termid, type, txt, createdate, createusr, changedate, changeusr) values(default, currval('tbl_term_id_seq'), :type, :txt, :createdate, :createusr, :changedate, :changeusr)" );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "type", DbType.String ) );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "txt", DbType.String ) );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime ) );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String ) );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime ) );
            insertSubTerm.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String ) );
            insertSubTerm.Prepare();
            // The relation row ties the new term id to the old entry id, so all terms of one
            // entry, merged ones included, share a relation id.
            DbCommand insertTermRelation = ExtDB.CreateCommand( dba, "insert into tbl_termrelation (id, termid) values(:id, currval('tbl_term_id_seq'))" );
            insertTermRelation.Parameters.Add( this.dbf.CreateParameter( "id", DbType.Int32 ) );
            insertTermRelation.Prepare();

            // For each main term: insert the term, then its relation row, then each of its
            // sub-terms, all before the next term insert moves currval on.
            foreach ( KeyValuePair<int, List<MainTerm_V4>> termEntry in termsByEntryId )
            {
                foreach ( MainTerm_V4 mainTerm in termEntry.Value )
                {
                    // The enum name, such as Term or Abbreviation, is stored as text in the type
                    // column.
                    insertTerm.Parameters[ "type" ].Value = mainTerm.Type.ToString();
                    insertTerm.Parameters[ "txt" ].Value = mainTerm.Text;
                    insertTerm.Parameters[ "culture" ].Value = mainTerm.Culture.Name;
                    insertTerm.Parameters[ "createdate" ].Value = mainTerm.CreateDate;
                    insertTerm.Parameters[ "createusr" ].Value = mainTerm.CreateUser;
                    insertTerm.Parameters[ "changedate" ].Value = mainTerm.ChangeDate;
                    insertTerm.Parameters[ "changeusr" ].Value = mainTerm.ChangeUser;
                    insertTerm.ExecuteNonQuery();
                    insertTermRelation.Parameters[ "id" ].Value = termEntry.Key;
                    insertTermRelation.ExecuteNonQuery();
                    // Every key in this list is a SubTerm_V4, which the cast in the foreach
                    // requires.
                    foreach ( SubTerm_V4 subTerm in mainTerm.SubTerms.Keys )
                    {
                        insertSubTerm.Parameters[ "type" ].Value = subTerm.Type.ToString();
                        insertSubTerm.Parameters[ "txt" ].Value = subTerm.Text;
                        insertSubTerm.Parameters[ "createdate" ].Value = subTerm.CreateDate;
                        insertSubTerm.Parameters[ "createusr" ].Value = subTerm.CreateUser;
                        insertSubTerm.Parameters[ "changedate" ].Value = subTerm.ChangeDate;
                        insertSubTerm.Parameters[ "changeusr" ].Value = subTerm.ChangeUser;
                        insertSubTerm.ExecuteNonQuery();
                    }
                }
            }

        }
        /// <summary>
        /// Plain field holder used while version 4 moves terms between tables; Clone makes a
        /// member-by-member copy, so reference fields are shared with the copy.
        /// </summary>
        private class ITerm_V4
        {
            public int ID;
            public TermType Type;
            public string Text;
            public int MatchPercent;
            public bool HasTargetMatch;
            public DateTime CreateDate;
            public string CreateUser;
            public DateTime ChangeDate;
            public string ChangeUser;

            public virtual ITerm_V4 Clone()
            {
                return ( ITerm_V4 )this.MemberwiseClone();
            }
        }

        private class SubTerm_V4 : ITerm_V4 { }

        /// <summary>
        /// Orders sub-terms by text using the culture-sensitive string.Compare. Equal text compares
        /// as 0 only for the same object; otherwise the earlier CreateDate sorts first. Two
        /// distinct items with equal text and equal CreateDate therefore also compare as 0, and
        /// SortedList rejects the second.
        /// </summary>
        private class TermComparer_V4 : IComparer<ITerm_V4>
        {
            public int Compare( ITerm_V4 x, ITerm_V4 y )
            {
                if ( x.Text.Equals( y.Text ) )
                {
                    // ITerm_V4 does not override Equals, so this checks reference identity.
                    if ( x.Equals( y ) )
                    {
                        return 0;
                    }
                    return x.CreateDate.CompareTo( y.CreateDate );
                }
                int num = string.Compare( x.Text, y.Text );
                // A 0 from the culture-sensitive compare falls back to an ignore-case compare of
                // the same two strings.
                if ( num == 0 )
                {
                    return string.Compare( x.Text, y.Text, true );
                }
                return num;
            }
        }

        /// <summary>
        /// Adds culture, category, part of speech and a sorted sub-term list to the shared fields.
        /// </summary>
        private class MainTerm_V4 : ITerm_V4
        {
            public Cul Culture;
            public string Category;
            public PartOfSpeech PartOfSpeech;
            public SortedList<ITerm_V4, object> SubTerms;

            public override ITerm_V4 Clone()
            {
                // base.Clone already copies these fields. The list is then replaced by a new
                // SortedList holding the same sub-term objects, so adding to one copy's list
                // leaves the other unchanged.
                MainTerm_V4 num = ( MainTerm_V4 )base.Clone();
                num.Culture = this.Culture;
                num.Category = this.Category;
                num.PartOfSpeech = this.PartOfSpeech;
                num.SubTerms = new SortedList<ITerm_V4, object>( this.SubTerms, new TermComparer_V4() );
                return num;
            }

            /// <summary>
            /// Linear scan by exact ordinal text, independent of the comparer's ordering.
            /// </summary>
            public bool ContainsSubTerm( string text )
            {
                foreach ( SubTerm_V4 item in this.SubTerms.Keys )
                {
                    if ( item.Text == text )
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Groups the main terms that share one relation id.
        /// </summary>
        private class TermRelation_V4
        {
            public int TermRelationID;
            public List<MainTerm_V4> TermsRelated;

            /// <summary>
            /// Returns the first term whose culture Cul.IsSameLng accepts against the given culture
            /// and whose text matches exactly, or null when none does.
            /// </summary>
            public MainTerm_V4 ContainsTerm( string text, Cul culture )
            {
                foreach ( MainTerm_V4 term in this.TermsRelated )
                {
                    if ( ( Cul.IsSameLng( term.Culture, culture ) && ( term.Text == text ) ) )
                    {
                        return term;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Pairs an old row id with its old term id so version 5 can find each row again by both
        /// values.
        /// </summary>
        private struct _entry
        {
            public Guid oldid;
            public Guid oldtermid;
            public _entry(Guid _oldid, Guid _oldtermid)
            {
                this.oldid = _oldid;
                this.oldtermid = _oldtermid;
            }
        }


        /// <summary>
        /// Converts the integer keys of tbl_term, tbl_subterm and tbl_termrelation to uuid. Every
        /// converted value is then replaced with a random Guid while the links between the tables
        /// are kept. Defaults and foreign keys are dropped first so that the type changes and key
        /// rewrites can run table by table, and the keys are restored at the end. The conversion
        /// pads the integer into the last UUID group, so id 42 becomes
        /// 00000000-0000-0000-0000-000000000042.
        /// </summary>
        private void UpgradeToVersion5( DbTransaction dba )
        {
            //=============================================================================
            // 古いIDから解放
            //=============================================================================
            //とりあえずid自動設定を外す
            ExtDB.CreateCommand( dba, 
                    "alter table tbl_term alter id drop default;" +
                    "alter table tbl_subterm alter id drop default," +
                        "alter termid drop default," +
                        "drop constraint tbl_subterm_termid_fkey;" +
                    "alter table tbl_termrelation alter id drop default," +
                        "alter termid drop default," +
                        "drop constraint tbl_termrelation_termid_fkey;"
                ).ExecuteNonQuery();

            //カラム属性変更
            ExtDB.CreateCommand( dba,
                    "alter table tbl_term alter id type uuid using ('00000000-0000-0000-0000-' || lpad(id::text, 12, '0'))::uuid;" +
                    "alter table tbl_subterm alter id type uuid using ('00000000-0000-0000-0000-' || lpad(id::text, 12, '0'))::uuid," +
                        "alter termid type uuid using ('00000000-0000-0000-0000-' || lpad(termid::text, 12, '0'))::uuid;" +
                    "alter table tbl_termrelation alter id type uuid using ('00000000-0000-0000-0000-' || lpad(id::text, 12, '0'))::uuid," +
                        "alter termid type uuid using ('00000000-0000-0000-0000-' || lpad(termid::text, 12, '0'))::uuid;"
                ).ExecuteNonQuery();


            //新IDを格納するディクショナリ。key過去ID：
            Dictionary<Guid, Guid> dictID = new Dictionary<Guid, Guid>();
            // Maps each old relation id to one new Guid; rows that share an old id get the same
            // new one, which keeps the terms of an entry grouped.
            Dictionary<Guid, Guid> dictTermRelationID = new Dictionary<Guid, Guid>();
            // Sub-term and relation rows are recorded as old id plus old term id before any
            // update, while those values still identify each row.
            List<_entry> sub_termid = new List<_entry>();
            List<_entry> termrelation_termid = new List<_entry>();

            //Termの古いIDを記録
            using ( DbDataReader readerTerm = ExtDB.CreateCommand( dba, "select id from tbl_term" ).ExecuteReader() )
            {
                while ( readerTerm.Read() )
                {
                    // Each term id gets a new random Guid; the cast to Guid relies on the uuid
                    // conversion above.
                    dictID.Add( (Guid)readerTerm[0], Guid.NewGuid() );
                }
            }

            //SubTermの古いIDを記録
            using ( DbDataReader readerSubTerm = ExtDB.CreateCommand( dba, "select id, termid from tbl_subterm" ).ExecuteReader() )
            {
                while ( readerSubTerm.Read() )
                {
                    sub_termid.Add( new _entry( (Guid)readerSubTerm[ 0 ], (Guid)readerSubTerm[ 1 ] ) );
                }
            }

            //id<-->termid<-->termrelationID
            using ( DbDataReader readerRelTerm = ExtDB.CreateCommand( dba, "select id, termid from tbl_termrelation" ).ExecuteReader() )
            {
                while ( readerRelTerm.Read() )
                {
                    termrelation_termid.Add( new _entry( (Guid)readerRelTerm[ 0 ], (Guid)readerRelTerm[ 1 ] ) );
                    // Relation ids repeat across the rows of one entry, so only the first
                    // occurrence creates a mapping.
                    if ( !dictTermRelationID.ContainsKey( (Guid)readerRelTerm[ 0 ] ) ) 
                    {
                        dictTermRelationID.Add( (Guid)readerRelTerm[ 0 ], Guid.NewGuid() );
                    }
                }
            }

            //---------------------------
            // tblTamのidを更新
            //---------------------------
            foreach ( KeyValuePair<Guid,Guid> item in dictID )
            {
                // Term ids are replaced first; with the foreign keys dropped, sub-term and
                // relation rows may point at old term ids until their own updates run. A new
                // command is built for each row.
                DbCommand command = ExtDB.CreateCommand( dba, "update tbl_term set id=:newuid where id=:oldid" );
                command.Parameters.Add(this.dbf.CreateParameter("newuid", DbType.Guid, item.Value));
                command.Parameters.Add(this.dbf.CreateParameter("oldid", DbType.Guid, item.Key));
                command.ExecuteNonQuery();
            }

            //---------------------------
            // tblSubTamのidを更新
            //---------------------------
            foreach ( var item in sub_termid )
            {
                // Each sub-term gets a fresh Guid that no other row refers to, and its term id is
                // mapped through dictID; an old term id missing from dictID throws
                // KeyNotFoundException, and the upgrade rolls back.
                DbCommand command = ExtDB.CreateCommand( dba, "update tbl_subterm set id=:id, termid=:termid where id=:oldid and termid=:oldtermid" );
                command.Parameters.Add( this.dbf.CreateParameter( "id", DbType.Guid, Guid.NewGuid() ) );
                command.Parameters.Add( this.dbf.CreateParameter( "termid", DbType.Guid, dictID[item.oldtermid] ) );
                command.Parameters.Add( this.dbf.CreateParameter( "oldid", DbType.Guid, item.oldid ) );
                command.Parameters.Add( this.dbf.CreateParameter( "oldtermid", DbType.Guid, item.oldtermid ) );
                command.ExecuteNonQuery();
            }

            //---------------------------
            // tblTermRelationのidを更新
            //---------------------------
            foreach ( var item in termrelation_termid )
            {
                //更新
                DbCommand command = ExtDB.CreateCommand( dba, "update tbl_termrelation set id=:id, termid=:termid where id=:oldid and termid=:oldtermid" );
                // Both columns are mapped, the relation id through dictTermRelationID and the term
                // id through dictID. The foreign keys are added back only after this loop, once
                // every termid names a new tbl_term id; adding them earlier would fail on rows not
                // yet updated.
                command.Parameters.Add( this.dbf.CreateParameter( "id", DbType.Guid, dictTermRelationID[item.oldid] ) );
                command.Parameters.Add( this.dbf.CreateParameter( "termid", DbType.Guid, dictID[item.oldtermid] ) );
                command.Parameters.Add( this.dbf.CreateParameter( "oldid", DbType.Guid, item.oldid ) );
                command.Parameters.Add( this.dbf.CreateParameter( "oldtermid", DbType.Guid, item.oldtermid ) );
                command.ExecuteNonQuery();
            }

            //---------------------------
            // 外部キー復元
            //---------------------------
            ExtDB.CreateCommand( dba, 
                    "alter table tbl_subterm add CONSTRAINT tbl_subterm_termid_fkey FOREIGN KEY (termid) REFERENCES tbl_term (id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE;" + 
                    "alter table tbl_termrelation add constraint tbl_termrelation_termid_fkey foreign key (termid) REFERENCES tbl_term (id) MATCH SIMPLE ON UPDATE NO ACTION ON DELETE CASCADE;" 
                ).ExecuteNonQuery();
        }

        /// <summary>
        /// Grants all privileges on the four terminology tables to PUBLIC, so every database role
        /// can read and change them.
        /// </summary>
        private void UpgradeToVersion6( DbTransaction action )
        {
            ExtDB.CreateCommand( action, 
                "GRANT ALL PRIVILEGES ON tbl_info TO public;\r\n" +
                "                GRANT ALL PRIVILEGES ON tbl_term TO public;\r\n" +
                "                GRANT ALL PRIVILEGES ON tbl_subterm TO public;\r\n" +
                "                GRANT ALL PRIVILEGES ON tbl_termrelation TO public;" 
            ).ExecuteNonQuery();
        }

        private void UpgradeToVersion7( DbTransaction action )
        {
            // Existing tbl_info rows get NULL in the new column.
            ExtDB.CreateCommand( action, "alter table tbl_info add dailyexportto character varying(255);" ).ExecuteNonQuery();
        }
        /// <summary>
        /// Installs contains_term(sentence, term) as a PL/pgSQL function. A term that contains a
        /// character from the bracket expression is matched with LIKE as a case-insensitive
        /// substring, with its % escaped. Any other term must appear as a whole word, with digits
        /// allowed right before or after. Example: 'tree' matches 'Big Tree' and 'tree2' but not
        /// 'trees', while 'C++' matches 'use c++ here' by substring.
        /// </summary>
        private void UpgradeToVersion8( DbTransaction action )
        {
            //function plgpsql がインストール中かどうかで後段をスイッチするため、ここでのみ先にローカルエラーハンドリングしとく
            ExtDB.CreateCommand( action, "savepoint v8" ).ExecuteNonQuery();
            // After an error, PostgreSQL rejects further statements in the transaction until it
            // rolls back, so the savepoint lets this step recover without losing the earlier
            // steps.
            try 
            {
                ExtDB.CreateCommand( action,
                    "\r\n" +
                    "CREATE OR REPLACE FUNCTION contains_term(sentence text, term text)\r\n" +
                    "RETURNS boolean AS\r\n" +
                    "$BODY$\r\n" +
                    "BEGIN\r\n" +
                    "IF term ~ E'[\\]\\[,.;:#+*~?$%&/()}{]' THEN\r\n" +
                    "   RETURN lower(sentence) LIKE '%'||lower(replace(term, '%', E'\\\\%'))||'%';\r\n" +
                    "ELSE\r\n" +
                    "   RETURN lower(sentence) ~ (E'\\\\y\\\\d*'||lower(term)||E'\\\\d*\\\\y');\r\n" +
                    "END IF;\r\n" +
                    "END;\r\n" +
                    "$BODY$\r\n" +
                    "LANGUAGE plpgsql VOLATILE\r\n" +
                    "COST 100;\r\n" +
                    "\t\t\t\t" ).ExecuteNonQuery();
            }
            catch (Exception)
            {
                // Any failure of the first CREATE is handled as if plpgsql were missing: the
                // transaction returns to the savepoint, the language is created and the same
                // function is created again. An error here reaches UpgradeDatabase and rolls back
                // every step.
                ExtDB.CreateCommand( action, "rollback to savepoint v8" ).ExecuteNonQuery();
                ExtDB.CreateCommand( action,
                    "\r\n" +
                    "CREATE LANGUAGE plpgsql;\r\n" +
                    "CREATE OR REPLACE FUNCTION contains_term(sentence text, term text)\r\n" +
                    "RETURNS boolean AS\r\n" +
                    "$BODY$\r\n" +
                    "BEGIN\r\n" +
                    "IF term ~ E'[\\]\\[,.;:#+*~?$%&/()}{]' THEN\r\n" +
                    "   RETURN lower(sentence) LIKE '%'||lower(replace(term, '%', E'\\\\%'))||'%';\r\n" +
                    "ELSE\r\n" +
                    "   RETURN lower(sentence) ~ (E'\\\\y\\\\d*'||lower(term)||E'\\\\d*\\\\y');\r\n" +
                    "END IF;\r\n" +
                    "END;\r\n" +
                    "$BODY$\r\n" +
                    "LANGUAGE plpgsql VOLATILE\r\n" +
                    "COST 100;\r\n" +
                    "\t\t\t\t" ).ExecuteNonQuery();
            }

        }
    }

}
