/*
 * Table of database rows; cols lists five column names, and the base starts with null columns and
 * rows.
 */
namespace Telvinia.Data.Base {
	using System.Collections.Generic;
	using Telvinia.Component;

	public class TblDBTrn : DataTbl<TblDBTrn, RowDBTrn> {
		public static List<string> cols = new List<string> { "colDatabase", "colProjectNo", "colType", "colOrgName", "colFinished" };

		public TblDBTrn() : base(null, null) {

		}
	}
}
