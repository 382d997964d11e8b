/*
 * Base for database list rows holding a name, version, entry count and creation and change data,
 * read by column index.
 */
namespace Telvinia.Data.Base {
	using Telvinia.Component;

	public abstract class RowDB<SLF, TBL> : DataRowIndexAbs<SLF, TBL> where SLF : DataRowIndexAbs<SLF, TBL> where TBL : DataTbl<TBL, SLF> {
		#region Member
		MetaDataBaseSelect delme2;
		#endregion

		public RowDB(string name) {
			Name = name;
		}

		public RowDB(string name, int version, CreChgUsrDate creChgUsrDate, int entries) : this(name) {
			Version = version;
			// A null CreChgUsrDate becomes an empty one, so column 3 then reads DateTime's
			// default.
			CreChgUsrDate = creChgUsrDate ?? new CreChgUsrDate();
			TxtCnt = entries;
		}

		public string Name {
			get;
		}

		public int Version {
			get;
		}

		public CreChgUsrDate CreChgUsrDate {
			get;
		}

		public int TxtCnt {
			get;
		}

		public override object this[int i] {
			get {
				// Columns 0 to 3 are Name, Version, TxtCnt and the creation date, and any other
				// index throws.
				switch (i) {
				case 0:
					return Name;
				case 1:
					return Version;
				case 2:
					return TxtCnt;
				case 3:
					return CreChgUsrDate.Crd;
				default:
					throw null;
				}
			}
		}
	}
}
