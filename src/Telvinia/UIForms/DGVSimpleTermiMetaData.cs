/*
 * Database selection grid for termbase metadata with five columns; sorting picks an ascending or
 * descending comparer by column position, and filtering on the database name or source culture
 * uses row-specific selectors.
 */
namespace Telvinia.UIForms
{
  using System;
  using System.Collections.Generic;
  using Component;
  using Data.Base;

  public class DGVSimpleTermiMetaData: DGVDBSelect< MetaDataTermiSelect >
  {
    public override List< (string txt,int width,bool visible) > Cols => new List<(string txt,int width,bool visible)> {
      COLDB,COLVersion,COLSRC,COLTxtCnt,ColCrd
    };

    public override List< string > FilCols => new List< string > {
      Datenbank,
      SourceCul
    };
    /// <summary>
    /// Pairs are indexed by sort column, in the same order as Cols, so entry 0 sorts by name and
    /// entry 4 by change date; maySort limits sorting to these five.
    /// </summary>
    public List<(BelnerenAbs<MetaDataTermiSelect> a,BelnerenAbs<MetaDataTermiSelect> d)> Cmps = new List<(BelnerenAbs<MetaDataTermiSelect> a,BelnerenAbs<MetaDataTermiSelect> d)> {
      (BelnerenMetaDataTermiSelectName.A,BelnerenMetaDataTermiSelectName.D),
      (BelnerenMetaDataTermiSelectVersion.A,BelnerenMetaDataTermiSelectVersion.D),
      (BelnerenMetaDataTermiSelectSrcCul.A,BelnerenMetaDataTermiSelectSrcCul.D),
      (BelnerenMetaDataTermiSelectTxtCnt.A,BelnerenMetaDataTermiSelectTxtCnt.D),
      (BelnerenMetaDataTermiSelectChd.A,BelnerenMetaDataTermiSelectChd.D)
    };
    public override BelnerenAbs<MetaDataTermiSelect> getSorter() => (SortDir==SortOrderEnum.Ascending)?Cmps[SortCol].a:Cmps[SortCol].d;

    public override void FilterSet(string txt,string col,bool begin) {
      // Empty text or no column removes the filter rather than matching everything.
      if(txt.exIsNullOrEmpty() || col==null) {
        FilterClear();
      }else switch(col) {
          case Datenbank: FilterSet(getDel(p => ((MetaDataBaseSelect)p).Name,txt,begin)); break;
          case SourceCul: FilterSet(getDel(p => p.SrcCul.IetfLanguageTag,txt,begin)); break;
          default: base.FilterSet(txt,col,begin); break;
        }
    }
    public override bool maySort(int coli) => coli<5;
    public DGVSimpleTermiMetaData(List< MetaDataTermiSelect > termis = null) {
      // Cell values come from the row's indexer by column index, so that indexer's order must
      // match Cols.
      object f(MetaDataTermiSelect d,int c) => ((MetaDataBaseSelect)d)[c];

      evCVNeed+=new Func<MetaDataTermiSelect, int, object>(f);
      SetData(termis);
      CloseonMCD=true;
    }
  }
}
