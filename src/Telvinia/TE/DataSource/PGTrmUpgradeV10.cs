/*
 * Version 10 step: adds an integer column pri to trm with default 50, and the downgrade drops it
 * again; exToArray turns each script string into the command array.
 */
using System.Data.Common;
using Telvinia.Component;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
	internal class PGTrmUpgradeV10 : PGTrmUpgrade
	{
		const string UP = "\r\nalter table trm add column pri int DEFAULT 50;\r\n";
		const string DN = "\r\nalter table trm drop column pri;\r\n";

		protected override string[] CmdsUpgrade { get { return UP.exToArray(); } }
		protected override string[] CmdsDnGrade { get { return DN.exToArray(); } }
	}
}
