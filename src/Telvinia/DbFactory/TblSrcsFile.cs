/*
 * Defines table and row types for source files. Each row records an id, a dsid, a crc and a path,
 * and the table is declared with an empty column list.
 */
using System.Collections.Generic;
using Telvinia.Data.Base;

namespace Telvinia.DbFactory
{
  public  class TblSrcFile:DataTbl<TblSrcFile, RowSrcFile>
  {
    static string[] COLS = new string[] { };
    public TblSrcFile(IEnumerable<RowSrcFile> rows = null)
      :base(COLS, rows)
    {
    }

  }

  public class RowSrcFile : DataRowIndexAbs<RowSrcFile, TblSrcFile>
  {
    public RowSrcFile(int id, int dsid, long crc, string pth)
      :base()
    {
      this.id = id;
      this.dsid = dsid;
      this.crc = crc;
      path = pth;
    }

    public override object this[int i]
    {
      get { throw new System.NotImplementedException(); }
      set { throw new System.NotImplementedException(); }
    }

    /// <summary>
    /// crc is the only settable property; the other values are fixed by the constructor.
    /// </summary>
    public long crc { get; set;  }
    public int dsid { get; }
    public int id { get; }
    public string path { get; }
  }
}
