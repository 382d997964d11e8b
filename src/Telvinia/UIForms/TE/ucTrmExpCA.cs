/*
 * A Windows Forms panel that collects terminology export settings: a target XML file, a log text
 * file, Postgres credentials, a masquerade user, a database and a target culture. The constructor
 * builds the inputs and calls the static set method to make a default TrmExpData. It then pushes
 * that default into the controls through the Data setter. The Data getter reads the current
 * control values back into a new TrmExpData.
 */
using System.Windows.Forms;

using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Resources;
using PJLControls;

namespace Telvinia.UIForms.TE
{
	public class ucTrmExpCA : ucWrapPanel
	{
		private readonly ucRequireFile ucTgtFile;
		private readonly ucRequireFile uclogFile;
		private readonly ucTextInput ucUN;
		private readonly ucTextInput ucPW;
		private readonly ucTextInput ucMasq;
		private readonly ucBRABEVIOInputString ucDB;
		private readonly ucCheckInput ucTgtAll;
		private readonly ucBRABEVIOInputCul ucTgtCul;
		private TEMasterDBIF tem;
		private readonly TerminologyIF trm;
		/// <summary>
		/// These are static, so every instance shares them; def is rebuilt on each construction,
		/// while lst keeps the first default it was given.
		/// </summary>
		private static TrmExpData def, lst;
		public ucTrmExpCA(SessionIF s, TerminologyIF trm)
			: this(s.TEMaster, trm) { }
		public ucTrmExpCA(TEMasterDBIF tem, TerminologyIF trm)
			: base(false)
		{
			this.tem = tem;
			this.trm = trm;
			ucTgtFile = new ucRequireFile(false, FileExtEnum.xml, "Target file");
			uclogFile = new ucRequireFile(false, FileExtEnum.txt, "Log file");
			ucUN = new ucTextInput("Postgres User", true);
			ucPW = new ucTextInputPW();
			ucMasq = new ucTextInput("Masq User", true);
			ucDB = new ucBRABEVIOInputString();
			ucTgtAll = new ucCheckInput("All", true);
			ucTgtCul = new ucBRABEVIOInputCul();
			set(trm.NameFull.GetDBFullAddress(), trm.Culs.SrcTech, this.tem.Creds);
			// The culture picker is enabled only while All is unchecked.
			ucTgtAll.evChg += myUpd;
			Data = def;
			bool v = ucTgtFile.Valid;
			lo.Wrap(ucTgtFile, uclogFile, ucUN, ucPW, ucMasq, ucTgtAll, ucTgtCul, new ucBtnsOKCancel());
		}
		private void myUpd() { ucTgtCul.Enabled = !ucTgtAll.Val; }
		/// <summary>
		/// Only the two files and non-blank masquerade and Postgres user names are checked; the
		/// password, database and culture are not.
		/// </summary>
		public override bool Valid
		{
			get
			{
				return
					ucTgtFile.Valid && uclogFile.Valid &&
					!MasqUser.exIsNullOrWS() && !ucUN.Val.exIsNullOrWS();
			}
		}
		private static void set(FullDBAddress fs, Cul src, Creds cr)
		{
			string tgt = null;
			{ def = new TrmExpData(null, tgt, fs, cr ?? new Creds("Administrator", "<password>"), "TELVINIA Global", new CulPair(src, Cul.InvariantCulture)); }
			lst = lst ?? def;
		}
		public string LogFile { get => uclogFile.Val; set => uclogFile.Val = value; }
		public string TgtFile { get => ucTgtFile.Val; set => ucTgtFile.Val = value; }
		public FullDBAddress fs
		{
			get => trm.NameFull.GetDBFullAddress();
			// Only dbname is kept; the getter always rereads the address from trm.
			set => DB = value.dbname;
		}
		public string DB
		{
			get => ucDB.SelectedItem;
			// The list is replaced with the single value, and the selection is cleared first so
			// the old item is dropped.
			set { ucDB.SelectedIndex = -1; ucDB.ItemsRaw = value.exToList(); ucDB.SelectedItem = value; }
		}
		public string MasqUser { get => ucMasq.Val; set => ucMasq.Val = value; }
		public Creds Credentials
		{
			get => new Creds(ucUN.Val, ucPW.Val);
			set { ucUN.Val = value.un; ucPW.Val = value.pw; }
		}
		public CulPair cp
		{
			get => new CulPair(trm.Culs.SrcTech, ucTgtAll.Checked ? Cul.InvariantCulture : ucTgtCul.SelectedItem);
			// A null target or an LCID of 127 ticks All.
			set { ucTgtAll.Checked = value.Tgt == null || value.Tgt.LCID == 127; ucTgtCul.SelectedIndex = -1; ucTgtCul.ItemsRaw = value.Tgt.exToList(); ucTgtCul.SelectedItem = value.Tgt; }
		}
		public TrmExpData Data
		{
			// When All is checked, the target culture is Cul.InvariantCulture; otherwise it is the
			// picked culture.
			get => new TrmExpData(LogFile, TgtFile, fs, Credentials, MasqUser, cp);
			set
			{ if (value != null) { { LogFile = value.LogFile; TgtFile = value.TgtFile; fs = value.DBAddress; MasqUser = value.MasqUser; Credentials = value.PGCredentials; cp = value.cp; } } }
		}
	}
	public class ucTrmExpFrmDta
	{
		public bool UsedOnly { get; internal set; }
		public bool EmptyTgt { get; internal set; }
		public string fn { get; internal set; }
	}
}
