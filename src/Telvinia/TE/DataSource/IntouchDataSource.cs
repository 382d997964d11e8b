using System;
using System.Collections.Generic;
using System.Data;
using Telvinia;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Str;

namespace Telvinia.TE.DataSource
{
  /// <summary>
  /// A datasource for InTouch (*.csv) files.
  /// </summary>
  /// <remarks>
  /// <para>This datasource was implemented to import/export and edit InTouch files to the TermEditor software.</para>
  /// <para>Supports only ConsistentTerms. Each row has to have the same number of columns.</para>
  /// </remarks>
  [Serializable]
  public class IntouchDataSource : FileDataSourceCSV
  {
    public const string RECIPE = "RECIPE";
    public const string UNIT = "UNIT";
    public const string COMMENT2 = ":";

    /// <summary>
    /// Creates a new IntouchDataSource class. This class represents an InTouch textfile encoded in
    /// UTF-16 ("Unicode") or UTF-8 (usually Chinese) ("CodePage = 936").
    /// </summary>
    /// <param name="filename">Full name of the file.</param>
    public IntouchDataSource(string filename)
      : base(filename, "IntouchDataSource", ApplicationType.InTouch, FileType.CSV, 3, false, false, false, false)
    {
      StartCol = -1;
      FirstLine = 2;
      Comment = COMMENT2;
      CSVConf = CSVConf2.INTOUCH;

      csvwrite = CSVQuote.always;
      encoderSave = StrCvAll.FromUnicode;
      encoderLoad = StrCvAll.ToUnicode;
    }

    /// <summary>
    /// Goes through the header of the document specified by the streamreader to determine the richness of text and the number of columns
    /// </summary>
    /// <returns>A DSColIndices structure initialized with the standard values used for this data source</returns>
    protected override DSColIndices GetCultures()
    {
      int lineno = 0;
      bool succ = true;
      List<string[]> cols = new List<string[]>();

      List<CulIndTxt> cultures = new List<CulIndTxt>();

      fss.resetWFS(); 
      // resets linecounting. An alternative would be saving and restoring the position - but as we only read the first few lines, this should be faster

      while (lineno < 2 & succ)
      {
        string line = this.exDSReadCSVLineThrow();

        if (line == null)
        {
          succ = false;
          break;
        }

        string[] twostr = ExtDSGetTrn.ExDSSplitCSVLine(line, this.CSVConf);
        if (twostr[0].StartsWith(this.Comment))
        {
          cols.Add(twostr);
          lineno++;
        }
        else if (line.Length != 0)  // comment or empty lines are allowed
        {
          succ = false;
        }
      }

      if (!succ || lineno < 2)
      {
        throw new DataSourceException("Languages could not be found.");
      }

      if (cols[0].Length != cols[1].Length)
      {
        throw new DataSourceException("Languages could not be found.");
      }

      for (int rowi = 0; rowi < cols[0].Length; rowi++)
      {
        if (cols[0][rowi].ToUpperInvariant() == RECIPE)
        {
          if (StartCol == -1)
            StartCol = rowi;
          Cul curCul = ResolveLanguage(cols[1][rowi]);
          cultures.Add(new CulIndTxt(curCul == null ? Cul.InvariantCulture : curCul.CreateSafeCulture, rowi, cols[1][rowi]));
        }
      }

      DSColIndices indices = new DSColIndices(cultures, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1,
                              0, -1, -1, -1, -1, -1, -1, -1);
      ExtDSGetTrn.exDSAddCuls(this, cultures);
      return indices;
    }

    /// <summary>
    /// Tries to convert the language name into a CultureInfo object
    /// </summary>
    /// <param name="lang">Language name in any form Windows supports</param>
    /// <returns>A valid CultureInfo object or null</returns>
    private Cul ResolveLanguage(string lang)
    {
      string translatedEngName = null;
      string translatedDisplayName = null;
      string translatedNativeName = null;
      switch (lang.ToLowerInvariant())
      { 
        case "d":
        case "de":
        case "deutsch":
          return CulFac.FromIETF("de-DE", false);
        case "e":
        case "english":
          return CulFac.FromIETF("en", false);
        case "c":
        case "chinese":
          return CulFac.FromIETF("zh-CN", false);
        default:
          if (Cul.DisplayCultures.ContainsKey(lang.ToLowerInvariant()))
            return CulFac.FromIETF(Cul.DisplayCultures[lang.ToLowerInvariant()], false);
          break;
      }

      Cul[] traits = Cul.GetCultures(System.Globalization.CultureTypes.InstalledWin32Cultures);
      foreach (Cul trait in traits)
      {
        translatedEngName = trait.EnglishName.Split('(')[0].Trim();
        translatedDisplayName = trait.DisplayName.Split('(')[0].Trim();
        translatedNativeName = trait.NativeName.Split('(')[0].Trim();

        if (trait.EnglishName == lang || translatedEngName == lang || trait.NativeName == lang || translatedNativeName == lang ||
            trait.DisplayName == lang || translatedDisplayName == lang)

          return CulFac.FromIETF(trait.Name, false);
      }

      traits = Cul.GetCultures(System.Globalization.CultureTypes.NeutralCultures);
      string culName = lang.Split('(')[0];
      foreach (Cul trait in traits)
      {
        if (trait.EnglishName == culName || trait.NativeName == culName || trait.DisplayName == culName)

          return CulFac.FromIETF(trait.Name, false);
      }

      return null;
    }

    /// <summary>
    /// Opens this data source and assumes a header is present.
    /// </summary>
    /// <param name="ps">Informing this object about the progress of this operation (by calling percent() and addText())</param>
    public override bool Open(PrgSinkIF ps)
    {
      return OpenCSV(2);
    }

    /// <summary>
    /// Gets the number of texts in this data source.
    /// </summary>
    /// <param name="ps">Informing this object about the progress of this operation (by calling percent() and addText())</param>
    public override int GetTextCount(PrgSinkIF ps)
    {
      return GetTextCountCSV(ps);
    }

    /// <summary>
    /// Creates a DataRow from the columns of the specified row. (0 based)
    /// </summary>
    /// <param name="clls">Columns of the row</param>
    /// <param name="rowi">Row index in the whole file</param>
    /// <returns>New DataRow</returns>
    protected internal override DataRow loadRow(string[] clls, int rowi)
    {
      var ctxts = new TrnTxts(TEContentType.Text);
      int k = 0;
      foreach (CultureEntry cul in CulCol.getAllCuls())
      {      
        if (StartCol + k < clls.Length)
          ctxts.Add(cul, encoderLoad(clls[StartCol + k], cul.EffANSICodePage));
        k++;
      }

      return NewRow(ctxts, new MiscInfo(rowi, rowi, false, null, null, null, null, null, null, null, clls[0], null, null, null, null, null, true, int.MinValue, int.MinValue, null));
    }

    public override string LineLabel
    {
      get { return ("Text-ID"); }
    }
  }
}
