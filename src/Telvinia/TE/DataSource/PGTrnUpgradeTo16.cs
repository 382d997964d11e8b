/*
 * Schema step that adds a non-null boolean column uncompressed, default false, to tbl_expand and
 * tbl_expand_rev, and drops it on downgrade; the step stays downgradable as in the base.
 */
using Telvinia.DbFactory;
using System.Data.Common;
using System.Windows.Forms;

namespace Telvinia.TE.DataSource
{
	public class PGTrnUpgradeTo16 : PGTrmUpgrade
	{
		public override bool isDowngradable => base.isDowngradable;
		protected override string[] CmdsUpgrade => new string[] {
			"alter table tbl_expand add column uncompressed boolean not null default false;",
			"alter table tbl_expand_rev add column uncompressed boolean not null default false;"
		};
		protected override string[] CmdsDnGrade => new string[] {
			"alter table tbl_expand drop column uncompressed;",
			"alter table tbl_expand_rev drop column uncompressed;"
		};
	}

}
