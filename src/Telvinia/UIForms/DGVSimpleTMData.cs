/*
 * Grid of text rows with five fixed columns followed by three columns per culture: text, change
 * date and change user. Reset rebuilds columns and rows for a culture list, and ToggleCul shows or
 * hides one culture's three columns.
 */
namespace Telvinia.UIForms
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using Telvinia.Component;
  using Telvinia.Resources;
  using Data.Base;

  public class DGVSimpleTMData: DGVSimple<TUIF>
  {
    private List< Cul > culs;
    public const int INICOLS=5;
    public const int CULCOLS=3;
    private List<bool> hiddenCuls;
    public DGVSimpleTMData() : this(new List<Cul>(),new List< TUIF >()) { }
    public DGVSimpleTMData(List<Cul> culs,IEnumerable< TUIF > data) : base(false) {
      evCVNeed+=(r,c) => {
        switch(c){
          case 0: return r.ct;
          case 1: return r.TUVPair.Tgt.prj;
          case 2: return r.tmp;
          case 3: return r.CulCount;
          case 4: return r.hasDupl;
          default:
            // Example: column 9 gives culture (9-5)/3 = 1 and field (9-5)%3 = 1, the second
            // culture's change date.
            int i=(c-INICOLS)/CULCOLS;
            int j=(c-INICOLS)%CULCOLS;
            Cul cul=this.culs[i];
            // Rows without this culture show empty cells.
            if(!r.hasCul(cul))return null;
            switch(j){
              case 0: return r[cul].txt;
              case 1: return r[cul].chd;
              case 2: return r[cul].chu;
              default: if(!r.hasCul(cul))return null;return r[cul].txt;
            }
        }
      };
      Reset(culs,data);
    }

    public void ToggleCul(Cul c) {
      int ci=culs.IndexOf(c);
      // Visibility takes the old hidden flag, so a shown culture is hidden and vice versa; c must
      // be in the list given to Reset or the index is -1.
      bool vi=hiddenCuls[ci];hiddenCuls[ci]=!vi;
      for(int i=0;i<CULCOLS;i++)Columns[INICOLS+ci*CULCOLS+i].Visible=vi;
    }

    public void Reset(List<Cul> culs, IEnumerable< TUIF > data) {
      RowCount=0;
      ClrCols();
      AddCol("ContentType",10);
      AddCol("Projekt",30);
      AddCol("Temp",10);
      AddCol("Culs",5);
      AddCol("Int. Duplicates",10);
      this.culs=culs??new List<Cul>();
      hiddenCuls=this.culs.Select(p=>false).ToList();
      foreach(Cul c in this.culs) {
        AddCol(c.IetfLanguageTag,60);
        AddCol(c.IetfLanguageTag+"changedate",30);
        AddCol(c.IetfLanguageTag+"changeusr",30);
      }
      SetData(data.ToList());
    }
  }
}
