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
    public class UpgradeDBTrmPG
    {
        // Fields
        private readonly PostgresDBTerminology termi;


        // accesser
        private DbFacIF dbf
        {
            get
            {
                return this.termi.dbf;
            }
        }

        private TEMasterDBIF tem
        {
            get
            {
                return this.termi.master__;
            }
        }

        private int latest
        {
            get
            {
                return this.termi.VersionLatest;
            }
        }


        // Constructors
        public UpgradeDBTrmPG( PostgresDBTerminology termi )
        {
            this.termi = termi;
        }


        // Methods
        public void UpgradeDatabase( PrgSinkIF ps )
        {
            int version = -1;
            using ( DbConnection connection = this.dbf.OpenConnection( false ) )
            {
                DbTransaction action = connection.BeginTransaction();
                try
                {
                    if ( ( long )ExtDB.CreateCommand( action, "select count(*) from pg_tables where schemaname='public' and tablename='tbl_info';" )
                                .ExecuteScalar() == 0x0L ) {

                        this.UpgradeToVersion1( action );
                        version = 1;
                    }
                    else {

                        version = Convert.ToInt32( ExtDB.CreateCommand( action, "select version from tbl_info" ).ExecuteScalar() );
                    }

                    switch ( version ) {

                        case -1:
                            this.UpgradeToVersion1( action );
                            goto case 1;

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
                            new PGTrmUpgradeV9().upGrade( dbf, action );
                            goto case 9; //v9
                        case 9:
                            new PGTrmUpgradeV10().upGrade( dbf,action );
                            goto case 10; //v10
                        case 10:
                            break;
                        default:
                            throw new DataSourceException( "Database upgrade failed. Unknown database version or version newer." );
                    }
                    ;


                    AdaDBTerm.I.updVer( action, this.latest );

                    action.Commit();
                }
                catch ( Exception exception )
                {
                    action.Rollback();
                    throw new DataSourceException( "Database upgrade failed.", exception );
                }
            }
        }




        private void UpgradeToVersion1( DbTransaction dba )
        {
            ExtDB.CreateCommand( dba, "create table tbl_info(infoid serial not NULL,version integer,createdate timestamp with time zone,createusr character varying(255),changedate timestamp with time zone,changeusr character varying(255),CONSTRAINT pk_tbl_info PRIMARY KEY (infoid))" ).ExecuteNonQuery();
            DbCommand command = ExtDB.CreateCommand( dba, "insert into tbl_info (version,changedate,changeusr,createdate,createusr) values (:version,:changedate,:changeusr,:createdate,:createusr)" );
            command.Parameters.Add( this.dbf.CreateParameter( "version", DbType.Int32, 0 ) );
            command.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime, DateTime.Now ) );
            command.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String, "Administrator" ) );
            command.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime, DateTime.Now ) );
            command.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String, "Administrator" ) );
            command.ExecuteNonQuery();
        }

        private void UpgradeToVersion2( DbTransaction dba )
        {
            object obj2 = ExtDB.CreateCommand( dba, "select languages from tbl_info" ).ExecuteScalar();
            Cul sourceLanguage = CulFac.FromIETF( "de-DE", false );
            if ( !( obj2 is DBNull ) )
            {
                sourceLanguage = CulFac.FromIETF( ( string )obj2, false );
            }
            ExtDB.ExCmd( dba, "alter table tbl_info add sourcelanguage character varying(10);" );
            DbCommand command = ExtDB.CreateCommand( dba, "update tbl_info set sourcelanguage=:lang" );
            command.Parameters.Add( this.dbf.CreateParameter( "lang", DbType.String, sourceLanguage.Name ) );
            command.ExecuteNonQuery();
            ExtDB.ExCmd( dba, "alter table tbl_info alter column sourcelanguage set not null;" );
        }

        private void UpgradeToVersion3( DbTransaction action )
        {
            ExtDB.CreateCommand( action, "alter table tbl_term add createdate timestamp with time zone default current_timestamp;alter table tbl_term add changedate timestamp with time zone;alter table tbl_term add createusr text;alter table tbl_term add changeusr text;alter table tbl_term_comment add createdate timestamp with time zone default current_timestamp;alter table tbl_term_comment add changedate timestamp with time zone;alter table tbl_term_comment add createusr text;alter table tbl_term_comment add changeusr text;" ).ExecuteNonQuery();
        }

        private void UpgradeToVersion4( DbTransaction dba )
        {
            //DB値取得
            string lang_src = ExtDB.CreateCommand( dba, "select sourcelanguage from tbl_info" ).ExecuteScalar().ToString();
            Cul sourceLanguage = CulFac.FromIETF( lang_src, false );
            
            //=============================================================================
            // 旧コメントテーブルのコメントを読み込む
            //=============================================================================
            Dictionary<int, SubTerm_V4> dictionary = new Dictionary<int, SubTerm_V4>();
            using ( DbDataReader reader3 = ExtDB.CreateCommand( dba, "select * from tbl_term_comment" ).ExecuteReader() )
            {
                while ( reader3.Read() )
                {
                    if ( reader3[ "txt" ].ToString() != "" )
                    {
                        SubTerm_V4 item = new SubTerm_V4();
                        item.Type = TermType.Description;
                        item.Text = reader3[ "txt" ].ToString();
                        item.CreateDate = Convert.ToDateTime( (reader3[ "createdate" ].ToString() == "") ? DateTime.Now : reader3[ "createdate" ] );
                        item.CreateUser = ( reader3[ "createusr" ].ToString() == "" ) ? tem.Creds.un : reader3[ "createusr" ].ToString();
                        item.ChangeDate = Convert.ToDateTime( (reader3[ "changedate" ].ToString() == "") ? DateTime.Now : reader3[ "changedate" ] );
                        item.ChangeUser = ( reader3[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : reader3[ "changeusr" ].ToString();
                        dictionary.Add( ( int )reader3[ "id" ], item );
                    }
                }
            }

            //=============================================================================
            // （旧）ターム属性にしたがって整理し直し。なお、旧コメントの情報の追記は条件付き
            //=============================================================================
            Dictionary<int, List<MainTerm_V4>> dictionary2 = new Dictionary<int, List<MainTerm_V4>>();
            using ( DbDataReader reader4 = ExtDB.CreateCommand( dba, "select * from tbl_term" ).ExecuteReader() )
            {
                while ( reader4.Read() )
                {
                    int id = Convert.ToInt32( reader4[ "termentryid" ] );
                    Cul culture = CulFac.FromIETF( reader4[ "culture" ].ToString(), false );
                    

                    MainTerm_V4 item = new MainTerm_V4();
                    if ( !dictionary2.ContainsKey( id ) )
                    {

                        dictionary2.Add( id, new List<MainTerm_V4>() );
                    }

                    //旧略語とかに登録できてしまう空のタームを弾く
                    if ( ( reader4[ "txt" ].ToString() != "" ) || ( reader4[ "abbrev" ].ToString() != "" ) )
                    {

                        //旧マスター・旧略語のレコードはここ
                        if ( reader4[ "txt" ].ToString() == "" )
                        {

                            item.ID = id;
                            item.Type = TermType.Abbreviation;
                            item.Text = reader4[ "abbrev" ].ToString();
                            item.Culture = culture;
                            item.Category = "";
                            item.CreateDate = Convert.ToDateTime( (reader4[ "createdate" ].ToString() == "") ? DateTime.Now : reader4[ "createdate" ] );
                            item.CreateUser = ( reader4[ "createusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "createusr" ].ToString();
                            item.ChangeDate = Convert.ToDateTime( (reader4[ "changedate" ].ToString() == "") ? DateTime.Now : reader4[ "changedate" ] );
                            item.ChangeUser = ( reader4[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "changeusr" ].ToString();
                            item.SubTerms = new SortedList<ITerm_V4, object>( new TermComparer_V4() );
                            if ( dictionary.ContainsKey( id ) && ( culture.Equals( sourceLanguage ) ) )
                            {

                                item.SubTerms.Add( dictionary[ id ], null );
                            }

                            dictionary2[ id ].Add( item );
                        }

                        else
                        {

                            item.ID = id;
                            item.Type = TermType.Term;
                            item.Text = reader4[ "txt" ].ToString();
                            item.Culture = culture;
                            item.Category = "";
                            item.CreateDate = Convert.ToDateTime( (reader4[ "createdate" ].ToString() == "") ? DateTime.Now : reader4[ "createdate" ] );
                            item.CreateUser = ( reader4[ "createusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "createusr" ].ToString();
                            item.ChangeDate = Convert.ToDateTime( (reader4[ "changedate" ].ToString() == "") ? DateTime.Now : reader4[ "changedate" ] );
                            item.ChangeUser = ( reader4[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "changeusr" ].ToString();
                            item.SubTerms = new SortedList<ITerm_V4, object>( new TermComparer_V4() );
                            if ( reader4[ "abbrev" ].ToString() != "" )
                            {
                                SubTerm_V4 item3 = new SubTerm_V4();
                                item3.Type = TermType.Abbreviation;
                                item3.Text = reader4[ "abbrev" ].ToString();
                                item3.CreateDate = Convert.ToDateTime( (reader4[ "createdate" ].ToString() == "") ? DateTime.Now : reader4[ "createdate" ] );
                                item3.CreateUser = ( reader4[ "createusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "createusr" ].ToString();
                                item3.ChangeDate = Convert.ToDateTime( (reader4[ "changedate" ].ToString() == "") ? DateTime.Now : reader4[ "changedate" ] );
                                item3.ChangeUser = ( reader4[ "changeusr" ].ToString() == "" ) ? tem.Creds.un : reader4[ "changeusr" ].ToString();
                                item.SubTerms.Add( item3, null );
                            }
                            if ( dictionary.ContainsKey( id ) && ( culture.Equals( sourceLanguage ) ) )
                            {

                                item.SubTerms.Add( dictionary[ id ], null );
                            }

                            dictionary2[ id ].Add( item );
                        }

                    }
                }
            }   //取得完了

            //=============================================================================
            // 重複するタームをDB上の１レコードに入れ直す
            //=============================================================================
            Dictionary<string, MainTerm_V4> dictionary3 = new Dictionary<string, MainTerm_V4>();
            foreach ( KeyValuePair<int, List<MainTerm_V4>> pair in dictionary2 )
            {
                bool flag = false;
                foreach ( MainTerm_V4 item4 in pair.Value )
                {
                    
                    if ( item4.Culture.Equals( sourceLanguage ) )
                    {

                        if ( dictionary3.ContainsKey( item4.Text ) )
                        {
                            flag = true;
                            foreach ( MainTerm_V4 item5 in pair.Value )
                            {
                                if ( item5.Culture.Equals( sourceLanguage ) )
                                {

                                    foreach ( SubTerm_V4 item6 in item5.SubTerms.Keys )
                                    {
                                        if ( !dictionary3[ item4.Text ].SubTerms.ContainsKey( item6 ) )
                                        {

                                            dictionary3[ item4.Text ].SubTerms.Add( item6, null );
                                        }
                                    }
                                    
                                    item5.SubTerms.Clear();
                                }
                                else
                                {

                                    dictionary2[ dictionary3[ item4.Text ].ID ].Add( item5 );
                                }
                            }


                            continue;
                        }
                        
                        dictionary3.Add( item4.Text, item4 );
                    }
                }
                if ( flag )
                {

                    dictionary2[ pair.Key ].Clear();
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
            DbCommand command2 = ExtDB.CreateCommand( dba, "insert into tbl_term (id, type, txt, culture, category, partofspeech, createdate, createusr, changedate, changeusr) values(default, :type, :txt, :culture, '', '', :createdate, :createusr, :changedate, :changeusr)" );
            command2.Parameters.Add( this.dbf.CreateParameter( "type", DbType.String ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "txt", DbType.String ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "culture", DbType.String ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime ) );
            command2.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String ) );
            command2.Prepare();
            DbCommand command3 = ExtDB.CreateCommand( dba, "insert into tbl_subterm (id, termid, type, txt, createdate, createusr, changedate, changeusr) values(default, currval('tbl_term_id_seq'), :type, :txt, :createdate, :createusr, :changedate, :changeusr)" );
            command3.Parameters.Add( this.dbf.CreateParameter( "type", DbType.String ) );
            command3.Parameters.Add( this.dbf.CreateParameter( "txt", DbType.String ) );
            command3.Parameters.Add( this.dbf.CreateParameter( "createdate", DbType.DateTime ) );
            command3.Parameters.Add( this.dbf.CreateParameter( "createusr", DbType.String ) );
            command3.Parameters.Add( this.dbf.CreateParameter( "changedate", DbType.DateTime ) );
            command3.Parameters.Add( this.dbf.CreateParameter( "changeusr", DbType.String ) );
            command3.Prepare();
            DbCommand command4 = ExtDB.CreateCommand( dba, "insert into tbl_termrelation (id, termid) values(:id, currval('tbl_term_id_seq'))" );
            command4.Parameters.Add( this.dbf.CreateParameter( "id", DbType.Int32 ) );
            command4.Prepare();

            foreach ( KeyValuePair<int, List<MainTerm_V4>> pair5 in dictionary2 )
            {
                foreach ( MainTerm_V4 item7 in pair5.Value )
                {
                    command2.Parameters[ "type" ].Value = item7.Type.ToString();
                    command2.Parameters[ "txt" ].Value = item7.Text;
                    command2.Parameters[ "culture" ].Value = item7.Culture.Name;
                    command2.Parameters[ "createdate" ].Value = item7.CreateDate;
                    command2.Parameters[ "createusr" ].Value = item7.CreateUser;
                    command2.Parameters[ "changedate" ].Value = item7.ChangeDate;
                    command2.Parameters[ "changeusr" ].Value = item7.ChangeUser;
                    command2.ExecuteNonQuery();
                    command4.Parameters[ "id" ].Value = pair5.Key;
                    command4.ExecuteNonQuery();
                    foreach ( SubTerm_V4 item8 in item7.SubTerms.Keys )
                    {
                        command3.Parameters[ "type" ].Value = item8.Type.ToString();
                        command3.Parameters[ "txt" ].Value = item8.Text;
                        command3.Parameters[ "createdate" ].Value = item8.CreateDate;
                        command3.Parameters[ "createusr" ].Value = item8.CreateUser;
                        command3.Parameters[ "changedate" ].Value = item8.ChangeDate;
                        command3.Parameters[ "changeusr" ].Value = item8.ChangeUser;
                        command3.ExecuteNonQuery();
                    }
                }
            }

        }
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

        private class TermComparer_V4 : IComparer<ITerm_V4>
        {
            public int Compare( ITerm_V4 x, ITerm_V4 y )
            {
                if ( x.Text.Equals( y.Text ) )
                {
                    if ( x.Equals( y ) )
                    {
                        return 0;
                    }
                    return x.CreateDate.CompareTo( y.CreateDate );
                }
                int num = string.Compare( x.Text, y.Text );
                if ( num == 0 )
                {
                    return string.Compare( x.Text, y.Text, true );
                }
                return num;
            }
        }

        private class MainTerm_V4 : ITerm_V4
        {
            public Cul Culture;
            public string Category;
            public PartOfSpeech PartOfSpeech;
            public SortedList<ITerm_V4, object> SubTerms;

            public override ITerm_V4 Clone()
            {
                MainTerm_V4 num = ( MainTerm_V4 )base.Clone();
                num.Culture = this.Culture;
                num.Category = this.Category;
                num.PartOfSpeech = this.PartOfSpeech;
                num.SubTerms = new SortedList<ITerm_V4, object>( this.SubTerms, new TermComparer_V4() );
                return num;
            }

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

        private class TermRelation_V4
        {
            public int TermRelationID;
            public List<MainTerm_V4> TermsRelated;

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
            Dictionary<Guid, Guid> dictTermRelationID = new Dictionary<Guid, Guid>();
            List<_entry> sub_termid = new List<_entry>();
            List<_entry> termrelation_termid = new List<_entry>();

            //Termの古いIDを記録
            using ( DbDataReader readerTerm = ExtDB.CreateCommand( dba, "select id from tbl_term" ).ExecuteReader() )
            {
                while ( readerTerm.Read() )
                {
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
            ExtDB.CreateCommand( action, "alter table tbl_info add dailyexportto character varying(255);" ).ExecuteNonQuery();
        }
        private void UpgradeToVersion8( DbTransaction action )
        {
            //function plgpsql がインストール中かどうかで後段をスイッチするため、ここでのみ先にローカルエラーハンドリングしとく
            ExtDB.CreateCommand( action, "savepoint v8" ).ExecuteNonQuery();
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
