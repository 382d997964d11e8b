/*
 * Records which optional columns a table has as bit flags in an EnumMiscCols value. It also maps
 * cultures, and the path flag, to column indices. The set* methods raise flags that the has*
 * properties read back, and of these only setPth also stores its index.
 */
using Telvinia.Component;
using System.Collections.Generic;

namespace Telvinia.Data.Base
{
  public class MiscCols
  {
    private readonly Dictionary<Cul, int> culToColIndex = new Dictionary<Cul, int>() ;

    private readonly Dictionary<EnumMiscCols, int> colToColIndex = new Dictionary<EnumMiscCols, int>() ;

    public MiscCols () : this( EnumMiscCols.NONE ) { }

    public MiscCols ( EnumMiscCols d ) { this.data = d ; }

    /// <summary>
    /// Dictionary.Add throws on a culture that was already added.
    /// </summary>
    public void AddCul ( Cul c, int col ) { culToColIndex.Add( c, col ) ; }

    public IEnumerable<Cul> Culs => culToColIndex.Keys ;

    /// <summary>
    /// Throws KeyNotFoundException for a culture that was never added.
    /// </summary>
    public int getCol ( Cul c ) { return culToColIndex[ c ] ; }

    public EnumMiscCols data { get ; private set ; }

    /// <summary>
    /// The shift is done on an int, so i is taken modulo 32: i = 3 ORs in 8, and i = 35 does the
    /// same.
    /// </summary>
    protected void SetBit ( int i ) { data = ( EnumMiscCols ) ( ( long ) data | 1 << i ) ; }

    /// <summary>
    /// ~(1 &lt;&lt; i) is a negative int widened to long with sign extension, so i = 3 clears only
    /// bit 3 and keeps every higher bit.
    /// </summary>
    protected void ClrBit ( int i ) { data = ( EnumMiscCols ) ( ( long ) data & ~( 1 << i ) ) ; }

    protected bool ChkBit ( int i ) { return ( ( long ) data & 1 << i ) != 0 ; }

    protected void SetValAndIndex ( EnumMiscCols i, int col )
    {
      SetVal( i ) ;
      // Setting the path twice throws on this Add, after the flag is already set.
      colToColIndex.Add( i, col ) ;
    }

    protected void SetVal ( EnumMiscCols i ) { data |= i ; }

    protected void ClrVal ( EnumMiscCols i ) { data &= ~i ; }

    /// <summary>
    /// True if any bit of i is set, so a combined mask passes when just one of its flags is
    /// present.
    /// </summary>
    protected bool ChkVal ( EnumMiscCols i ) { return ( data & i ) != 0 ; }

    public void setWin () { SetVal( EnumMiscCols.Win ) ; }
    public void setPth ( int col ) { SetValAndIndex( EnumMiscCols.Pth, col ) ; }
    public void setTxtID ( int col ) { SetVal( EnumMiscCols.TxtID ) ; }
    public void setTxtTyp ( int col ) { SetVal( EnumMiscCols.TxtTyp ) ; }

    public void setMaxLen ( int col ) { SetVal( EnumMiscCols.MaxPixWdt ) ; }
    public void setFnt ( int col ) { SetVal( EnumMiscCols.FntNam ) ; }
    public void setFntSiz ( int col ) { SetVal( EnumMiscCols.FntSiz ) ; }

    public bool hasWin => ChkVal( EnumMiscCols.Win ) ;

    public bool hasPth => ChkVal( EnumMiscCols.Pth ) ;

    public bool hasTID => ChkVal( EnumMiscCols.TxtID ) ;

    public bool hasTyp => ChkVal( EnumMiscCols.TxtTyp ) ;

    public bool hasPixWdt => ChkVal( EnumMiscCols.MaxPixWdt ) ;

    /// <summary>
    /// Flags without a setter in this class come only from the constructor value or from the
    /// protected setters.
    /// </summary>
    public bool hasPixHgt => ChkVal( EnumMiscCols.MaxPixHgt ) ;

    public bool hasFnm => ChkVal( EnumMiscCols.FntNam ) ;

    public bool hasFsz => ChkVal( EnumMiscCols.FntSiz ) ;

    public bool hasCharWdt => ChkVal( EnumMiscCols.MaxCharWidth ) ;

    public bool hasCharHgt => ChkVal( EnumMiscCols.MaxCharHeight ) ;

    public bool hasCharTot => ChkVal( EnumMiscCols.MaxCharTotal ) ;

    public bool hasTIACat => ChkVal( EnumMiscCols.tiacat ) ;

    public bool hasTIASub => ChkVal( EnumMiscCols.tiasub ) ;
  }
}
