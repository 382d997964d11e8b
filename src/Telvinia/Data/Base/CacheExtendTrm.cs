/*
 * Keeps term marks on the rows of a translation table up to date, keyed by the int that
 * ExDataRow.getTrnIDInt reads from each row. ChcSet hooks the table's change and delete events, so
 * changed rows are queued and deleted rows leave the queue, and ChcRem unhooks them. The term
 * check mode from user settings decides the work: NONE does nothing, and ALL queues filtered rows
 * first and hidden rows second. Changing the mode tears down the current work and builds it again.
 */
namespace Telvinia.Data.Base {
	using System.Data;
	using Telvinia.Component;

	public abstract class CacheUpdaterTermMarkBase : CacheUpdaterIF<int, DataTable, MarksDocPairWithInds, DataRowCacheTrn> {
		public abstract DataRowCacheTrn ChcTrn_ {
			get;
		}

		/// <summary>A pending term-mark update of the filtered rows RowStartedFiltered..RowEndedFilte, linked to the next (Nx).</summary>
		public int RowStartedFiltered { get; set; }
		public int RowEndedFilte { get; set; }
		public bool JobAdded { get; set; }
		public bool UpdateFailed { get; set; }
		public CacheUpdaterTermMarkBase Nx { get; set; }

		public abstract bool NeedsUpdate(int k);
		public abstract MarksDocPairWithInds RecheckRow(int k);
		public abstract MarksDocPairWithInds RecheckRow(DataRow row, string targetText, bool isParsed);
	}

	public class CacheExtendTrm : CacheExtendBase<int, System.Data.DataRow, System.Data.DataTable, MarksDocPairWithInds, DataRowCacheTrn, CacheUpdaterTermMarkBase> {
		#region Member
		SessionIF Session_;
		DataRowChangeEventHandler hRowChanged, hRowDeleting;
		#endregion

		#region Overrides
		/// <summary>
		/// int.MinValue serves as the key for no valid row.
		/// </summary>
		public override int INVALID {
			get {
				return int.MinValue;
			}
		}

		public override bool eq(int k1, int k2) {
			return k1 == k2;
		}
		#endregion

		#region Properties
		/// <summary>The first of the pending term-mark updates (none are queued as jobs here: rows go to the work queues).</summary>
		public CacheUpdaterTermMarkBase TrmMarkUpdateJobs { get; private set; }

		TermiCollIF Trms {
			get {
				return Session_.Terminologies;
			}
		}

		public TCIF TC {
			get {
				// This is null when there is no terminology collection or it holds none; otherwise
				// it is the selected terminology's TC.
				return this.Trms == null || !this.Trms.hasAnyTermi ? null : this.Trms.Selected.TC;
			}
		}

		public bool hasTC {
			get {
				return TC != null;
			}
		}
		#endregion

		#region Member
		TermCheckMode trmChckMode = TermCheckMode.NONE;
		#endregion

		public CacheExtendTrm() {
		}

		public void init(SessionIF s) {
			Session_ = s;
			try {
				// Only an InvalidCastException from this conversion falls back to NONE.
				this.trmChckMode = (TermCheckMode)System.Convert.ToInt32(Session_.UserSettings.TermMatchOption);
			} catch (System.InvalidCastException) {
				this.trmChckMode = TermCheckMode.NONE;
			}
		}

		public override int RowToID(DataRow v) {
			return ExDataRow.getTrnIDInt(v);
		}

		#region by Konstruktor gesetzt
		public override void ChcSet() {
			// Each handler is created once and reused, so ChcRem detaches the same delegates that
			// ChcSet attached. Calls should come in pairs, because a second ChcSet attaches them
			// again.
			hRowChanged = hRowChanged ?? ((o, e) => this.QRowNew(e.Row));
			hRowDeleting = hRowDeleting ?? ((o, e) => this.removeItemFromQ(e.Row));
			this.ChcTrn_.Tbl.RowChanged += hRowChanged;
			this.ChcTrn_.Tbl.RowDeleting += hRowDeleting;
		}

		public override void ChcRem() {
			this.ChcTrn_.Tbl.RowChanged -= hRowChanged;
			this.ChcTrn_.Tbl.RowDeleting -= hRowDeleting;
		}
		#endregion

		#region Setter
		public TermCheckMode TermCheckMode {
			get {
				return this.trmChckMode;
			}
			set {
				// Setting the current value again does nothing. disposeAll runs before the new
				// mode is stored, so it checks the old mode; going from NONE to ALL therefore
				// skips teardown, since nothing was running.
				if (value != this.trmChckMode) {
					// the work of a bound updater restarts in the new mode (none is bound while no terminology is selected)
					if (updater != null) disposeAll();
					this.trmChckMode = value;
					if (updater != null) generateAll();
				}
			}
		}
		#endregion

		#region Overrides
		bool canWrk {
			get {
				return this.ChcTrn_ != null && hasTC;
			}
		}

		protected override void disposeAll() {
			// Stops the worker before clearing the queue, and only then wipes the marks on every
			// row.
			if (this.TermCheckMode != TermCheckMode.NONE && this.canWrk) {
				stopBW();
				ClearQ();
				ClearData();
			}
		}

		protected override void ClearData() {
			this.ChcTrn_.RowsAllDyn.exForEach(p => ExDataRow.setMarks(p, null));
		}

		protected override void generateAll() {
			enqAll();
			startBW();
		}

		/// <summary>
		/// enqueue all readily available data
		/// </summary>
		protected override void enqAll() {
			if (this.TermCheckMode != TermCheckMode.NONE && this.canWrk) {
				if (this.TermCheckMode == TermCheckMode.ALL) {
					// Other modes than ALL queue nothing here.
					QRowsPri(this.ChcTrn_.RowsFiltered);
					QRowsSec(this.ChcTrn_.RowsHidden);
				}
			}
		}
		#endregion
	}
}
