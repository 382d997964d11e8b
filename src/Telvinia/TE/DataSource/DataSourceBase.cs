using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Data.RalroRix;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
	/// <summary>
	/// Base of the translation data sources (files: FileDataSource, databases: IDbDataSource). It holds the
	/// translation table, the cultures and their length and font information, the file name, the lazily made ini
	/// object and undo history, and the change and warning events.
	/// </summary>
	public abstract class DataSourceBase : DSIF
	{
		private IniObject iniObject;
		private HistIF history;
		private DataTable historyTbl;

		#region table, cultures, file
		public DataTable Tbl { get; protected set; }

		public CulEntryColl CulCol { get; } = new CulEntryColl();

		public Cul EffSrcCul => CulCol.Src?.Eff;

		public Cul EffTgtCul => CulCol.Tgt?.Eff;

		public CulPair EffCuls => new CulPair(EffSrcCul, EffTgtCul);

		public string Filename { get; private set; }

		public string Shortname { get; private set; }

		protected void SetFileName(string filename, string shortname)
		{
			Filename = filename;
			Shortname = shortname;
		}

		public bool IsReadOnly { get; set; }

		public bool HasChanged { get; protected set; }

		public bool SuspendColumnChanged { get; set; }

		public LengthInfoColl LengthInfos { get; protected set; } = new LengthInfoColl();

		public FontInfoColl FontInfo { get; protected set; } = new FontInfoColl();

		public bool HasLengthInfo => LengthInfos != null && LengthInfos.Count > 0;

		public bool HasFontInfo => FontInfo != null && FontInfo.Count > 0;

		public LengthInfo GetLengthInfo(string lenref) => LengthInfos.ContainsKey(lenref) ? LengthInfos[lenref] : null;

		/// <summary>the ini of the data source (made on first use)</summary>
		public IniObject IniObject => iniObject ?? (iniObject = CreatNewIniObject());

		protected abstract IniObject CreatNewIniObject();

		/// <summary>undo/redo of the translation table; null while there is no table</summary>
		public HistIF History
		{
			get
			{
				if (Tbl != null && historyTbl != Tbl)
				{
					(history as IDisposable)?.Dispose();
					history = GetHistoryObject();
					historyTbl = Tbl;
				}
				return history;
			}
		}

		protected abstract HistIF GetHistoryObject();

		/// <summary>
		/// Makes the cultures the ini names the source culture (with an optional second source culture, shown too)
		/// and the target culture; the others are hidden.
		/// </summary>
		public void SetSourceAndTargetCulturesFromIni()
		{
			IniSectionLanguage lng = IniObject.Language;
			string src = lng.getLngSrc(), tgt = lng.getLngTgt();
			CulCol.HideAll();
			if (src != null)
			{
				string[] srcs = src.Split(',');
				Cul src2 = srcs.Length > 1 ? CulFac.FromIETF(srcs[1], false) : null;
				CulCol.SetSrc(CulFac.FromIETF(srcs[0], false));
				CulCol.SetVisible(src2, src2 != null);
			}
			if (tgt != null)
				CulCol.SetTgt(CulFac.FromIETF(tgt, false));
		}
		#endregion

		#region rows
		/// <summary>the table with the fields every translation table has (FieldDef.FIELDS_TRANSLATION)</summary>
		protected virtual DataTable CreateTranslationDataTable()
		{
			DataTable tbl = new DataTable();
			foreach (FieldDef fd in FieldDef.FIELDS_TRANSLATION)
				tbl.Columns.Add(new DataColumn(fd.name, fd.type) { DefaultValue = fd.defaultvalue });
			return tbl;
		}

		/// <summary>a new row of the table (not added yet) with its row information</summary>
		protected DataRow NewRow(MiscInfo mi)
		{
			DataRow r = Tbl.NewRow();
			r.setMsc(mi);
			return r;
		}

		public DataRow CreateTranslation() => Tbl.NewRow();

		public void AddTranslation(DataRow row) => Tbl.Rows.Add(row);

		public void RemoveTranslation(object id) => Tbl.Rows.Cast<DataRow>().First(p => p.getTrnID().Equals(id)).Delete();

		/// <summary>source texts without tags</summary>
		public List<string> toRawTxts(PrgSinkIF ps) => GetTranslations(ps).Rows.Cast<DataRow>().Select(p => p.getTxtTT(EffSrcCul)).ToList();

		/// <summary>the words of each source text</summary>
		public List<List<string>> toRawTxtsSplit(PrgSinkIF ps) => toRawTxts(ps).Select(p => p.SplitWords(false)).ToList();

		/// <summary>source and target texts without tags</summary>
		public List<TxtPair> toRawTxtPairs(PrgSinkIF ps) => GetTranslations(ps).Rows.Cast<DataRow>().Select(p => p.getTxtsTT(EffCuls)).ToList();

		/// <summary>clears the texts of a culture in the rows</summary>
		public virtual void ClearTextColumn(PrgSinkIF ps, List<DataRow> rows, Cul cul)
		{
			ps.Reset(rows.Count);
			foreach (DataRow row in rows)
			{
				TextParserIF tp = row.getCT().GetParser();
				DocumentIF doc = tp.RawToDoc(row.getTxtRaw(cul));
				doc.ClearText();
				row.setTxtRaw(cul, tp.DocToRaw(doc));
				ps.Inc();
			}
		}
		#endregion

		#region events
		public event EventHandler DataSourceChanged;
		public event DataChangedHandler DataChanged;
		public event DataSourceWarningHandler DataSourceWarning;
		public event Action<TEContentType, TxtPair, CulPair, string> evTxtChg;

		protected void OnDataSourceChanged() => DataSourceChanged?.Invoke(this, EventArgs.Empty);

		protected void OnDataChanged(int headerid, string columnname) => DataChanged?.Invoke(headerid, columnname);

		public void OnDataSourceWarning(string textid, params object[] args) => DataSourceWarning?.Invoke(ExLngTxts.ExlngDefTxt(textid).exFmt(args));

		public void OnDataSourceWarning(string msg, int uid, string txt) => OnDataSourceWarning(msg, (object)uid, txt);

		/// <summary>tells that a text of a file changed</summary>
		protected void FireTxtChg(TEContentType ct, TxtPair tp, CulPair cp, string file) => evTxtChg?.Invoke(ct, tp, cp, file);
		#endregion

		#region what the data source can do
		public abstract ApplicationType ApplicationType { get; }
		public abstract FileType FileType { get; }
		public abstract int MaxCultures { get; }
		public abstract bool CanImport { get; }
		public abstract bool CanExport { get; }
		public abstract bool CanSave { get; }
		public virtual bool CanSaveAs => true;
		public abstract bool CanAddNewRecords { get; }
		public abstract bool CanChangeFonts { get; }
		public abstract bool SupportsWinCCTags { get; }
		public abstract bool SupportsContextInformation { get; }
		#endregion

		#region open, load, save
		public abstract bool Open(PrgSinkIF ps);
		public abstract void Close();
		public abstract void Dispose();
		public abstract DataTable GetTranslations(PrgSinkIF ps);
		public abstract ColDefGrp GetTranslationColumns();
		public abstract int GetTextCount(PrgSinkIF ps);
		public abstract List<ImportedFileInfo> ImportedFiles { get; }
		public abstract string getFileName(DataRow row);
		public abstract List<KeyValuePair<TEContentType, TxtPair>> getRawTxts(PrgSinkIF ps);
		public abstract int ImportTranslations(TranslationMemoryIF tm, PrgSinkIF ps, List<DataRow> rows, TMRawCacheIF tmc, bool overwrite, List<Cul> usedTgts, bool updTM);
		public abstract void ImportData(PrgSinkIF ps, DataTable tbl, Cul src, Cul tgt);
		#endregion

		#region cells, values, terms, statistics
		public abstract bool LockCell(string tbl, object id, string col, string cul);
		public abstract void UnlockCell(string tbl, object id, string col, string cul);
		public abstract ValueValidationType IsValidValue(string col, object val);
		public abstract int GetTermCount(string t);
		public abstract Dictionary<string, DictionaryType> GetTrmList();
		public abstract List<SimTrnDS> GetTranslationsMatchingTerm(PrgSinkIF ps, string src, CulPair cp);
		public abstract string[] GetStatisticsText(Cul c);

		public string[] GetStatisticsText() => GetStatisticsText(EffTgtCul);

		/// <summary>file data sources need no login</summary>
		public ValidateUserResult ValidateUser(string un, string pw) => ValidateUserResult.OK;

		/// <summary>none by default (SupportsContextInformation)</summary>
		public virtual CtxInfoAbs GetContextInformation() => null;

		/// <summary>the properties of a translation database; a file has none</summary>
		public virtual DBProperties DBProperties
		{
			get { return null; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>only data sources that can change fonts (CanChangeFonts) do</summary>
		public virtual void CopyFonts(CulPair cp, bool backup, BackupFileFormat format, PrgSinkIF ps) => throw new NotSupportedException();

		public virtual void SetFonts(Dictionary<CultureEntry, FontSimpleEx> fonts, bool backup, BackupFileFormat format, PrgSinkIF ps) => throw new NotSupportedException();
		#endregion
	}
}
