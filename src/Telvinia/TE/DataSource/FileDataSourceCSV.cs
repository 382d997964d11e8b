using System;
using System.Collections.Generic;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource {
  /// <summary>
  /// The file data source csv.
  /// </summary>
  public abstract class FileDataSourceCSV : FileDataSource {
    /// <summary>
    /// The col mul.
    /// </summary>
    protected internal int ColMul = 1;

    /// <summary>
    /// Initializes a new instance of the <see cref="FileDataSourceCSV"/> class.
    /// </summary>
    /// <param name="fn">
    /// The fn.
    /// </param>
    /// <param name="key">
    /// The key.
    /// </param>
    /// <param name="app">
    /// The app.
    /// </param>
    /// <param name="file">
    /// The file.
    /// </param>
    /// <param name="culs">
    /// The culs.
    /// </param>
    /// <param name="canadd">
    /// The canadd.
    /// </param>
    /// <param name="canfont">
    /// The canfont.
    /// </param>
    /// <param name="wincc">
    /// The wincc.
    /// </param>
    /// <param name="context">
    /// The context.
    /// </param>
    public FileDataSourceCSV(string fn, string key, ApplicationType app, FileType file, int culs, bool canadd, bool canfont, bool wincc, bool context) : base(fn, key, app, file, culs, canadd, canfont, wincc, context) { }

    /// <summary>
    /// The get trn bw reset.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    protected override void getTrnBWReset(PrgSinkIF ps) { }

    /// <summary>
    /// The get text count.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    public override int GetTextCount(PrgSinkIF ps) { return GetTextCountCSV(ps); }

    /// <summary>
    /// The open.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    public override bool Open(PrgSinkIF ps) { return OpenCSV(); }

    /// <summary>
    /// The do skip 1.
    /// </summary>
    /// <param name="line">
    /// The line.
    /// </param>
    protected virtual bool doSkip1(string line) { return false; }

    /// <summary>
    /// The load rows.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    protected internal override void loadRows(PrgSinkIF ps) {
      fss.resetWFS();
      this.exDSSkipLinesLoad();
      var rowcnt = 0;
      string[] clls = this.exDSParseCSVLine();

      while (clls != null) {
        Tbl.Rows.Add(loadRow(clls, rowcnt++));
        clls = this.exDSParseCSVLine();
        ps.reportFS(fss.WorkFS);
      }
    }

    /// <summary>
    /// The load row.
    /// </summary>
    /// <param name="clls">
    /// The clls.
    /// </param>
    /// <param name="rowi">
    /// The rowi.
    /// </param>
    /// <returns>
    /// The System.Data.DataRow.
    /// </returns>
    protected internal override System.Data.DataRow loadRow(string[] clls, int rowi) { return this.exDSloadRowCSV(clls, rowi); }

    /// <summary>
    /// The save translations.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    /// <param name="data">
    /// The data.
    /// </param>
    /// <param name="cultures">
    /// The cultures.
    /// </param>
    protected override void SaveTranslations(PrgSinkIF ps, object data, List<Cul> cultures) { SaveCSV(ps, data, cultures); }

    /// <summary>
    /// The save rows.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    /// <param name="table">
    /// The table.
    /// </param>
    /// <param name="culs">
    /// The culs.
    /// </param>
    protected internal override void saveRows(PrgSinkIF ps, System.Data.DataTable table, List<CulInd> culs) { saveRowsCSV2(ps, table, culs); }

    /// <summary>
    /// The save row.
    /// </summary>
    /// <param name="row">
    /// The row.
    /// </param>
    /// <param name="culs">
    /// The culs.
    /// </param>
    /// <param name="clls">
    /// The clls.
    /// </param>
    protected internal override void saveRow(System.Data.DataRow row, List<CulInd> culs, string[] clls, int rowi) { this.exDSSaveRowStream(row, culs, clls); }

    /// <summary>
    /// The sep.
    /// </summary>
    protected internal char Sep { get; protected set; }

    /// <summary>
    /// Gets or sets a value indicating whether CSV quotes.
    /// </summary>
    protected internal bool CSVQuotes { get; protected set; }

    /// <summary>
    /// Gets or sets a value indicating whether cSV strip.
    /// </summary>
    protected internal bool csvStrip { get; protected set; }

    /// <summary>
    /// Gets or sets the cSV conf.
    /// </summary>
    public CSVConf2 CSVConf {
      get { return new CSVConf2(Sep, csvStrip, CSVQuotes); }
      set {
        CSVQuotes = value.Quotes;
        csvStrip = value.Strip;
        Sep = value.Sep;
      }
    }

    /// <summary>
    /// The start col.
    /// </summary>
    protected internal int StartCol { get; protected set; }

    /// <summary>
    /// Gets or sets the csvwrite.
    /// </summary>
    protected internal CSVQuote csvwrite { get; protected set; }

    /// <summary>
    /// Gets or sets the line fix load.
    /// </summary>
    protected internal System.Func<string, string> linFixLoad { get; protected set; }

    /// <summary>
    /// Gets or sets the cll fix load.
    /// </summary>
    protected internal System.Func<string, string> cllFixLoad { get; protected set; }

    /// <summary>
    /// Gets or sets the cll fix save.
    /// </summary>
    protected internal System.Func<string, string> cllFixSave { get; protected set; }

    /// <summary>
    /// Gets or sets the encoder save.
    /// </summary>
    protected internal System.Func<string, int, string> encoderSave { get; protected set; }

    /// <summary>
    /// Gets or sets the encoder load.
    /// </summary>
    protected internal System.Func<string, int, string> encoderLoad { get; protected set; }

    /// <summary>
    /// The get separator.
    /// </summary>
    /// <param name="cnt">
    /// The cnt.
    /// </param>
    /// <returns>
    /// The System.Char.
    /// </returns>
    protected internal virtual char GetSeparator(int cnt = 3) { return fss.WorkFS.GetSeparator(cnt); }

    protected bool OpenCSV(int cnt = 3) {
      Open__();

      try {
        Sep = GetSeparator(cnt);
        cols = GetCultures();
      } catch (System.IO.IOException ioe) {
        Close();
        throw new DataSourceException(ioe.Message, ioe);
      }

      return true;
    }

    /// <summary>
    /// The save csv.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    /// <param name="data">
    /// The data.
    /// </param>
    /// <param name="cultures">
    /// The cultures.
    /// </param>
    protected void SaveCSV(PrgSinkIF ps, object data, List<Cul> cultures) {
      if (!(data is System.Data.DataTable))
        throw new DataSourceException("{0}: SaveTranslationsTo: Wrong data format.".exFmt(Key));

      var table = (System.Data.DataTable)data;

      if (cultures.Count == 0)
        return;
      List<CulInd> culs = this.GetCulsToSaveEntry(cultures);

      fss.resetStreams(true);
      try {
        saveRows(ps, table, culs);
      } catch (System.IO.IOException ioe) {
        throw new DataSourceException(ioe.Message, ioe);
      }

      fss.WorkFS.Flush();
    }

    /// <summary>
    /// The get text count csv.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    protected int GetTextCountCSV(PrgSinkIF ps) {
      fss.resetWFS();
      this.exDSSkipLinesLoad();

      var cll = this.exDSParseCSVLine();
      int i = 0;

      while (cll != null) {
        i++;
        cll = this.exDSParseCSVLine();
        ps.reportFS(fss.WorkFS);
      }

      return i;
    }

    /// <summary>
    /// The save rows csv.
    /// </summary>
    /// <param name="ps">
    /// The ps.
    /// </param>
    /// <param name="table">
    /// The table.
    /// </param>
    /// <param name="culs">
    /// The culs.
    /// </param>
    /// <param name="lineSkip">
    /// The line skip.
    /// </param>
    /// <param name="cllsSkip">
    /// The clls skip.
    /// </param>
    protected void saveRowsCSV2(PrgSinkIF ps, System.Data.DataTable table, List<CulInd> culs, Func<string, bool> lineSkip = null, Func<string[], bool> cllsSkip = null) {
      string linesrc;
      var rowcnt = 0;
      int lineno = 0;

      while ((linesrc = fss.MainFS.ReadCSVLine()) != null) {
        ps.reportFS(fss.MainFS);

        if ((Comment != null && linesrc.StartsWith(Comment)) || (linesrc.Length == 0 || lineno < FirstLine)) {
          fss.WorkFS.WriteLine(linesrc);
          lineno++;
          continue;
        }

        if (lineSkip != null && lineSkip(linesrc)) {
          fss.WorkFS.WriteLine(linesrc);
          continue;
        }

        string[] clls = linesrc.ExDSSplitCSVLine(CSVConf);
        if (cllsSkip != null && cllsSkip.Invoke(clls)) {
          fss.WorkFS.WriteLine(linesrc);
          continue;
        }

        var row = table.Rows[rowcnt++];

        if (!row.getChg ())
          fss.WorkFS.WriteLine(linesrc);
        else
          saveRow(row, culs, clls, rowcnt-1);
      }

      fss.WorkFS.Flush();
    }
  }
}
