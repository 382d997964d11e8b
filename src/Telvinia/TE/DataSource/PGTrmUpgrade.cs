/*
 * Base class for one schema step of a terminology database. Subclasses supply the upgrade and
 * downgrade SQL command lists. upGrade or dnGrade runs each command in order as a non-query on the
 * caller's transaction, so a failing command throws and leaves that transaction to the caller.
 */
using System.Data.Common;
using Telvinia.Component;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
	public abstract class PGTrmUpgrade
	{
		/// <summary>
		/// Defaults to true; a subclass overrides it to declare that its step cannot be reversed.
		/// </summary>
		public virtual bool isDowngradable { get { return true; } }
		public void upGrade(DbFacIF dbf, DbTransaction dba)
		{
			foreach (var cmdu in CmdsUpgrade)
			{
				using (var cmd = ExtDB.CreateCommand(dba, cmdu))
				{
					cmd.ExecuteNonQuery();
				}
			}
		}
		public void dnGrade(DbFacIF dbf, DbTransaction dba)
		{
			foreach (var cmdd in CmdsDnGrade)
			{
				using (var cmd = ExtDB.CreateCommand(dba, cmdd))
				{
					cmd.ExecuteNonQuery();
				}
			}
		}
		protected abstract string[] CmdsUpgrade { get; }
		protected abstract string[] CmdsDnGrade { get; }
	}
}
