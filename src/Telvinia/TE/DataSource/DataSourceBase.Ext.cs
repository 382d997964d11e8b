/*
 * Helpers used while loading a file data source. getAsian reads every remaining CSV line, feeds
 * one column into an AsianProfile to guess a Chinese culture, and then calls resetWFS so the
 * stream can be read again; it should run before the row reads. parseLengthRef registers length
 * info once per key. exDSTrnCol builds the column factory in a fixed sequence. getColsSimple maps
 * header cells to culture entries and named column indices, registering the cultures on the source
 * as it goes.
 */
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
	public static class ExDS
	{
    /// <summary>
    /// Gibt null zurück falls keine Angabe möglich
    /// </summary>
    /// <param name="profile"></param>
    /// <returns></returns>
    public static Cul getCul( this AsianProfile profile)
    {
      // BIG5 is tested first, so a profile that matches both encodings yields zh-TW.
      if (profile.IsBIG5)
        return CulFac.FromIETF("zh-TW");
      if (profile.IsGBK)
        return CulFac.FromIETF("zh-CN");
      return null;
    }

    /// <summary>
    /// Analyse Zeichensatz, VORSICHT KEIN XML ESCAPE!
    /// </summary>
    /// <param name="fds"></param>
    /// <param name="ori"></param>
    /// <param name="coli"></param>
    /// <returns></returns>
    public static Cul getAsian( this FileDataSourceCSV fds, Cul ori, int coli)
    {
      var profile = new AsianProfile();
      string[] cll;
      // exDSParseCSVLine already skips comment and empty lines and returns null at the end; rows
      // too short to contain column coli are ignored.
      while ((cll = fds.exDSParseCSVLine()) != null)
      {
        if (coli < cll.Length)
        {
          profile.Add( cll[coli]);
        }
      }
      fds.fss.resetWFS();
      
      return profile.getCul();
    }

    /// <summary>
    /// Registriert eine Längeninfo für Referenz und Schrift
    /// </summary>
    /// <param name="fds"></param>
    /// <param name="lenref"></param>
    /// <param name="fnm"></param>
    /// <param name="fsz"></param>
    /// <returns></returns>
    public static string parseLengthRef( this FileDataSource fds, string lenref, string fnm, string fsz)
    {
      // 09.09.21
      string lri = lenref + fnm + fsz;
      // The key joins the three strings with no separator, e.g. "200" + "Arial" + "10" gives
      // "200Arial10"; if all three are empty nothing is registered and "" is returned.
      if (lri != "")
      {
        // The first registration for a key wins; later calls with the same key only return the
        // key.
        if (!fds.LengthInfos.ContainsKey(lri))
        {
          LengthInfo li = LengthInfo.FromWidthFont( lri, lenref, fds.FontInfo.AddOrGet( fnm, fsz));
          fds.LengthInfos.Add( lri, li);
        }
        return lri;
      }
      return "";
    }

    public static TranslationColumnFactory2 exDSTrnCol(this FileDataSource fds)
    {
      // Order of steps: fixed fields, culture columns, source-specific extras, virtual fields,
      // visible columns, the optional line label, then virtual extras.
      var fct = new TranslationColumnFactory2();
      fct.AddFields();
      fct.AddCuls(fds.CulCol, fds.TrnVis);
      fds.XtraCols(fct);
      fct.AddFieldsVirt();
      fct.AddVisCols(fds.cols);

      if (fds.LineLabel != null)
        fct.AddLL( fds.LineLabel);

      fds.XtraColsVirt(fct);

      return fct;
    }

    #region if FileDataSourceCSVingHead
    // 16.10.18
    public static DSColIndices getColsSimple( this FileDataSource fds, List<string> sshi)
    {
      var culsOld = new List<CulIndTxt>();
      // Names are matched in lower case, but the culture test and FromIETF use the original header
      // text sshi[i].
      var ss = sshi.Select(p => p.ToLower()).ToList();

      var clsIgnore = new List<int>();
      var clsExtra = new Dictionary<string, string>();

      for (int i = 0; i < ss.Count; i++)
      {
        // The culture pattern is checked first, so a header that matches it is never treated as
        // Ignore or as an extra column.
        if (CulFac.CUL.IsMatch(sshi[i]))
        {
          culsOld.Add(new CulIndTxt(CulFac.FromIETF(sshi[i]), i));
        }
        else if (ss[i] == "Ignore".ToLower())
        {
          clsIgnore.Add(i);
        }
        else
        {
          // Extra headers are kept only as keys; a repeated name collapses into one entry.
          clsExtra[ss[i]] = null;
        }
      }

      // Cultures are registered before the indices are built; the same culture twice raises a
      // DataSourceException from exDSAddCul.
      fds.exDSAddCuls( culsOld);

      var culsNew = culsOld;
      // IndexOf gives the first match, e.g. headers "de-DE, en-US, WindowName, Font" give wini 2
      // and fonti 3, while textidi, textypei and maxlengthi stay -1.
      var wini = clsExtra.ContainsKey( "WindowName".ToLower()) ? ss.IndexOf( "WindowName".ToLower()) : -1;
      var typi = -1;
      var prpi = -1;
      var textidi = clsExtra.ContainsKey( "TextID".ToLower()) ? ss.IndexOf( "TextID".ToLower()) : -1;
      var textypei = clsExtra.ContainsKey( "texttype") ? ss.IndexOf( "texttype") : -1;
      var propi = -1;
      var hardcodei = -1;
      var maxlengthi = clsExtra.ContainsKey( "maxlength") ? ss.IndexOf( "maxlength") : -1;
      var fonti = clsExtra.ContainsKey( "Font".ToLower()) ? ss.IndexOf( "Font".ToLower()) : -1;

      // -1 marks a column that is not present in the header.
      var cols = new DSColIndices( culsNew, wini, typi, prpi, textidi, textypei, propi, hardcodei, fonti, maxlengthi
        , -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1);
      
      return cols;
    }
    #endregion
	}
}
