/*
 * Stores context information, binary content with data type, title and description, in
 * tbl_contextinformation and links it to text ids through tbl_translation_contextinfo, opening a
 * fresh connection for each operation. Content bytes are fetched lazily through LoadStream when
 * ContentStream objects are built, while GetAllContent builds a cached CtxTbl whose cell edits
 * HandleColumnChanging writes back. New ids come from LastCid, seeded in the constructor from the
 * largest stored id and raised by CreateContent and StoreFiles. Write paths set HasChanged and
 * raise OnDataChanged, and database failures surface as DataSourceException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

using System.IO;

using Telvinia.DbFactory;
using Telvinia.Data.Base;
using Telvinia.Component;

namespace Telvinia.TE.DataSource
{
/// <summary>
/// Context information store whose rows live in the database opened through dbf__; each public call
/// opens and disposes its own connection.
/// </summary>
public class PostgresDBContextInformation : CtxInfoAbs
    {
        /// <summary>
        /// Highest content id handed out so far; it is -1 only until the constructor's CalcLastCID
        /// runs, then 0 for an empty table.
        /// </summary>
        public int LastCid { get; private set; } = -1;
        public DbFacIF dbf__ { get; }
        /// <summary>
        /// Written into createusr and changeusr on inserts and updates.
        /// </summary>
        public string User { get; }
        /// <summary>
        /// Cached table of all content rows, null until GetAllContent succeeds; StoreContent,
        /// StoreFiles and RemoveContent keep it in step with the database once it exists.
        /// </summary>
        public CtxTbl Tbl { get; private set; }
        /// <summary>
        /// While true, HandleColumnChanging ignores cell changes; StoreContent sets it around
        /// row.load so refreshing a cached row does not issue a second UPDATE.
        /// </summary>
        public bool SuspColChg { get; private set; }

        public PostgresDBContextInformation( DbFacIF factory, string username )
        {
            this.dbf__ = factory;
            this.User  = username;
            // Because ids are queried here, constructing this object already needs a working
            // connection and can throw DataSourceException.
            CalcLastCID();
        }

        #region read actions

        public override int Count
        {
            get
            {
                try
                {
                    using ( var conn = this.dbf__.OpenConnection( false ) )
                    {
                        // Runs the count query on every access; nothing is cached.
                        return Convert.ToInt32( conn.CreateCommand( "SELECT count (id) from tbl_contextinformation" ).ExecuteScalar() );
                    }
                }
                catch ( DbException e )
                {
                    throw new DataSourceException( "Could not retrieve the amount of context information", e );
                }
            }
        }

        /// <summary>
        /// Reads every id to find the largest one; any database error becomes DataSourceException.
        /// </summary>
        void CalcLastCID()
        {
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var tmp = new List<int>();
                    using ( var reader = conn.CreateCommand( "SELECT id FROM tbl_contextinformation" ).ExecuteReader() )
                    {
                        while ( reader.Read() )//read all ids
                        {
                            tmp.Add( (int)reader[ "id" ] );
                        }
                    }
                    tmp.Sort(); //sort ascending
                    // After the ascending sort the last element is the maximum, e.g. ids 4, 9, 2
                    // give 9, so the next CreateContent hands out 10; an empty table gives 0 and
                    // the first new id is 1.
                    this.LastCid = tmp.Count == 0 ? 0 : tmp[ tmp.Count - 1 ]; //get the last one
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the referenced content", e );
            }
        }

        /// <summary>
        /// Handler for CllChging on the cached table that writes one edited cell straight to its
        /// database row, together with change date and user. Only the content column is handled;
        /// any other column throws NotSupportedException. Every path that does not throw returns
        /// false.
        /// </summary>
        protected bool HandleColumnChanging( RowCol rc, object val )
        {
            if ( this.SuspColChg ) { return false; }
            var prop = this.Tbl.Cols[ rc.col ];
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    // The column name is spliced into both the SET target and the parameter name,
                    // so for content the statement reads set content=:content.
                    var comm = conn.CreateCommand( $"UPDATE tbl_contextinformation set {prop}=:{prop}, changedate=:changedate, changeusr=:changeusr WHERE id=:id" );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int64 ) );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "changedate", DbType.DateTime ) );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "changeusr", DbType.String ) );
                    switch ( prop )
                    {
                        case "content":
                            MemoryStream cstm;
                            // A null, DBNull or Stream.Null value is stored as an empty byte
                            // array; any other value must be a MemoryStream or the cast throws
                            // InvalidCastException.
                            if ( val == Stream.Null || val == null || val == DBNull.Value ) { cstm = new MemoryStream( new byte[ 0 ] ); }
                            else { cstm = (MemoryStream)val; }
                            comm.Parameters.Add( this.dbf__.CreateParameter( prop, DbType.Binary ) );
                            // Prepare runs before any values are assigned; id, date and user
                            // values are filled in after the switch.
                            comm.Prepare();
                            comm.Parameters[ prop ].Value = Encode( cstm );
                            break;
                        default: throw new NotSupportedException( prop );
                    }
                    // The row index from the event picks the cached row, whose ID selects the
                    // database row.
                    comm.Parameters[ "id" ].Value = this.Tbl[ rc.row ].ID;
                    comm.Parameters[ "changedate" ].Value = DateTime.Now;
                    comm.Parameters[ "changeusr" ].Value = this.User;
                    comm.ExecuteNonQuery();
                }
                this.HasChanged = true;
                this.OnDataChanged();
                return false;
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not update the content", e );
            }
        }

        /// <summary>
        /// Loader handed to ContentStream so content bytes are read only when needed; returns
        /// Stream.Null when no row has this id.
        /// </summary>
        Stream LoadStream( int id )
        {
            var oldSql = "SELECT content FROM tbl_contextinformation WHERE id = :id";
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( oldSql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int32, id ) );
                    // SequentialAccess lets the blob column be streamed rather than buffered with
                    // the whole row, which ReadAndDecode then reads in chunks.
                    using ( var reader = comm.ExecuteReader( CommandBehavior.SequentialAccess ) )
                    {
                        if ( reader.Read() )
                        {
                            return ReadAndDecode( reader ); //id found
                        }
                        else
                        {
                            return Stream.Null; //id not found
                        }
                    }
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the content", e );
            }
        }

        /// <summary>
        /// Copies the content column into a MemoryStream in 1024-byte chunks.
        /// </summary>
        private Stream ReadAndDecode( DbDataReader reader )
        {
            int bufferSize = 1024;
            byte[] outByte = new byte[ bufferSize ];
            MemoryStream retstream = new MemoryStream( bufferSize );

            long lDataIndex = 0;
            long bytesRead = 0;

            //find content col - != "content" -> will break!
            var contOrd = reader.GetOrdinal( "content" );

            // Get data from db
            bytesRead = reader.GetBytes( contOrd, lDataIndex, outByte, 0, bufferSize );
            // An empty content column yields Stream.Null rather than an empty MemoryStream.
            if ( bytesRead == 0 ) { return Stream.Null; }
            // A full buffer means more may follow: 2500 bytes are read as 1024 and 1024, then the
            // final 452 are written after the loop; exactly 2048 bytes end with a read of 0, so
            // nothing more is written.
            while ( bytesRead == bufferSize )
            {
                retstream.Write( outByte, 0, bufferSize );
                lDataIndex += bufferSize;
                bytesRead = reader.GetBytes( contOrd, lDataIndex, outByte, 0, bufferSize );
            }
            retstream.Write( outByte, 0, (int)bytesRead ); //write last bit

            return retstream;
        }

        /// <summary>
        /// Reads only one row's metadata and returns null when the id does not exist.
        /// </summary>
        public override ContentStream GetContent( int id )
        {
            var sql = "SELECT * FROM tbl_contextinformation WHERE id = :id";
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( sql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int32, id ) );
                    using ( var reader = comm.ExecuteReader() )
                    {
                        if ( reader.Read() )
                        {
                            var dt = reader[ "datatype" ].ToString();
                            var tit = reader[ "title" ].ToString();
                            var desc = reader[ "description" ].ToString();
                            // Stream.Null stands in until the ContentStream calls LoadStream with
                            // this id.
                            return new ContentStream( dt, Stream.Null, id, tit, desc, LoadStream ); //delay reading the content, plz
                        }
                        else
                        {
                            return null; //id not found
                        }
                    }
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the content", e );
            }
        }

        /// <summary>
        /// Only reserves the next id in memory; nothing reaches the database until StoreContent is
        /// called with the returned object.
        /// </summary>
        public override ContentStream CreateContent()
        {
            this.LastCid++;
            return new ContentStream( "", Stream.Null, this.LastCid ); //ctor gets default vals
        }

        /// <summary>
        /// Collects every content id linked to the text id and builds a ContentStream for each
        /// through GetContent, so a link to a content row that no longer exists adds a null entry.
        /// </summary>
        public override List<ContentStream> GetReferencedContent( int stringid )
        {
            var sql = "SELECT cid FROM tbl_translation_contextinfo WHERE tid = :tid";
            List<ContentStream> lst = new List<ContentStream>();
            List<int> cids = new List<int>();
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( sql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "tid", DbType.Int32, stringid ) );
                    using ( var reader = comm.ExecuteReader() )
                    {
                        while ( reader.Read() )
                        {
                            cids.Add( (int)reader[ "cid" ] );
                        }
                        reader.Close();
                    }

                    foreach ( var id in cids )
                    {
                        lst.Add( GetContent( id ) ); //add cont info and has it loaded
                    }
                    return lst;
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the referenced content", e );
            }
        }

        #endregion

        #region write actions

        /// <summary>
        /// Inserts or updates one content row inside a transaction, choosing by whether the id
        /// already exists, then mirrors the result into the cached table if it has been loaded.
        /// </summary>
        public override void StoreContent( ContentStream content )
        {
            var added = false;
            using ( var conn = this.dbf__.OpenConnection( false ) )
            {
                var trans = conn.BeginTransaction();
                try
                {
                    // Encode rewinds the stream first, so its current position does not matter.
                    var blob = (byte[])Encode( content.Stream );
                    var oldsql = "SELECT count (id) FROM tbl_contextinformation WHERE id = :id";
                    var cntComm = trans.CreateCommand( oldsql );
                    cntComm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int32, content.Id ) );
                    // The existence check runs in the same transaction as the write, so the count
                    // and the insert or update commit or roll back together.
                    if ( Convert.ToInt32( cntComm.ExecuteScalar() ) > 0 ) //update
                    {
                        oldsql = "UPDATE tbl_contextinformation SET content = :content, datatype = :datatype, changedate = :changedate, changeusr = :changeusr WHERE id = :id";
                        var comm = trans.CreateCommand( oldsql );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "changedate", DbType.DateTime, DateTime.Now ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "changeusr", DbType.String, this.User ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "datatype", DbType.String, content.DataType ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "content", DbType.Binary, blob ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int64, content.Id ) );
                        comm.ExecuteNonQuery();
                    }
                    else //insert
                    {
                        oldsql = "INSERT into tbl_contextinformation (id, createusr, createdate, changeusr, changedate, datatype, content) VALUES (:id, :createusr, :createdate, :changeusr, :changedate, :datatype, :content)";
                        var comm = trans.CreateCommand( oldsql );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int64, content.Id ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "createusr", DbType.String, this.User ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "createdate", DbType.DateTime, DateTime.Now ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "changedate", DbType.DateTime, DateTime.Now ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "changeusr", DbType.String, this.User ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "datatype", DbType.String, content.DataType ) );
                        comm.Parameters.Add( this.dbf__.CreateParameter( "content", DbType.Binary, blob ) );
                        comm.ExecuteNonQuery();
                        // Remembered so the cached table receives a new row instead of an updated
                        // one.
                        added = true; //insert has been made
                    }
                    trans.Commit();

                    this.HasChanged = true; //set flag that there is data to save
                    if ( this.Tbl != null )
                    {
                        if ( added )
                        {
                            var newrow = new CtxRow();
                            newrow.load( content, (byte[])blob );
                            this.Tbl.Add( newrow );
                        }
                        else
                        {
                            var row = this.Tbl.findFirst( p => p.ID == content.Id ); //should be found
                            // An updated id is expected to have a cached row already; if none is
                            // found a DataSourceException is thrown.
                            if ( row == null ) { throw new DataSourceException( "inconsistent table" ); }
                            this.SuspColChg = true;
                            row.load( content, (byte[])blob );
                            this.SuspColChg = false;
                        }
                    }
                    this.OnDataChanged();
                }
                catch ( DbException e )
                {
                    // Rollback undoes the write; the cached table is untouched because it is only
                    // updated after the commit.
                    trans.Rollback(); //there was an error - discard anything done
                    throw new DataSourceException( "Could not write the context information", e );
                }
            }
        }

        /// <summary>
        /// Inserts one content row per readable file through a single prepared INSERT in one
        /// transaction, using the extension without its dot as data type and the file name as
        /// title. Cancellation rolls the whole batch back and restores LastCid; files that cannot
        /// be read are skipped without consuming an id.
        /// </summary>
        public override void StoreFiles( ICollection<string> files, PrgSinkIF ps )
        {
            // An empty collection returns before any connection is opened, so HasChanged and
            // OnDataChanged are not touched.
            if ( files.Count == 0 ) { return; } //avoid locking the whole db

            // New rows are collected here and added to the cached table only after the transaction
            // ends, so a rollback leaves the table untouched.
            var tmpTbl = new List<CtxRow>(); //avoid lock in sql table to the table
            // Starting id kept so that cancellation or a database error can restore LastCid.
            int lid = this.LastCid;
            var cancelled = false;
            var oldsql = "INSERT into tbl_contextinformation (id, createusr, createdate, changeusr, changedate, datatype, title, content) VALUES (:id, :createusr, :createdate, :changeusr, :changedate, :datatype, :title, :content)";

            using ( DbConnection conn = this.dbf__.OpenConnection( false ) )
            {
                var trans = conn.BeginTransaction();
                try
                {
                    var comm = trans.CreateCommand( oldsql );
                    ExPrgSinkIF.Reset( ps, files.Count );
                    comm.Parameters.Add( dbf__.CreateParameter( "id", DbType.Int64 ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "createusr", DbType.String ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "createdate", DbType.DateTime ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "changedate", DbType.DateTime ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "changeusr", DbType.String ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "datatype", DbType.String ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "content", DbType.Binary ) );
                    comm.Parameters.Add( dbf__.CreateParameter( "title", DbType.String ) );
                    comm.Prepare(); //as this is called often (foreach and a check) we will prepare the statement

                    foreach ( var file in files )
                    {
                        // Cancellation is checked before each file, and rolling back also discards
                        // the files already inserted in this pass.
                        if ( ps.CancellationPending )
                        {
                            trans.Rollback();
                            this.LastCid = lid;
                            tmpTbl.Clear();
                            cancelled = true;
                            break;
                        }

                        Byte[] blob;
                        try
                        {
                            using ( var strm = new FileStream( file, FileMode.Open, FileAccess.Read ) )
                            {
                                blob = (byte[])Encode( strm );
                                strm.Close();
                            }
                        }
                        catch ( Exception ) { continue; } //this file is not available any more, so ignore it or all transaction is aborted
                        //sql stmt
                        this.LastCid++; //assume that file should be added
                        // Progress counts only files that were read, so skipped files leave the
                        // count below files.Count.
                        ExPrgSinkIF.Inc( ps ); //inc progress
                        comm.Parameters[ "id" ].Value = this.LastCid;
                        comm.Parameters[ "createusr" ].Value = this.User;
                        comm.Parameters[ "createdate" ].Value = DateTime.Now;
                        comm.Parameters[ "changedate" ].Value = DateTime.Now;
                        comm.Parameters[ "changeusr" ].Value = this.User;
                        // For example, shots/logo.png gives data type png and title logo.png.
                        comm.Parameters[ "datatype" ].Value = Path.GetExtension( file ).TrimStart( '.' );
                        comm.Parameters[ "content" ].Value = blob;
                        comm.Parameters[ "title" ].Value = Path.GetFileName( file );
                        comm.ExecuteNonQuery();
                        //add to the table
                        if ( this.Tbl != null )
                        {
                            // The row keeps only a flag saying whether the blob is non-empty, not
                            // the bytes themselves.
                            var newrow = new CtxRow( this.LastCid, Path.GetExtension( file ).TrimStart( '.' ), Path.GetFileName( file ), "", blob.Length != 0 ); //saves on getting single images
                            tmpTbl.Add( newrow );
                        }
                    }
                    // After a cancel the transaction was already rolled back inside the loop, so
                    // the commit is skipped.
                    if ( !cancelled )
                    {
                        trans.Commit(); //save all new files
                    }
                }
                catch ( DbException e )
                {
                    // On a database error LastCid is restored and the collected rows are dropped
                    // along with the exception.
                    trans.Rollback(); //there was an error - discard anything done
                    this.LastCid = lid; //reset the starting id, too
                    throw new DataSourceException( "Could not write the context information", e );
                }
                //insert new data into the table
                if ( this.Tbl != null )
                {
                    // After a cancel tmpTbl was cleared, so nothing is added here, yet HasChanged
                    // and OnDataChanged below still run.
                    foreach ( var row in tmpTbl )
                    {
                        this.Tbl.Add( row );
                    }
                }
                this.HasChanged = true; //set flag that there is data to save
                this.OnDataChanged();
            }
        }

        /// <summary>
        /// Links a text id to a content id by inserting one row; the cached table is not touched.
        /// </summary>
        public override void SetContentReference( int stringid, int contentid )
        {
            var sql = "INSERT into tbl_translation_contextinfo (tid, cid) VALUES (:tid, :cid)";
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( sql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "tid", DbType.Int32, stringid ) );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "cid", DbType.Int32, contentid ) );
                    comm.ExecuteNonQuery();
                    this.HasChanged = true; //set flag that there is data to save
                    this.OnDataChanged();
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not set the content reference", e );
            }
        }

        /// <summary>
        /// Deletes the link between the two ids; if no such link exists the DELETE affects no rows
        /// and the change is still signalled.
        /// </summary>
        public override void RemoveContentReference( int stringid, int contentid )
        {
            var sql = "DELETE from tbl_translation_contextinfo WHERE tid=:tid AND cid=:cid";
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( sql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "tid", DbType.Int32, stringid ) );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "cid", DbType.Int32, contentid ) );
                    comm.ExecuteNonQuery();
                    this.HasChanged = true; //set flag that there is data to save
                    this.OnDataChanged();
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not remove the content reference", e );
            }
        }

        /// <summary>
        /// Returns the cached table if present; otherwise loads each row's metadata plus a
        /// content-present flag and caches the result.
        /// </summary>
        public override CtxTbl GetAllContent()
        {
            if ( this.Tbl != null ) { return this.Tbl; }
            // This empty table is replaced once the reader finishes; if loading fails Tbl is reset
            // to null so a later call tries again.
            this.Tbl = new CtxTbl(); //set reference first
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var sql = "SELECT * from tbl_contextinformation";
                    int bufferSize = 100; // Size of the BLOB buffer.
                    byte[] outbyte = new byte[ bufferSize ]; // BLOB buffer
                    using ( var reader = conn.CreateCommand( sql ).ExecuteReader( CommandBehavior.SequentialAccess ) )
                    {
                        var newTbl = new List<CtxRow>();
                        while ( reader.Read() )
                        {
                            var row = new CtxRow( (int)reader[ "id" ], (string)reader[ "datatype" ], (string)reader[ "title" ], (string)reader[ "description" ],
                                                  reader.GetBytes( reader.GetOrdinal( "content" ), 0, outbyte, 0, bufferSize ) != 0 );
                            newTbl.Add( row );
                        }
                        //add as list for less change events
                        this.Tbl = new CtxTbl( newTbl );
                    }
                }
            }
            catch ( DbException e )
            {
                this.Tbl = null;
                throw new DataSourceException( "Could not retrieve the content", e );
            }
            // The handler is attached only after loading, so building the table does not write
            // back; since later calls return at the top, it is attached once per loaded table.
            this.Tbl.CllChging += HandleColumnChanging;
            return this.Tbl;
        }

        /// <summary>
        /// Builds an uncached list of ContentStream objects for all rows, each loading its bytes
        /// lazily through LoadStream.
        /// </summary>
        public override List<ContentStream> GetAllContentAsList()
        {
            var sql = "SELECT * from tbl_contextinformation";
            List<ContentStream> ret = new List<ContentStream>();
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    using ( var reader = conn.CreateCommand( sql ).ExecuteReader() )
                    {
                        while ( reader.Read() )
                        {
                            var cnt = new ContentStream( reader[ "datatype" ].ToString(), Stream.Null, (int)reader[ "id" ], reader[ "title" ].ToString(), reader[ "description" ].ToString(), LoadStream );
                            ret.Add( cnt );
                        }
                    }
                }
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the content", e );
            }
            return ret;
        }

        /// <summary>
        /// Groups link rows by text id: rows (5,1), (5,3), (7,2) give {5: [1, 3], 7: [2]}.
        /// </summary>
        public override Dictionary<int, List<int>> GetContentReferences()
        {
            var sql = "SELECT * FROM tbl_translation_contextinfo";
            Dictionary<int, List<int>> ret = new Dictionary<int, List<int>>();
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    using ( var reader = conn.CreateCommand( sql ).ExecuteReader() )
                    {
                        while ( reader.Read() )
                        {
                            if ( ret.ContainsKey( (int)reader[ "tid" ] ) ) { ret[ (int)reader[ "tid" ] ].Add( (int)reader[ "cid" ] ); } //already have sth. added for this str id
                            else //add new list
                            {
                                ret.Add( (int)reader[ "tid" ], new List<int>() );
                                ret[ (int)reader[ "tid" ] ].Add( (int)reader[ "cid" ] );
                            }
                        }
                    }
                }
                return ret;
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not retrieve the referenced content", e );
            }
        }

        /// <summary>
        /// Deletes the content row, then removes the first cached row with that id; links in
        /// tbl_translation_contextinfo are not deleted here.
        /// </summary>
        public override void RemoveContent( int cid )
        {
            var sql = "DELETE from tbl_contextinformation WHERE id=:id";
            try
            {
                using ( var conn = this.dbf__.OpenConnection( false ) )
                {
                    var comm = conn.CreateCommand( sql );
                    comm.Parameters.Add( this.dbf__.CreateParameter( "id", DbType.Int32, cid ) );
                    comm.ExecuteNonQuery();
                }
                //remove row
                for ( int i = 0; this.Tbl != null && i < this.Tbl.RowCnt; i++ )
                {
                    if ( this.Tbl[ i ].ID == cid ) //found
                    {
                        this.Tbl.Rem( this.Tbl[ i ] );
                        break; //id is unique, escape
                    }
                }
                this.HasChanged = true; //set flag that there is data to save
                this.OnDataChanged();
            }
            catch ( DbException e )
            {
                throw new DataSourceException( "Could not remove the content", e );
            }
        }

        #endregion

        /// <summary>
        /// Rewinds to the start, so the length covers the whole stream, and copies it into a new
        /// byte array; the stream must support seeking, and lengths above int.MaxValue are refused.
        /// </summary>
        public override object Encode( System.IO.Stream data )
        {
            data.Seek( 0, SeekOrigin.Begin );
            var length = data.Length - data.Position;
            if ( length > int.MaxValue ) { throw new DataSourceException( "stream size exceeds limits" ); }
            Byte[] bytes = new Byte[ length ];
            data.Read( bytes, 0, (int)length );
            return bytes;
        }

        /// <summary>
        /// Accepts only a byte array and wraps it in a MemoryStream; any other type throws
        /// DataSourceException, and null fails at the GetType call.
        /// </summary>
        public override System.IO.Stream Decode( object data )
        {
            Byte[] bytes;
            if ( data.GetType() == typeof( byte[] ) ) { bytes = (Byte[])data; }
            else { throw new DataSourceException( "cannot decode non-character data" ); }
            if ( bytes.Length > int.MaxValue ) { throw new DataSourceException( "data size exceeds limits" ); }
            return new System.IO.MemoryStream( bytes );
        }
    }
}
