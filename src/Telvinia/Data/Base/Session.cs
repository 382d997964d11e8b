using Telvinia.Component;
using Telvinia.Str;
using exstr = Telvinia.Component.ExString;

namespace Telvinia.Data.Base
{
	/// <summary>
	/// Session
	/// </summary>
	public class Session : Telvinia.Data.Base.SessionIF, SessionIF1
	{
		/// <summary>
		/// Project database
		/// </summary>
		public DataRowCacheTrn CacheTrn{ get; set; }

		/// <summary>
		/// Translation memory handler
		/// </summary>
		public DataRowCacheTM CacheTM{ get; set; }

        public CacheExtendTrm CacheTrnTrmMarkAsync { get; } = new CacheExtendTrm();

        public TermiCollIF Terminologies { get; set; } = new TermiCollEx();

		/// <summary>
		/// Cultures for project database and user settings (trn and tr will be equal)
		/// </summary>
		public CulPair Culs => DS?.EffCuls;

		/// <summary>
		/// Session
		/// </summary>
		public DSIF DS { get; private set; }
		/// <summary>
		/// Projekt
		/// </summary>
		public ProjectIF Prj { get; private set; }

		public void Set() => Set(null, null);
		public void Set(DSIF ds, ProjectIF p)
		{
			if (hasDS) DS.evTxtChg -= htxtChg;
			DS = ds;
			if (hasDS) DS.evTxtChg += htxtChg;
			Prj = p;
		}
		void htxtChg(TEContentType ct, TxtPair tp, CulPair cp, string n)
		{ if (TM!=null && !TM.LockChanges) TM.UpdateEntry(tp, ct, cp, n); }
		/// <summary>
		/// Current terminology
		/// </summary>
		public TerminologyIF CurTrm => Terminologies.Selected;
		/// <summary>
		/// Translation memory handler
		/// </summary>
		public TranslationMemoryIF TM { get; set; }
		/// <summary>
		/// Translation rights of the begin ot the session
		/// </summary>
		public TaskRights TaskRights { get; set; }
		/// <summary>
		/// Interface to the TEMaster DB
		/// </summary>
		public TEMasterDBIF TEMaster { get; set; }
		/// <summary>
		/// Aktuelle Task
		/// </summary>
		public Task CurrentTask { get; set; }
		public SpellDicManager SpellDicManager { get; set; }
		public TEUserSettingsIF UserSettings { get; set; }

		public bool hasTEM => TEMaster != null;
		public bool hasTM => TM != null;
		public bool hasDS => DS != null;

		public string Username => TEMaster?.Creds?.un;
		public string PasswordPlain => TEMaster?.Creds?.pw;

		public Session(TEUserSettingsIF us) { UserSettings = us;}
	}

}
