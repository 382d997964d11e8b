/*
 * Extension methods that add columns to the DataTable behind a data source. Culture columns come
 * from AddTxts, which calls AddCuls2 on the source; that passes each entry of CulCol.getAllCuls()
 * through its effective Cul to AddCul, one string column per culture in that order. The other
 * methods add single columns for a text bundle, misc info, old and new line labels, a length
 * reference and two comments. Column names must be unique within the table, so calling one of
 * these twice on the same table makes DataTable.Columns.Add throw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Telvinia.Data.Base;

namespace Telvinia.TE.DataSource
{
  public static class ExtDSCols
  {
    // 24.12.18
    internal static void AddTxts( this DataSourceBase fds)
    {
      fds.AddCuls2();
    }
    
    // 24.12.18
    internal static void AddTxts2( this DataSourceBase fds)
    {
        var ctc = new DataColumn("tts", typeof (string));
        // With AllowDBNull false, each row must carry a value in "tts" when it is added to the
        // table; AddTextsSingleCol in ExtDSGetTrn writes this column.
        ctc.AllowDBNull = false;
        ctc.DefaultValue = null;
        fds.Tbl.Columns.Add(ctc);
    }

    // 11.09.22
    internal static void AddCuls2( this DataSourceBase fds)
    {
      fds.AddCuls2(fds.CulCol.getAllCuls());
    }

    // 11.09.22
    internal static void AddCuls2( this DataSourceBase fds, IEnumerable<CultureEntry> culs)
    {
      fds.Tbl.AddCuls2( culs);
    }

    // 11.09.22
    internal static void AddCuls2( this DataTable dt, IEnumerable<CultureEntry> culs)
    {
      dt.AddCuls2( culs.Select( p => p.Eff));
    }

    // 24.12.18
    internal static void AddCuls2( this DataTable dt, IEnumerable<Cul> culs)
    {
      foreach (var c in culs)
      {
        dt.AddCul( c);
      }
    }

    // 24.12.18
    internal static void AddCul( this DataTable dt, Cul c)
    {
      var col = new DataColumn(c.ColNameText, typeof (String));
      // Empty default, so a culture with no text reads as "" rather than DBNull.
      col.DefaultValue = "";
      dt.Columns.Add(col);
    }

    public static void AddMisc( this DSIF fds)
    {
        var ctc = new DataColumn("misc", typeof (MiscInfo));
        fds.Tbl.Columns.Add(ctc);
    }

    internal static void AddLineLabelLngOld( this FileDataSource fds)
    {
        var ctc = new DataColumn("linelabelold", typeof (string));
        fds.Tbl.Columns.Add(ctc);
    }

    internal static void AddLineLabelLngNew( this FileDataSource fds)
    {
        var ctc = new DataColumn("linelabelnew", typeof (string));
        ctc.DefaultValue = "";
        // Unique with a default of "" means only one row may leave the new label unset; a second
        // row with "" or any repeated label throws a ConstraintException when added.
        ctc.Unique = true;
        fds.Tbl.Columns.Add(ctc);
    }

    internal static void AddLenRef(this FileDataSource fds)
    {
        var ctc = new DataColumn("LengthRef", typeof (string));
        fds.Tbl.Columns.Add(ctc);
    }

    internal static void AddComments( this FileDataSource fds)
    {
      AddComment( fds, "CommentEN");
      AddComment( fds, "CommentDE");
    }

    internal static void AddComment( this FileDataSource fds, String n)
    {
      DataColumn col = new DataColumn(n, typeof (String));
      // No default and AllowDBNull false, so every row needs both comment columns set before it is
      // added.
      col.AllowDBNull = false;
      fds.Tbl.Columns.Add(col);
    }
  }
}
