/*
 * Helpers for reading and writing translation rows in CSV streams and spreadsheets. On load,
 * exDSParseCSVLine reads a line through exDSReadCSVLineThrow, skips comments and empty lines,
 * applies linFixLoad, splits with ExDSSplitCSVLine and applies cllFixLoad to each cell.
 * exDSloadRowCSV then turns the cells into a TrnTxts and a new row. On save, exDSSaveRowStream
 * places each selected culture's text at StartCol + ColMul * Col and writes the built line to the
 * work stream. Other helpers convert line breaks per target format, copy header rows and extra
 * columns between sheets, and register cultures parsed from header cells, wrapping IO and culture
 * errors in DataSourceException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Telvinia.Component;
using Telvinia.Data.Base;
using Telvinia.Belneren.IOStream;
using Telvinia.Resources;

namespace Telvinia.TE.DataSource
{
  public static class ExtDSGetTrn
  {

    #region exDs
    /// <summary>
    /// 
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static bool exDSIsCTFlex( this string val)
    {
      return StringOpsXML.StartsEndsWithTextTag( val);
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static TEContentType exDSGetCTFlex( this string val)
    {
      // Text counts as WinCCFlex only when it starts and ends with a text tag; anything else is
      // plain Text.
      if (exDSIsCTFlex( val))
      {
        return TEContentType.WinCCFlex;
      }
      return TEContentType.Text;
    }

    public static TrnTxts exDSGetTrnTxts( this string val)
    {
      // The content type comes from this one value; exDSloadRowCSV uses the first column's result
      // for the whole row.
      return new TrnTxts(exDSGetCTFlex( val));
  }

    // 21.08.18
    public static void exDSAsciiWarn( this FileDataSource fds, string value)
    {
      // One warning per value, carrying all the non-ASCII tags found in it.
      var (found, tags) = StringOpsXML.CheckForNonASCIITags( value);
      if (found)
      {
        fds.OnDataSourceWarning( "info.nonASCIItags", tags);
      }
    }

    public static void exDSXMLCheckThrow( this string value, int rowi, int coli)
    {
      // Throw Exeption if xml is not conform
      if (!StringOpsXML2.IsWinCCFlexXMLConformance( value)) // 01.04.21
      {
        // The message is formatted with row index, column index and value as arguments 0, 1 and 2.
        throw new DataSourceException( string.Format( ExLngTxts.ExlngDefTxt("WinCCFlex.InvalidXLSXML"), rowi, coli, value));
      }
    }

    // 21.10.19 09.08.18
    public static string exDSRepLFTIASave( this string s)
    {
      return s.useLF_N();
    }

    public static string exDSRepLFFlexLoad( this string s)
    {
      return s.useLF_RN();
    }

    public static string exDSRepLFFLexSave( this string s)
    {
      return s.useLF_N();
    }

    // 18.10.19
    public static string exDSRepLFWCC7Save( this string s)
    {
      // Line breaks become placeholders, e.g. "a\r\nb" turns into "a{CR}{LF}b"; exDSRepLFWCC7Load
      // below turns them back.
      return s.Replace("\r", "{CR}").Replace("\n", "{LF}");
    }

    public static string exDSRepLFWCC7Load( this string s)
    {
      return s.Replace("{CR}", "\r").Replace("{LF}", "\n");
    }
    #endregion

    #region CSV loading helper functions
    // 28.11.19
    public static string[] exDSParseCSVLine(this FileDataSourceCSV fds)
    {
      // null means end of input and ends parsing.
      var s = fds.exDSReadCSVLineThrow();
      if (s == null)
        return null;

      // && binds tighter than ||, so a line is skipped when it starts with the set comment prefix
      // or is empty; each skipped line adds one recursive call.
      if ((fds.Comment != null) && s.StartsWith( fds.Comment) || (s.Length == 0))
        return fds.exDSParseCSVLine();

      // 21.09.22
      if (fds.linFixLoad != null)
        s = fds.linFixLoad( s);

      var clls = s.ExDSSplitCSVLine( fds.CSVConf);

      // 18.10.19
      if (fds.cllFixLoad != null)
      {
        for (int i = 0; i < clls.Length; i++)
        {
          clls[i] = fds.cllFixLoad( clls[i]);
        }
      }

      return clls;
    }

    public static string[] ExDSSplitCSVLine( this string s, CSVConf2 csv)
    {
      // A double quote toggles quoted mode and stays in the token; separators inside quotes do not
      // split, e.g. a,"b,c",d with ',' gives a / "b,c" / d.
      bool inquotes = false;

      int lasti = 0;
      var tokens = new List<string>();
      for (int charptr = 0; charptr < s.Length; ++charptr)
      {
        if (s[charptr] == '"')
        {
          inquotes = !inquotes;
        }
        else if ((s[charptr] == csv.Sep) && (!inquotes))
        {
          tokens.Add(s.Substring(lasti, charptr - lasti));
          lasti = charptr + 1;
        }
        // The last token is added at the final character, so "a," gives "a" and "" (Substring(2,
        // 0)); an empty line gives no tokens at all.
        if (charptr == s.Length - 1)
        {
          tokens.Add( s.Substring(lasti, charptr - lasti+1));
        }
      }

      var clls = tokens.ToArray();
      if (csv.Strip)
        DSHelpers.StripCharacters(clls, csv.Quotes);

      return clls;
    }

    // 28.11.19
    public static string exDSReadCSVLineThrow( this FileDataSource fds)
    {
      return fds.fss.WorkFS.exDSReadCSVLineThrow();
    }

    // 28.11.19
    public static string exDSReadCSVLineThrow( this FileReaderWriter frw)
    {
      // Only IOException is wrapped; other exceptions pass through unchanged.
      try
      {
        return frw.ReadCSVLine();
      }
      catch (System.IO.IOException exc)
      {
        throw new DataSourceException( exc.Message, exc);
      }
    }

    public static void exDSSkipLinesLoad( this FileDataSource fds)
    {
      // Reads and discards FirstLine raw lines, with no comment or empty-line skipping.
      for (int i = 0; i < fds.FirstLine; i++)
      {
        fds.exDSReadCSVLineThrow();
      }
    }

    public static void exDSCopyLinesSave( this FileDataSource fds)
    {
      for (int i = 0; i < fds.FirstLine; i++)
      {
        // Copies FirstLine lines unchanged from the main stream to the work stream.
        fds.fss.WorkFS.WriteLine( fds.fss.MainFS.ReadCSVLine());
      }
    }
    
    // 17.09.22
    public static void exDSCopyLinesSave( this FileDataSource fds, Spreadsheet.SheetBase src, Spreadsheet.SheetBase tgt, int maxcols)
    {
      // Sheet indices are 1-based and rows stop before FirstLine, e.g. FirstLine 3 copies rows 1
      // and 2; null cells are skipped, so the target keeps its value there.
      for (int i = 1; i < fds.FirstLine; i++)
      {
        for (int j = 1; j < maxcols + 1; j++)
        {
          string v = src.GetValue( i, j);
          if (v != null)
          {
            tgt.SetValue( i, j, v);
          }
        }
      }
    }

    // 17.09.22
    public static void exDSCopyColsSave( this FileDataSource fds, Spreadsheet.SheetBase src, Spreadsheet.SheetBase tgt, int maxrows, int maxcols)
    {
      // Copies the columns that follow the first CulCol.Count ones, e.g. 2 cultures and maxcols 5
      // copy columns 3 to 5, for rows FirstLine+1 to maxrows.
      for (int i = fds.FirstLine + 1; i < maxrows + 1; i++)
      {
        for (int j = fds.CulCol.Count + 1; j < maxcols + 1; j++)
        {
          string v = src.GetValue( i, j);
          if (v != null)
          {
            tgt.SetValue( i, j, v);
          }
        }
      }
    }

    // 24.11.20
    public static void SetTexts( this DataRow row, TrnTxts tts)
    {
      row.AddTextsMultiCol(tts);
    }

    // 24.11.20
    public static void AddTextsSingleCol( this DataRow row, TrnTxts tts)
    {
      // Single-column layout stores the whole TrnTxts object in the "tts" column.
      row["tts"] = tts;
    }

    // 24.11.20
    public static void AddTextsMultiCol( this DataRow row, TrnTxts tts)
    {
      // The content type is set first, then the raw text of each culture.
      row.setCT( tts.ct);
      foreach (var cul in tts.Culs)
      {
        var txt = tts[cul];
        row.setTxtRaw( cul, txt.Raw);
      }
    }

    // 23.08.22
    public static string[] exDSWCC7hClls( this string[] ss)
    {
      return ss.Select(p => p.exDSWCC7hCll()).ToArray();
    }

    public static string exDSWCC7hCll(this string s) 
    {
      // Quote decoding runs before the WCC7 placeholders are turned back into line breaks.
      return DSHelpers.SafeDecodeQuoteCell( s).exDSRepLFWCC7Load();
    }

    public static string exDSTIAReplaceChars( this string s)
    {
		  // Line breaks are normalized first, then escaped br tags become CRLF, and the listed
		  // formatting tags, &quot; and &apos; are unescaped; other entities stay as they are.
		  return s.useLF_RN()
          .Replace("&lt;br /&gt;","\r\n")
          .Replace("&lt;b&gt;", "<b>")
          .Replace("&lt;/b&gt;", "</b>")
          .Replace("&lt;i&gt;", "<i>")
          .Replace("&lt;/i&gt;", "</i>")
          .Replace("&lt;u&gt;", "<u>")
          .Replace("&lt;/u&gt;", "</u>")
          .Replace("&lt;blink&gt;", "<blink>")
          .Replace("&lt;/blink&gt;", "</blink>")
          .Replace("&quot;", "\"")
          .Replace("&apos;", "'");
    }

    public static DataRow exDSloadRowCSV(this FileDataSourceCSV fds, String[] clls, int rowi)
    {
      // Cells are read by position, so the i-th culture from getAllCuls takes clls[i]; the line
      // needs at least one cell per culture.
      int colj = 0;
      TrnTxts txts = null;
      foreach (var cit in fds.CulCol.getAllCuls())
      {
        // Each cell is decoded with the ANSI code page of its culture before the XML check.
        string s = fds.encoderLoad( clls[colj], cit.Eff.TextInfo.ANSICodePage);
        s.exDSXMLCheckThrow(rowi, colj);
        // Only the first culture column decides the row's content type.
        if (colj == 0)
        {
          txts = s.exDSGetTrnTxts();
        }

        if (txts.ct.IsFacTalk())
        {
          throw null;
        }

        // When the row's type counts as strict XML, a cell not already wrapped in text tags is
        // converted to WinCCFlex form.
        if (txts.ct.IsXMLStrict())
          if (!s.exDSIsCTFlex())
            s = StringOpsXML.ConvertText( TEContentType.WinCCFlex, s);

        txts.Add( cit, s);
        fds.exDSAsciiWarn( s);

        colj += 1;
      }

      return fds.NewRow( txts, new MiscInfo( rowi, rowi, false,
        null, null, null, null, null, null, null, null,
        fds.GlobalLenInfo, null, null, null, null, true, int.MinValue, int.MinValue, null));
    }

    // 21.12.18
    public static List<CulInd> GetCulsToSave2( this DSColIndices inds, List<Cul> culs)
    {
      // Keeps the mapped entries whose effective culture is in culs, in the order of
      // culToCol.Values.
      return inds.culToCol.Values.Where(p => culs.Contains(p.Eff)).Cast<CulInd>().ToList();
    }

    public static List<CulInd> GetCulsToSaveEntry( this FileDataSource fds, List<Cul> culs)
    {
      var cs = new List<CulInd>();

      // One entry per culture in CulCol order, matched on internal or effective culture;
      // unselected ones get -1, which exDSSaveRowStream skips.
      foreach (var ce in fds.CulCol.getAllCuls())
      {
        if (culs.Contains( ce.Int) || culs.Contains( ce.Eff))
        {
          cs.Add( new CulInfoEntry(ce, fds.CulCol.GetIntIndex( ce)));
        }
        else
        {
          cs.Add( new CulInfoEntry(ce, -1));
        }
      }

      return cs;
    }

    public static List<CulInd> GetCulsToSave( this FileDataSource fds, List<Cul> culs)
    {
      var cs = new List<CulInd>();

      foreach (var ce in fds.CulCol.getAllCuls())
      {
        if (culs.Contains( ce.Int) || culs.Contains( ce.Eff))
        {
          cs.Add( new CulInd(ce.Eff, fds.CulCol.GetIntIndex( ce)));
        }
        else
        {
          cs.Add( new CulInd(ce.Eff, -1));
        }
      }

      return cs;
    }

    public static void exDSSaveRowStream( this FileDataSourceCSV fds, DataRow row, List<CulInd> culs, string[] clls)
    {
      int colj = 0;
      foreach (var cit in culs)
      {
        // Col -1 leaves the existing cell in clls untouched.
        if (cit.Col != -1)
        {
          String s = row.getTxtRaw( cit.Eff);

          if (fds.encoderSave != null)
            s = fds.encoderSave( s, cit.Eff.TextInfo.ANSICodePage);

          // 18.10.19
          if (fds.cllFixSave != null)
          {
							s = fds.cllFixSave( s);
          }

          // Target index is StartCol + ColMul * Col, e.g. StartCol 1, ColMul 2 and Col 3 give
          // index 7.
          clls[fds.StartCol + fds.ColMul * cit.Col] = s;
        }

        colj += 1;
      }

      // 18.10.19
      if (fds.cllFixSave != null)
      {
        // Runs over every cell, including the culture cells that already passed cllFixSave above.
        for (int i = 0; i < clls.Length; i++)
        {
          clls[i] = fds.cllFixSave( clls[i]);
        }
      }

      var write = DSHelpers.BuildCSVLine(clls, fds.Sep, fds.csvwrite);
      fds.fss.WorkFS.WriteLine(write);
    }
    #endregion
    #region CSVLines FlexTrn
    public static List<Cul> exDSGetCulFlexRow( this string[] row)
    {
      var culCols = new List<Cul>();
        
      foreach (var cll in row)
      {
        // A cell is split at spaces. One with fewer than two tokens yields null and is skipped;
        // one with more must start with the number form, or Convert.ToInt32 throws.
        var cul = cll.Split(' ').exDSGetCulFlexCll();
        if (cul != null)
        {
          culCols.Add( cul);
        }
      }

      return culCols;
    }

      /// <summary>
      /// Ermittelt die Sprache aus einer Zelle der Form "Sprache(Region) Text"
      /// </summary>
      /// <param name="tokens"></param>
      /// <returns></returns>
      public static Cul exDSGetCulFlexCll( this string[] tokens)
      {
        if (tokens.Length < 2)
          return null;

        // The first token has the form lng(reg) once quotes are removed, e.g. "7(2)" gives lng 7
        // and reg 2.
        int lng = System.Convert.ToInt32(tokens[0].Replace("\"", "").Split('(')[0]);
        int reg = System.Convert.ToInt32(tokens[0].Replace("\"", "").Split('(')[1].Split(')')[0]);

        return CulFac.FromLng_Reg( lng, reg).CreateSafeCulture;
      }

      public static CulIndTxt getCulIndTxtFlex(this string cll, int i)
      {
        var s = cll.Split(' ');
        // The text is only the second space-separated token of the cell.
        return new CulIndTxt( s.exDSGetCulFlexCll(), i, s[1]);
      }

      // 09.12.20
      public static void exDSAddCulFlex(this FileDataSource fds, string cll, int i)
      {
        var cit = cll.getCulIndTxtFlex(i);
        fds.exDSAddCul( cit);
      }
    #endregion
    #region CSVLines INTOUCH
    public static void exDSAddCulIETF(this FileDataSource fds, string s)
    {
      try
      {
        // ArgumentException from creating the culture becomes CultureNotSupported; a duplicate is
        // already turned into a SameCultures DataSourceException inside exDSAddCul, which is not
        // caught here.
        var cul = CulFac.FromIETFRef(s);
        fds.exDSAddCul( cul, s);
      }
      catch (System.ArgumentException exc)
      {
        throw new DataSourceException( string.Format( ExLngTxts.ExlngDefTxt("error.CultureNotSupported"), s), exc);
      }
    }

    // 10.12.20
    public static void exDSAddCulLCID( this FileDataSource fds, string i, string s)
    {
      try
      {
        // Adds directly to CulCol, so an ArgumentException from a duplicate is also reported as
        // CultureNotSupported, naming i.
        var cul = CulFac.FromLCID(i).CreateSafeCulture;
        fds.CulCol.AddInternalCulture(cul, s);
      }
      catch (System.ArgumentException exc)
      {
        throw new DataSourceException( string.Format( ExLngTxts.ExlngDefTxt("error.CultureNotSupported"), i), exc);
      }
    }

    public static void exDSAddCulLngSub(this FileDataSource fds, int lng, int sub, string s)
    {
      try
      {
        var cul = CulFac.FromLng_Reg(lng, sub).CreateSafeCulture;
        fds.exDSAddCul( cul, s);
      }
      catch (System.ArgumentException exc)
      {
        throw new DataSourceException( string.Format( ExLngTxts.ExlngDefTxt("error.CultureNotSupported"), s), exc);
      }
    }

    public static void exDSAddCuls( this FileDataSource fds, IEnumerable<CulIndTxt> cits)
    {
      foreach (var cit in cits)
      {
        fds.exDSAddCul( cit.Eff, cit.Txt);
      }
    }

    // 09,12.20
    public static void exDSAddCul( this FileDataSource fds, CulIndTxt ci)
    {
      fds.exDSAddCul( ci.Eff, ci.Txt);
    }

    public static void exDSAddCul( this FileDataSource fds, Cul c, String s)
    {
      try
      {
        // An ArgumentException from AddInternalCulture is reported as SameCultures.
        fds.CulCol.AddInternalCulture(c, s);
      }
      catch (ArgumentException)
      {
        throw new DataSourceException(ExLngTxts.ExlngDefTxt("error.SameCultures"));
      }
    }
    #endregion
  }
}
