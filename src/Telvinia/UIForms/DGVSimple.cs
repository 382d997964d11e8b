/*
 * A virtual-mode DataGridView over a List<T>. The grid holds no cell data: it asks evCVNeed for
 * each cell's value and evCVPush to store edits, passing the item from Shown at the row index.
 * Shown is the filtered and optionally sorted view of List. updateShown rebuilds it whenever the
 * data, filters or sorter change, and RowCount is kept equal to its length. Grid row indices are
 * indices into Shown. markInvalids records marked rows by index; cell formatting paints them and
 * Rem keeps them in step. Subclasses supply columns, getSorter, maySort and column-specific
 * FilterSet.
 */
namespace Telvinia.UIForms
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Linq;
  using System.Windows.Forms;
  using Component;
  using Data.Base;

  public class DGVSimple<T>: DataGridView
  {
    /// <summary>
    /// These are FillWeight values for AddCol widths. PGUP is the page step for hKeyCode; it is
    /// negative, so PageDown moves down by 10.
    /// </summary>
    public const int PGUP = -10, NUM = 40, LONG = 150, TEXT = 100,CHECK=10, DATE = 40,zzz=0;

    protected List<T> List { get; private set; }
    protected int ListCount => List.Count;
    /// <summary>
    /// Builds a fresh list on each get, in List order, skipping positions whose index is a key of
    /// markInvalids. Those keys are grid row indices, that is, positions in Shown.
    /// </summary>
    public List< T > ValidList {
      get {
        List<T> ret = new List< T >();
        int i = 0;
        foreach(T o in List)
          if(!markInvalids.ContainsKey(i++)) ret.Add(o);
        return ret;
      }
    }
    public List< T > Shown { get; private set; }
    public int ShowCount => Shown.Count;
    [Browsable(false)]
    public List<Func<T,bool> > Filters { get; set; }
    private Func< T > creNew { get; }
    (int ind,SortOrderEnum cm) sort = (0,SortOrderEnum.None);
    BelnerenAbs< T > belneren;
    /// <summary>
    /// Keys are marked row indices and only the keys are read. setValid stores int.MinValue as the
    /// value, and invUpdateInds stores the shifted index.
    /// </summary>
    SortedDictionary< int,int > markInvalids {get;}=new SortedDictionary< int,int >();
    public Func<T,int,object > evCVNeed=null;
    public Action<T,int,object > evCVPush=null;
    public DGVSimple(bool edit) : this(new List<T>(),null,edit) { }
    public DGVSimple(List<T> list,Func<T> creNew,bool edit) {
      this.creNew=creNew;
      // In virtual mode, cell values pass only through the CellValueNeeded and CellValuePushed
      // handlers below. Users cannot add or delete rows themselves; that happens only through Add
      // and Rem.
      VirtualMode=true;
      EditMode=edit?DataGridViewEditMode.EditOnKeystrokeOrF2:DataGridViewEditMode.EditProgrammatically;
      AutoSizeColumnsMode=DataGridViewAutoSizeColumnsMode.Fill;
      AllowUserToAddRows=AllowUserToDeleteRows=false;
      AllowUserToResizeRows=false;
      AllowUserToOrderColumns=false;
      RowHeadersWidthSizeMode=DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      AlternatingRowsDefaultCellStyle.BackColor=ColorTranslator.FromHtml("#CBDCE1");
      RowHeadersVisible=false;
      SelectionMode=DataGridViewSelectionMode.FullRowSelect;
      CellValueNeeded+=(object o,DataGridViewCellValueEventArgs e) => {
        // With no evCVNeed, every cell shows empty.
        e.Value=evCVNeed?.Invoke(Shown[e.RowIndex],e.ColumnIndex);
      };
      CellValuePushed+=(object o,DataGridViewCellValueEventArgs e) => {
        evCVPush?.Invoke(Shown[e.RowIndex],e.ColumnIndex,e.Value);
      };
      CellFormatting+=hCllFtm;
      ColumnHeaderMouseClick+=hMCS;
      MouseDoubleClick+=hMCD;
      Filters=new List<Func<T,bool> >();
      // Filters must exist before SetData, because updateShown applies them.
      SetData(list);
    }
    public virtual void Reset(List< T > l = null) {
      FilterClear();
      SetData(l);
    }
    public virtual void SetData(List<T> l) {
      // null gives an empty list. The list passed in is kept itself, so Add and Rem change the
      // caller's list.
      List=l??new List< T >();
      updateShown();
    }
    private void updateShown() {
      // RowCount drops to zero before Shown is replaced and returns to the new length afterwards,
      // so the grid never holds more rows than Shown.
      RowCount=0;
      Shown=List.Where(p => Filters.All(pf => pf(p))).ToList();
      List<T> sortedShown = new List< T >(Shown);
      if(belneren!=null) sortedShown.Sort(belneren);
      // Shown is sorted in place with the current comparer; without one it keeps List order.
      if(belneren!=null) Shown.Sort(belneren);
      RowCount=ShowCount;
    }
    public virtual BelnerenAbs< T > getSorter() => null;
    public virtual bool maySort(int coli) => false;
    protected virtual void hCllFtm(object o, DataGridViewCellFormattingEventArgs e) {
      // Rows marked by setValid get a red background, and DateTime values are shown through
      // exFmtReadable.
      e.CellStyle.BackColor = markInvalids.ContainsKey(e.RowIndex)?Color.PaleVioletRed:e.CellStyle.BackColor;
      if(e.Value is DateTime) { DateTime dt=(DateTime)e.Value;e.Value = dt.exFmtReadable(); }
    }
    private void hMCS(object o, DataGridViewCellMouseEventArgs e) {
      SortClick(e.ColumnIndex);
    }
    public int SortCol => sort.ind;
    public SortOrderEnum SortDir => sort.cm;
    public void SortClick(int coli) {
      if(!maySort(coli)) return;
      Columns[sort.ind].HeaderCell.SortGlyphDirection=SortOrder.None;
      // A click on the current sort column advances its order with Next. A click on another column
      // starts at Ascending, after the old column's glyph is cleared.
      sort=(coli,coli==sort.ind?sort.cm.Next():SortOrderEnum.Ascending);
      Columns[sort.ind].HeaderCell.SortGlyphDirection=sort.cm.toWF();
      // With no order, the sorter is dropped and the view is rebuilt in List order. If no sorter
      // was set, there is nothing to rebuild.
      if(sort.cm==SortOrderEnum.None){
        if(belneren==null) return;
        belneren=null;
      }else{
        belneren=getSorter();
      }
      updateShown();
    }
    public void SetSorter(BelnerenAbs<T> belneren) {
      if(belneren==this.belneren) return;
      this.belneren=belneren;
      updateShown();
    }
    /// <summary>
    /// Does nothing when the row is already in the requested state; otherwise it repaints the row
    /// so hCllFtm applies the new colour.
    /// </summary>
    protected void setValid(int i,bool invalid) {
      if(invalid==markInvalids.ContainsKey(i)) return;
      if(invalid) markInvalids.Add(i,int.MinValue);
      else markInvalids.Remove(i);
      InvalidateRow(i);
    }
    private void invUpdateInds(int rem) {
      if(markInvalids.ContainsKey(rem)) markInvalids.Remove(rem);
      // ToList snapshots the entries above rem before they are removed. A lazy query would be
      // re-read after exRemAll and find nothing.
      IEnumerable< KeyValuePair<int,int> > above=markInvalids.Where(p => p.Key>rem).ToList();
      markInvalids.exRemAll(above.Select(p => p.Key));
      // For example, with marks 2, 5 and 7 and row 5 removed, 5 is dropped, 2 stays, and 7 is
      // handed back as 6.
      above=above.Select(p => new KeyValuePair<int,int>(p.Key-1,p.Key-1));
      markInvalids.telviniaAdd(above);
    }
    public void switchS(int i1,int i2) {
      // The same indices are written into List and Shown, so this holds only while Shown is List
      // in the same order, with no filter or sorter active.
      T temp=List[i1];
      List[i1]=List[i2];
      List[i2]=temp;
      Shown[i1]=List[i1];
      Shown[i2]=List[i2];
      this.Refresh();
      CurrentCell=this[CurrentCell.ColumnIndex,i1];
    }
    public void Add() {
      // The new item is appended to both lists without filtering or sorting. The last row's first
      // cell is then selected and opened for editing with its text selected.
      T o=creNew();
      List.Add(o);
      Shown.Add(o);
      RowCount++;
      CurrentCell=this[0,Rows.Count-1];
      this.BeginEdit(true);
    }
    public void Rem() {
      if(CurrentRow==null) return;
      int r=CurrentCell.RowIndex;
      // List.Remove drops the first item equal to the shown one; the marks above the row then
      // shift down.
      List.Remove(Shown[r]);
      Shown.RemoveAt(r);
      invUpdateInds(r);
      RowCount--;
    }

    public void ClrCols() {
      Columns.Clear();
    }
    public void AddCols(IEnumerable<(string txt,int width,bool visible) > es)
      =>
        es.exForEach(p => AddCol(p))
    ;
    public void AddCols(IEnumerable< (string txt,int width) > es)
      =>
        es.exForEach(p => AddCol(p))
    ;
    public void AddCol((string txt,int width,bool visible)e) => AddCol(e.txt,e.width,e.visible);
    public void AddCol((string txt,int width)e) => AddCol(e.txt,e.width);
    public void AddCol(string s,int w,bool v = true) {
      // The width becomes FillWeight, a relative share under Fill mode, not pixels.
      var i = Columns.Add(s,s);
      Columns[i].FillWeight=w;
      Columns[i].Visible=v;
    }
    public void AddColChk(string s, int w = CHECK) {
      int i=Columns.Add(new DataGridViewCheckBoxColumn() { Name=s });
      Columns[i].FillWeight=w;
    }
    public void AddCol(string s) {
      Columns.Add(s,s);
    }
    public void FilterClear() {
      // When the filter list is already empty, there is no rebuild.
      if(Filters.Count<1) return;
      Filters=new List< Func<T,bool > >();
      updateShown();
    }
    public void FilterAdd(Func<T,bool> p) {
      Filters.Add(p);
      updateShown();
    }
    public void FilterSet(Func<T,bool> p) {
      // Replaces all filters with this single predicate.
      Filters=p.exToList();
      updateShown();
    }
    public void FilterSet((string txt,string col,bool begin)f) { FilterSet(f.txt,f.col,f.begin); }
    /// <summary>
    /// The base version only clears; subclasses handle their own columns.
    /// </summary>
    public virtual void FilterSet(string txt,string col,bool begin) {
      FilterClear();
    }

    public int SelRowIndex {
      get {
        if(CurrentCell==null) return int.MinValue;
        return CurrentCell.RowIndex;
      }
      set {
        // ClampIndex keeps the new row within 0 to RowCount-1. With no rows there is no valid
        // range, hence the early return.
        if(RowCount<1) return;
        CurrentCell=this[CurrentCell.ColumnIndex,ClampIndex(value)];
      }
    }

    public int ClampIndex(int i) => Telvinia.Component.ExMath.Clamp(i,0,RowCount-1);

    public T SelItem => SelRowIndex>-1?Shown[SelRowIndex]:default;

    public bool hKeyCode(Keys k) {
      switch(k){
        // For example, with 25 rows and row 20 selected, PageDown asks for 30, which is clamped to
        // 24. Other keys return false.
        case Keys.Down: SelRowIndex++; break;
        case Keys.Up :  SelRowIndex--; break;
        case Keys.Next: SelRowIndex-=PGUP; break;
        case Keys.Prior:SelRowIndex+=PGUP; break;
        default:return false;
      }
      return true;
    }
    public bool CloseonMCD { get; protected set; }
    private void hMCD(object o, MouseEventArgs e) {
      if(!CloseonMCD) return;
      DataGridView.HitTestInfo hit=HitTest(e.X,e.Y);
      // With CloseonMCD set, a double click on a cell or row header sets the form's DialogResult
      // to OK, which closes a modally shown form. Other hit areas do nothing.
      if(hit.Type==DataGridViewHitTestType.Cell||hit.Type==DataGridViewHitTestType.RowHeader) { FindForm().DialogResult=DialogResult.OK; }
    }
    protected Func<T, bool> getDel(Func<T, string> f,string txt,bool begin)
      =>
        x => f(x)!=null && (begin?(f(x).ToLower().StartsWith(txt.ToLower())):(f(x).ToLower().Contains(txt.ToLower())))
    ;
    private bool passesFilters(T p) => Filters.All(pf => pf(p));
  }
}
