/*
 * Declares interfaces over rows of text groups. AngebotTextGroupsIF1 gives the row count and
 * names. The generic AngebotTextGroupsIF adds lines, columns and a T array, and AngebotTextGroupIF
 * exposes string lists by file category.
 */
using Telvinia.Component;
using System.Collections.Generic;



namespace Telvinia.Data.Base
{
  public enum BackupFileFormat
  { BakCsv, CsvBak, Unknown }

  public enum ButtonSelection
  { CopyCurrentTranslation=0, CurrentTranslation=1, TM=2, SimpleExcel=3 }


  /// <summary>
  /// T must implement AngebotTextGroupIF, so every entry in Trips offers FileCategories and an int
  /// indexer.
  /// </summary>
  public interface AngebotTextGroupsIF<T> : AngebotTextGroupsIF1 
    where T : AngebotTextGroupIF
  {
    List<List<string>>  getLine(int i);
    AngebotGroupCols Cols { get; }
    T[] Trips { get; }
    List<string> All{get;}
  }//iF

  public interface AngebotTextGroupsIF1
  {
    int RowCount { get;}
     List<string> RowNames { get; }
    string getRowName(int i);
  }

  public interface AngebotTextGroupIF
  {
    int FileCategoryCount { get; }
    List<string>[] FileCategories { get; }

    List<string> this[int i] { get; }
  }//iF
}//ns
