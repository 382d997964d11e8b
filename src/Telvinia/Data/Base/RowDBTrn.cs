/*
 * A database row that adds project data to the RowDB columns and is read-only through its indexer.
 */
namespace Telvinia.Data.Base {
	using Telvinia.Component;

	public class RowDBTrn : RowDB<RowDBTrn,TblDBTrn> {
		#region Member
		MetaDataTrnSelect delme;
		#endregion

		public RowDBTrn(string dbname) : base(dbname) {

		}

		public RowDBTrn(string name, int version, CreChgUsrDate creChgUsrDate, int entries, string prjno, string org, bool fin, string lng, string art) : base(name, version, creChgUsrDate, entries) {
			PrjNo = prjno;
			Org = org;
			Fin = fin;
			Lng = lng;
			Art = art;
		}

		/// <summary>
		/// This constructor leaves Lng null, Version and TxtCnt at 0, and CreChgUsrDate null.
		/// </summary>
		public RowDBTrn(string n, string prjno, string org, bool fin, string art) : this(n) {
			PrjNo = prjno;
			Org = org;
			Fin = fin;
			Art = art;
		}

		public string PrjNo {
			get;
		}

		public bool Fin {
			get;
		}

		public string Org {
			get;
		}

		public string Lng {
			get;
		}

		public string Art {
			get;
		}

		public override object this[int i] {
			get {
				// Indexes 0 to 3 come from RowDB, 4 to 8 are PrjNo, Org, Lng, Art and Fin, and any
				// other index throws.
				switch (i) {
				case 0:
				case 1:
				case 2:
				case 3:
					return base[i];
				case 4:
					return PrjNo;
				case 5:
					return Org;
				case 6:
					return Lng;
				case 7:
					return Art;
				case 8:
					return Fin;
				default:
					throw null;
				}
			}
			// Writing by index is not supported.
			set {
				throw new System.NotSupportedException();
			}
		}
	}
}
