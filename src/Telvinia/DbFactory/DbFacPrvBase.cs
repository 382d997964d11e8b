/*
 * A factory whose objects all come from an ADO.NET DbProviderFactory, found by the invariant name
 * the derived class returns from prvName. The provider lookup must happen before getConStr,
 * because a derived getConStr may build its string through prvFac.
 */
namespace Telvinia.DbFactory
{
    using System.Data.Common;
    using Data.Base;

    internal abstract class DbFacPrvBase : DbFacBase
    {
        public DbFacPrvBase(DBAccess dba, string db, bool useSalt = true) : base(dba, db)
        {
            // prvName is called virtually from this constructor, before any derived constructor
            // body runs, so its override must not depend on fields set there. The lookup fails
            // when no provider is registered under that name.
            this.prvFac = DbProviderFactories.GetFactory(this.prvName);
            this.ConStr = this.getConStr(dba, db, useSalt);
        }

        public DbProviderFactory prvFac { get; private set; }

        public override DbDataAdapter CreateDataAdapter()
        {
            return this.prvFac.CreateDataAdapter();
        }

        public override DbParameter CreateParameter()
        {
            return this.prvFac.CreateParameter();
        }

        public override DbConnection CreateConnection()
        {
            // Unlike DBFacPG, this sets the connection string itself, because the provider factory
            // creates connections without one.
            DbConnection result = this.prvFac.CreateConnection();
            result.ConnectionString = this.ConStr;
            return result;
        }

        public override DbConnectionStringBuilder CreateConnectionSB()
        {
            return this.prvFac.CreateConnectionStringBuilder();
        }

        public abstract string prvName { get; }
    }
}
