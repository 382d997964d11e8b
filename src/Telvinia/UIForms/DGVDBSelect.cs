/*
 * Base grid for database listings: subclasses supply columns as (name, width, visible) tuples plus
 * the names of filter columns, and the constructor builds them and marks filter columns for
 * programmatic sorting.
 */
namespace Telvinia.UIForms
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using Component;
  using Telvinia.Resources;

  /// <summary>
  ///   Base class of DataGridViews to select a database and show its information.
  /// </summary>
  public abstract class DGVDBSelect<T>: DGVSimple<T>
  {
    public const string SourceCul = "QuellCul";
    public const string Datenbank = "Datenbank";
    public const string Version = "Version";
    public const string CreateDate = "Date";
    public const string OrgName = "OrgaName";
    public const string TxtCnt = "TextAnzahl";
    public const string ProjectNo = "ProjektNo";
    public const string ProjectArt = "ProjektArt";
    public const string Finished = "SpalteFertig";


    public const string zzzstr = null;
    public static readonly (string txt,int width,bool visible) COLDB = (Datenbank,LONG,true);
    public static readonly (string txt,int width,bool visible) ColCrd = (CreateDate,DATE,true);
    public static readonly (string txt,int width,bool visible) COLVersion = (Version,NUM,false);
    public static readonly (string txt,int width,bool visible) COLTxtCnt = (TxtCnt,NUM,true);
    public static readonly (string txt,int width,bool visible) COLSRC = (SourceCul,TEXT,true);
    public static readonly (string txt,int width,bool visible) COLART = (ProjectArt,TEXT,false);
    public static readonly (string txt,int width,bool visible) COLNO = (ProjectNo,NUM,false);
    public static readonly (string txt,int width,bool visible) COLORG = (OrgName,TEXT,true);
    public static readonly (string txt,int width,bool visible) COLZZZ = (zzzstr,0,false);
    public abstract List< (string txt,int width,bool visible) > Cols { get; }
    public abstract List< string > FilCols { get; }

    public DGVDBSelect() : base(false) {
      // Cols and FilCols are read here, inside the base constructor, so overrides must not depend
      // on the subclass constructor having run.
      AddCols(Cols);
      // Columns are looked up by name, so every FilCols entry must match the name of a column in
      // Cols.
      FilCols.exForEach(p => Columns[p].SortMode=DataGridViewColumnSortMode.Programmatic);
    }
    public virtual void Localize2() {
      foreach(DataGridViewColumn c in Columns) {
        // Header text comes from the localized text for each column's name, so it relies on
        // columns being named with the constants above.
        c.HeaderText=ExLngTxts.ExlngDefTxt(c.Name);
      }
    }
  }
}
