/*
 * Migrates a PostgreSQL terminology from the tbl_term, tbl_subterm and tbl_termrelation layout to
 * the rel and trm tables, and back. UP copies the data across and renames the old tables to old_*.
 * DN drops the new tables, renames old_* back and sets the stored version to 8.
 */
using System.Linq;
using System.Data.Common;
using Telvinia.Component;
using Telvinia.DbFactory;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// This class contains scripts to migrate a terminology database from V8 to V9 and vice versa
	/// This class consists support only for PostgreSQL databases
	/// </summary>
	public class PGTrmUpgradeV9 : PGTrmUpgrade
	{
		/// <summary>
		/// trm is dropped before rel because trm.rel references rel(uid). The renamed old_* tables
		/// still hold the version 8 data, so restoring their names brings that data back.
		/// </summary>
		public const string DN =
			"\r\n" +
			"drop table trm;\r\n" +
			"drop table rel;\r\n" +
			"alter table old_termrelation rename to tbl_termrelation;\r\n" +
			"alter table old_term rename to tbl_term;\r\n" +
			"alter table old_subterm rename to tbl_subterm;\r\n" +
			"update tbl_info set (version) = (8);\r\n" +
			"drop aggregate concstr(text);\r\n";

		/// <summary>
		/// Creates a text-joining aggregate concstr, then creates rel and trm. It fills rel with
		/// one row per distinct relation id and an empty com. It fills trm first from subterms and
		/// then from terms, leaving out any whose type contains "Description". Those Description
		/// subterms are then joined into trm.com, grouped by term. For Description subterms "A"
		/// then "B", the aggregate yields "\r\nA\r\nB" from the empty initial state, and the outer
		/// trim leaves "A\r\nB".
		/// </summary>
		public const string UP =
			"\r\n" +
			"\r\n" +
			"CREATE OR REPLACE FUNCTION public.concstr2(\r\n" +
			"    t1 text,\r\n" +
			"    t2 text)\r\n" +
			"  RETURNS text AS\r\n" +
			"$BODY$\r\n" +
			"declare ret text;\r\n" +
			"BEGIN\r\n" +
			"select t1 || E'\\r\\n' || t2 into ret;\r\n" +
			"\tRETURN LTRIM(LTRIM(ret, E'r'), E'n');\r\n" +
			"END;\r\n" +
			"$BODY$\r\n" +
			"LANGUAGE plpgsql VOLATILE;\r\n" +
			"\r\n" +
			"create aggregate concstr(text)\r\n" +
			"(\r\n" +
			"\tsfunc = concstr2,\r\n" +
			"\tstype = text,\r\n" +
			"\tinitcond = ''\r\n" +
			");\r\n" +
			"\r\n" +
			"create table rel (\r\n" +
			"uid uuid UNIQUE,\r\n" +
			"com text not null);\r\n" +
			"\r\n" +
			"create table trm (\r\n" +
			"\tuid uuid not null unique, \r\n" +
			"\trel uuid not null references rel(uid), \r\n" +
			"\ttyp text, \r\n" +
			"\ttxt text, \r\n" +
			"\tcul text, \r\n" +
			"\tcat text, \r\n" +
			"\tpos text, \r\n" +
			"\tcrd timestamp with time zone, \r\n" +
			"\tcru text,\r\n" +
			"\tchd timestamp with time zone, \r\n" +
			"\tchu text,\r\n" +
			"\tcom text\r\n" +
			");\r\n" +
			"\r\n" +
			"insert into rel\r\n" +
			"select distinct tbl_termrelation.id, '' from tbl_termrelation;\r\n" +
			"\r\n" +
			"insert into trm -- (id, type, txt, culture, category, pos, crd, cru, chd, chu, description)\r\n" +
			"select s.id, rj.id, s.type, s.txt, tj.culture, '', tj.partofspeech, s.createdate, s.createusr, s.changedate, s.changeusr, '' from tbl_subterm as s\r\n" +
			"left join tbl_term as tj\r\n" +
			"on s.termid = tj.id\r\n" +
			"left join tbl_termrelation as rj\r\n" +
			"on tj.id = rj.termid \r\n" +
			"where not s.type like '%Description%';\r\n" +
			"\r\n" +
			"-- fill trm from terms\r\n" +
			"insert into trm -- (id, type, txt, culture, category, pos, crd, cru, chd, chu, description)\r\n" +
			"select t.id, rj.id, t.type, t.txt, t.culture, t.category, t.partofspeech, t.createdate, t.createusr, t.changedate, t.changeusr, '' from tbl_term as t\r\n" +
			"left join tbl_termrelation as rj\r\n" +
			"on t.id = rj.termid \r\n" +
			"where not t.type like '%Description%';\r\n" +
			"\r\n" +
			"-- set description for trm\r\n" +
			"update trm set com = \r\n" +
			"(\r\n" +
			"select trim(concstr(s.txt), e'\\r\\n') from tbl_subterm as s\r\n" +
			"left join tbl_term as tj\r\n" +
			"on s.termid = tj.id\r\n" +
			"where s.termid = trm.uid\r\n" +
			"and s.type like '%Description%'\r\n" +
			"group by s.termid\r\n" +
			");\r\n" +
			"\r\n" +
			"alter table tbl_termrelation rename to old_termrelation;\r\n" +
			"alter table tbl_term rename to old_term;\r\n" +
			"alter table tbl_subterm rename to old_subterm;\r\n" +
			"\r\n";
		/// <summary>
		/// Both scripts go through exToArray before upGrade or dnGrade runs them one by one.
		/// </summary>
		protected override string[] CmdsUpgrade { get { return UP.exToArray(); } }
		protected override string[] CmdsDnGrade { get { return DN.exToArray(); } }

	}
}
