using System.Data.Common;
using Telvinia.Component;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{

/// <summary>
/// Class for simple connection handling (SQL)
/// </summary>
public class TokenCounterDBRead : TokenCounterAbs
{
    private readonly DbFacIF dbf;
    public DbConnection dbc { get; private set; }

    public TokenCounterDBRead( DbFacIF dbf ) { this.dbf = dbf; }

    //do nothing fancy here
    protected override void grb() { this.dbc = this.dbf.OpenConnection( false ); }

    public bool Failed { get; private set; }

    protected override void rel()
    {
        //do nothing fancy here
        this.dbc.Close();
        this.dbc.Dispose();
        this.dbc = null;
    }
}

/// <summary>
/// Of course, in case that this is not wrapped within another context it should be wrapped here,
/// but no type is specified to declare a token counter as a transaction token counter
/// </summary>
public class TokenCounterDB : TokenCounterAbs
{
    private readonly DbFacIF dbf;
    public DbConnection dbc { get; private set; }
    public DbTransaction dba { get; private set; }
    public TriStateEnum FailedStartValue { get; private set; }

    public TokenCounterDB( DbFacIF dbf, TriStateEnum failedStartValue )
    {
        this.dbf = dbf;
        this.FailedStartValue = failedStartValue;
    }

    protected override void grb()
    {
        this.dbc = this.dbf.OpenConnection( false );
        this.dba = this.dbc.BeginTransaction();
        this.Failed = this.FailedStartValue;
    }

    public TriStateEnum Failed { get; set; }

    protected override void rel()
    {
        try
        {
            //case invalid range (throw an exception)
            if ( this.Failed == TriStateEnum.Undefined ) { throw new System.ArgumentException( "no disposal state for data was set" ); }

            if ( this.Failed == TriStateEnum.Yes ) { this.dba.Rollback(); }
            else { this.dba.Commit(); }
        }
        finally
        {
            this.dba.Dispose();
            this.dba = null;
            this.dbc.Close();
            this.dbc.Dispose();
            this.dbc = null;
        }
    }

    public void SetFailed() { this.Failed = TriStateEnum.Yes; }

    public void SetSuccess() { this.Failed = TriStateEnum.No; }
}

}
