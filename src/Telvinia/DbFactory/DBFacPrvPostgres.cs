namespace Telvinia.DbFactory {
	using Telvinia.Data.Base;
	using System.Windows.Forms;
	using Npgsql;

	/// <summary>
	/// Implementation of the ADO.NET Version of the data provider abstraction for Postgres
	/// </summary>
	class DBFacPrvPostgres : DbFacPrvBase {
		public override string prvName {
			get { return @"Npgsql"; }
		}

		protected override string getConStr(DBAccess dba, string dbname, bool useSalt = true) {
			// Postgres COnnection String
			// https://www.connectionstrings.com/postgresql/
			NpgsqlConnectionStringBuilder cs = new NpgsqlConnectionStringBuilder {
				Host = dba.Serverport.Server,
				Port = dba.Serverport.Port,
				Username = dba.crd.un,
				Password = useSalt ? dba.getPWWithSalt(dba.crd.pw) : dba.crd.pw,
				CommandTimeout = 360,
				Database = dbname,
				Timeout = 360,
				ConvertInfinityDateTime = false
			};
			return cs.ConnectionString;
		}

		public DBFacPrvPostgres(DBAccess dba, string db, bool useSalt = true) : base(dba, db, useSalt) { }

		/// <summary>
		/// Clears all connection pools. Connections in use at the time of the method call are closed when they are returned to the pool.
		/// </summary>
		public override void Dispose() {
			NpgsqlConnection.ClearAllPools();
		}
	}
}
