/*
 * Backs a translation table with a single file that is edited through a work copy. Open copies the
 * file to a work file (its name plus .tmp) unless one is already there, in which case the source
 * counts as recovered and changed. GetTranslations builds the table once, has the subclass load
 * its rows, accepts that state and then watches column changes to flag edited rows. Saving has the
 * subclass write the table, releases the streams, copies the work file over the file and
 * reacquires them; Close releases the streams and, for a writable source, deletes the work file.
 * Open must run first, since it sets the work file name everything else uses.
 */
using System;
using System.IO;
using System.Data;
using Telvinia.Belneren.IOStream;
using Telvinia.Component;
using Telvinia.Resources;
using Telvinia.Data;
using Telvinia.Data.Base;
using System.Collections.Generic;

namespace Telvinia.TE.DataSource {
  public abstract class FileDataSource : DataSourceBase, DSFileIF {
    /// <summary>
    /// The capability flags and the application, file type and culture count passed to the
    /// constructor; the capability properties below only read them.
    /// </summary>
    private readonly dsCans dscans;
    private readonly dsCaps dscaps;

    protected internal int FirstLine { get; protected set; }
    protected internal string GlobalLenInfo { get; protected set; }
    /// <summary>
    /// GetTranslationColumns adds a length reference column when this is true.
    /// </summary>
    protected internal bool hasGlobalLenInfo { get { return !GlobalLenInfo.exIsNullOrWS (); } }
    protected internal string Comment { get; protected set; }

    /// <summary>
    /// Made once in the constructor; holds the work file name and the main and work streams that
    /// Open, the save methods and Close acquire and release.
    /// </summary>
    protected internal FileStreams fss { get; private set; }

    /// <summary>
    /// Becomes the TableName of the translation table in CreateTranslationDataTable.
    /// </summary>
    public string Key { get; private set; }

    public override ApplicationType ApplicationType { get { return dscaps.app; } }
    public override FileType FileType { get { return dscaps.file; } }
    public DSColIndices cols { get; protected set; }

    public override int MaxCultures { get { return dscaps.maxculs; } }
    public override bool CanAddNewRecords { get { return dscans.canadd; } }
    public override bool CanChangeFonts { get { return dscans.canfont; } }
    public override bool SupportsWinCCTags { get { return dscans.wincc; } }
    public override bool SupportsContextInformation { get { return dscans.context; } }

    /// <summary>
    /// Only stores capabilities, file name and key and makes the stream holder; no file is touched
    /// until Open.
    /// </summary>
    public FileDataSource (string fn, string key, ApplicationType app, FileType file, int culs, bool canadd, bool canfont, bool wincc, bool context) {
      dscans = new dsCans(canadd, canfont, wincc, context);
      dscaps = new dsCaps(app, file, culs);
      SetFileNameFile(fn);
      Key = key;
      fss = new FileStreams(this);
    }

    /// <summary>
    /// Also used by save-as, so Filename and Shortname follow the new file.
    /// </summary>
    protected void SetFileNameFile(string fn) { SetFileName(fn, fn.ExRemoveExtension()); }

    public override string getFileName(DataRow row) { return Filename; }

    /// <summary>
    /// The row change flag takes Recovered, so rows loaded while a work file found at Open is in
    /// use start as changed, and rows from a fresh copy do not.
    /// </summary>
    protected internal DataRow NewRow(TrnTxts tts, MiscInfo mi) {
      var r = NewRow(mi);
      r.setChg(Recovered);
      r.SetTexts(tts);
      return r;
    }

    protected virtual void getTrnBefHook() { }
    protected virtual void getTrnAftHook() { }
    protected virtual void appendCols() { }
    protected abstract void getTrnBWReset(PrgSinkIF ps);
    protected internal abstract void loadRows(PrgSinkIF ps);
    protected internal abstract DataRow loadRow(string[] clls, int rowi);
    protected internal abstract void saveRows(PrgSinkIF ps, DataTable table, List<CulInd> culs);
    protected internal abstract void saveRow(DataRow row, List<CulInd> culs, string[] clls, int rowi);
    protected abstract DSColIndices GetCultures();
    protected abstract void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures);

    /// <summary>
    /// The table is built on the first call only; later calls return the same object. Order: base
    /// columns, text columns, the subclass's extra columns, misc columns, then the before-hook, the
    /// reset and the row load.
    /// </summary>
    public override DataTable GetTranslations(PrgSinkIF ps) {
      if (Tbl != null)
        return Tbl;
      Tbl = CreateTranslationDataTable();
      this.AddTxts();
      appendCols();
      this.AddMisc();
      getTrnBefHook();
      getTrnBWReset(ps);
      loadRows(ps);
      // Marks every loaded row Unchanged, so row states start from the loaded content.
      Tbl.AcceptChanges();
      // Attached only after loading, so filling the rows does not flag them changed or raise
      // DataSourceChanged.
      Tbl.ColumnChanged += HandleColumnChanged;
      getTrnAftHook();
      return Tbl;
    }

    protected override DataTable CreateTranslationDataTable() {
      var tbl = base.CreateTranslationDataTable();
      tbl.TableName = Key;
      return tbl;
    }

    public virtual void XtraCols(TranslationColumnFactory2 fl) { }
    public virtual void XtraColsVirt(TranslationColumnFactory2 fl) { }

    public override ColDefGrp GetTranslationColumns() {
      var fl = this.exDSTrnCol();
      if (hasGlobalLenInfo) fl.AddLengthRef();
      return fl.Table;
    }

    /// <summary>
    /// Edits to any column outside those matched by isDtaNewChg flag the row, set HasChanged and
    /// raise DataSourceChanged; an edit to the new line label also copies its current value into
    /// the old one.
    /// </summary>
    protected virtual void HandleColumnChanged(object sender, DataColumnChangeEventArgs e) {
      if (e.Row.RowState == DataRowState.Deleted)
        throw new NotSupportedException("row deletion is not supported.");

      if (!e.Column.ColumnName.isDtaNewChg()) {
        e.Row.setChg(true);
        HasChanged = true;
        OnDataSourceChanged();
      }

      if (e.Column.ColumnName.isDtaLLNew()) {
        // A Detached row, made by CreateTranslation or NewRow but not yet added, gets no line
        // label copy.
        if (e.Row.RowState == DataRowState.Detached)
          return;
        e.Row.setLLOld((string)e.Row["linelabelnew", DataRowVersion.Current]);
      }
    }

    public virtual bool TrnVis { get { return false; } }
    public virtual string LineLabel { get { return null; } }


    /// <summary>
    /// A writable source works on the main stream; a read-only one on the work stream, which SetWFN
    /// points at the file itself and which is the only stream Open acquires then.
    /// </summary>
    public FileReaderWriter FileStream {
      get {
        if (!IsReadOnly)
          return fss.MainFS;
        else
          return fss.WorkFS;
      }
    }

    public virtual long StreamCRC { get { return DSHelpers.CalculateCRC(FileStream); } }

    /// <summary>
    /// Seeks to 0 first, so the result is the whole stream and the position is left at its end.
    /// </summary>
    public virtual byte[] StreamBytes {
      get {
        BinaryReader br = new BinaryReader(FileStream);
        br.BaseStream.Seek(0, System.IO.SeekOrigin.Begin);
        return br.ReadBytes((int)FileStream.Length);
      }
    }

    /// <summary>
    /// Set by Open: true when the work file already existed and was taken as it was.
    /// </summary>
    public bool Recovered { get; protected set; }

    public override bool CanSave { get { return !IsReadOnly; } }
    public override bool CanExport { get { return false; } }
    public override bool CanImport { get { return false; } }

    public override List<ImportedFileInfo> ImportedFiles { get { return new ImportedFileInfo(Filename, ApplicationType, FileType, CulCol, 0).exToList(); } }

    public override bool Open(PrgSinkIF ps) { return Open__(); }

    /// <summary>
    /// SetWFN runs first because every later step uses WorkFN. Read-only opens just the work stream
    /// and copies nothing; writable keeps an existing work file or copies the file to it, then
    /// opens both streams, and any failure there becomes a DataSourceException.
    /// </summary>
    protected bool Open__() {
      fss.SetWFN();

      if (IsReadOnly) {
        fss.AcquireWFS();
      } else {
        try {
          // If work file does not exists only copy master file
          // If found take it.
          if (!File.Exists(fss.WorkFN)) {
            File.Copy(Filename, fss.WorkFN);
            Recovered = false;
          } else
            HasChanged = Recovered = true;

          fss.AcquireStreams();
        } catch (Exception e) {
          throw new DataSourceException("File could not be opened", e);
        }
      }

      return true;
    }

    /// <summary>
    /// Saves a copy of the table, so the live table is untouched; unlike the full save it copies no
    /// file and leaves HasChanged and the row change flags as they are. Does nothing when read-only
    /// or before the table is loaded.
    /// </summary>
    public virtual void Autosave(PrgSinkIF ps, List<Cul> cultures) {
      if (IsReadOnly) return;

      if (Tbl == null)
        return;
      var auto_tbl = Tbl.Copy();
      SaveTranslations(ps, auto_tbl, cultures);
    }

    /// <summary>
    /// Writes the table, optionally backs up the file, releases both streams, copies the work file
    /// over the file and clears each row's change flag. The finally block reopens the main and work
    /// streams whether or not this worked. Errors other than DataSourceException are wrapped in
    /// one; HasChanged is cleared and DataSourceChanged raised only on success.
    /// </summary>
    public virtual void SaveTranslations(List<Cul> cultures, bool backup, BackupFileFormat backupformat, PrgSinkIF ps) {
      if (IsReadOnly)
        throw new InvalidOperationException("SaveTranslations: File is readonly");

      try {
        ps.Reset("actions.SaveData".ExlngDefTxt(), 0);
        SaveTranslations(ps, Tbl, cultures);

        // Taken before the copy below, so the backup is of the file as it was before this save.
        if (backup)
          DSHelpers.BackupFile(Filename, backupformat);

        // Both streams are closed before the copy, so neither holds the file or the work file
        // open.
        fss.ReleaseStreams();
        File.Copy(fss.WorkFN, Filename, true);

        foreach (DataRow row in Tbl.Rows)
          row.setChg(false);

      } catch (Exception e) {
        if (e is DataSourceException) { throw; }
        throw new DataSourceException("Saving the DataSource failed.", e);
      } finally {
        fss.ReleaseStreams();
        try {
          fss.AcquireFS();
          // ReleaseStreams above already closed the work stream, so this finds it null, and
          // AcquireWFS then reopens it.
          fss.ReleaseWFS();
          fss.AcquireWFS();
        } catch (Exception) { throw; }
      }

      HasChanged = false;
      OnDataSourceChanged();
    }

    /// <summary>
    /// Save-as: writes the table, copies the work file to the new name and to the new name plus
    /// .tmp. WToken closes the work stream and hands AcquireWFS to its token; Token does the same
    /// for the main stream around deleting the old work file and switching Filename. Row change
    /// flags stay set and no DataSourceChanged is raised.
    /// </summary>
    public virtual void SaveTranslations(PrgSinkIF ps, string filename, List<Cul> cultures) {
      if (IsReadOnly)
        throw new InvalidOperationException("SaveTranslations: File is readonly");

      SaveTranslations(ps, Tbl, cultures);

      using (fss.WToken()) {
        try {
          File.Copy(fss.WorkFN, filename, true);
          // This copy becomes the new work file once SetWFN runs below.
          File.Copy(fss.WorkFN, filename + ".tmp", true);
        } catch (Exception e) {
          throw new DataSourceException("File could not be saved to " + filename, e);
        }

        using (fss.Token()) {
          File.Delete(fss.WorkFN);
          // Runs while the main stream is closed, so the AcquireFS kept by the token opens the new
          // file.
          SetFileNameFile(filename);
        }
        // Runs before the outer token ends, so the work stream is reopened on the new .tmp file.
        fss.SetWFN();
      }

      HasChanged = false;
    }

    /// <summary>
    /// Closes the work stream; a writable source also deletes the work file and closes the main
    /// stream. Filename and the table are dropped, so a later GetTranslations builds a new table.
    /// </summary>
    public override void Close() {
      fss.ReleaseWFS();

      if (!IsReadOnly) {
        fss.deleteW();
        fss.ReleaseFS();
      }

      SetFileName(null, null);
      if (Tbl != null)
        Tbl.Clear();
      Tbl = null;
    }

    public override void Dispose() { fss.ReleaseStreams(); }

    /// <summary>
    /// Tests each row's raw source text of the given pair, converted for the row's content type,
    /// and collects matches with empty ids. A blank term skips every row and gives an empty list;
    /// cancelling through ps stops the scan and also returns an empty list, not the matches so far.
    /// </summary>
    public override List<SimTrnDS> GetTranslationsMatchingTerm(PrgSinkIF ps, string term, CulPair cp) {
      List<SimTrnDS> simTrns = new List<SimTrnDS>();

      foreach (DataRow r in Tbl.Rows) {
        if (ps != null && ps.CancellationPending)
          break;
        if (term.Trim() == "")
          continue;

        var txtsr = r.getTxtsRaw(cp);
        var ct = r.getCT();
        if (DSHelpers.ContainsTerm(StringOpsXML.TagNatToTelviniaTT(ct, txtsr.Src), term))
          simTrns.Add(new SimTrnDS("", 0, txtsr, cp, "", ct));
      }

      if (ps != null && ps.CancellationPending)
        { simTrns.Clear (); return simTrns; }

      return simTrns;
    }

    public override List<KeyValuePair<TEContentType, TxtPair>> getRawTxts(PrgSinkIF ps) { return this.CreateTM2(ps); }

    /// <summary>
    /// Cell locks always succeed, and unlocking does nothing.
    /// </summary>
    public override bool LockCell(string sourcetable, object id, string column, string culture) { return true; }
    public override void UnlockCell(string sourcetable, object id, string column, string culture) { }

    /// <summary>
    /// The ini is the file name plus .te3.ini and is opened read-only when the source is.
    /// </summary>
    protected override IniObject CreatNewIniObject() { return new IniObjectFile(Filename + ".te3.ini", IsReadOnly); }
    /// <summary>
    /// Rows are found again by translation id, and edits to the rowchg and rownew columns are not
    /// recorded.
    /// </summary>
    protected override HistIF GetHistoryObject() { return new HistoryFile(Tbl, x => x.getTrnID()) { IgnoredColumns = IgnoreCols }; }

    private static readonly string[] IgnoreCols = new string[] { "rowchg", "rownew" };

    public override string[] GetStatisticsText(Cul c) {
      return new StatsFormatterBruttoFile(new ExStats().go1(Tbl, EffCuls), Filename, c).Lines;
    }

    /// <summary>
    /// Loads the own table first, which attaches the handler to it, then replaces it; removing
    /// before adding leaves the handler on the new table exactly once, even when the same table
    /// comes in again.
    /// </summary>
    public override void ImportData(PrgSinkIF ps, DataTable tbl, Cul src, Cul tgt) {
      GetTranslations(ps);
      Tbl = tbl;
      Tbl.ColumnChanged -= HandleColumnChanged;
      Tbl.ColumnChanged += HandleColumnChanged;
    }

    private Action<DataRow, FullRowTxts, string> getSaveTrn() { return PersistText; }

    /// <summary>
    /// The callback TranslationImport writes through: it sets the text of the pair's target
    /// culture, flags the row and sets HasChanged, but raises no event per row.
    /// </summary>
    private void PersistText(DataRow row, FullRowTxts rowTxts, string trn) {
      row.setTxtRaw(rowTxts.cp.Tgt, trn);
      row.setChg(true);
      HasChanged = true;
    }


    /// <summary>
    /// Builds an import map from the cache and target cultures, warns once with the duplicate count
    /// if there are any, then imports through PersistText. Meanwhile the memory's LockChanges is
    /// the opposite of updTM and SuspendColumnChanged is true; finally resets both to false.
    /// DataSourceChanged is raised once at the end when HasChanged is set; errors become a
    /// DataSourceException.
    /// </summary>
    public override int ImportTranslations(TranslationMemoryIF tm, PrgSinkIF ps, List<DataRow> rows, TMRawCacheIF import, bool ow, List<Cul> usedTgts, bool updTM) {
      var im_map = TranslationImport.CreImportMapFile(import, usedTgts);
      if (im_map.duplicates > 0)
        OnDataSourceWarning("warning.ImportMultipleTranslations", im_map.duplicates);

      try {
        if (tm != null)
          tm.LockChanges = !updTM;

        SuspendColumnChanged = true;
        var cnt = TranslationImport.ImportAll(this, getSaveTrn(), ps, rows, ow, im_map);

        if (HasChanged)
          OnDataSourceChanged();

        return cnt;
      } catch (Exception e) {
        throw new DataSourceException("Translation import failed.", e);
      } finally {
        if (tm != null)
          tm.LockChanges = false;
        SuspendColumnChanged = false;
      }
    }

    public override int GetTermCount(string txt) {
      throw new System.Exception("The method or operation is not implemented.");
    }

    public override Dictionary<string, DictionaryType> GetTrmList() { return new Dictionary<string, DictionaryType>(); }

    /// <summary>
    /// Files do no value checking and answer NODATASOURCE for every column.
    /// </summary>
    public override ValueValidationType IsValidValue(string column, object value) { return ValueValidationType.NODATASOURCE; }
  }
}
