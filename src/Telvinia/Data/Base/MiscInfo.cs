/*
 * Per-row metadata for text rows, such as window, object, path, category, text ids, fonts and
 * coordinates. It is filled from delimited cells through a DSColIndices descriptor, from named
 * arguments, or field by field through setVal with string keys, and read back through getVal. Each
 * has* text property treats null or whitespace as absent. NumSplit holds a text split into its
 * numeric parts and the text between them, with a distinct count the caller supplies.
 */
using Telvinia.Component;
using Telvinia.Str;
using System.Collections.Generic;
using System.Linq;

namespace Telvinia.Data.Base
{
  public class MiscInfo
  {
    public MarksDocPairWithInds Marks { get ; set ; }

    public int LineNo { get ; set ; }

    public object TrnID { get ; set ; }

    public bool Translatable { get ; set ; }

    public bool RowChg { get ; set ; }

    public bool RowNew { get ; set ; }

    /// <summary>
    /// Returns the default object text, which is the type's full name.
    /// </summary>
    public override string ToString () { return base.ToString() ; }

    /// <summary>
    /// Each field is read from clls only when cols marks its column as present, so clls must reach
    /// every such index. The length reference and the per-cell fonts stay null. The row font comes
    /// from the fnt cell only when hasFnt and hasFnm are both set.
    /// </summary>
    public MiscInfo ( int id, int visLine, bool rowNew, DSColIndices cols, string[] clls ) :
      this( id,
            visLine,
            rowNew,
            cols.hasWinName ? clls[ cols.WinName ] : null,
            cols.hasObj ? clls[ cols.colObj ] : null,
            cols.hasPth ? clls[ cols.colPth ] : null,
            cols.hasTIACat ? clls[ cols.tiacat ] : null,
            cols.hasTIASub ? clls[ cols.tiasub ] : null,
            cols.hasTID ? clls[ cols.colTxtID ] : null,
            cols.hasTyp ? clls[ cols.colTxtTyp ] : null,
            cols.hasLineLabel ? clls[ cols.linelabel ] : null,
            null,
            cols.hasCom ? clls[ cols.com ] : null,
            ( cols.hasFnt && cols.hasFnm ) ? new FontSimpleEx( clls[ cols.fnt ] ) : null,
            null,
            cols.hasWinID ? clls[ cols.WinID ] : null ) { }

    /// <summary>
    /// Differs from the previous overload in two fields. When hasPixWdt is set, the length
    /// reference is parser(width cell, font name cell, font size cell), so those two font cells
    /// must exist as well. When hasFsz and hasFnm are set, the font is built from the name and from
    /// float.Parse of the size, which uses the current culture and throws on non-numeric text.
    /// </summary>
    public MiscInfo ( int id, int visLine, bool rowNew, DSColIndices cols, string[] clls,
                      System.Func<string, string, string, string> parser ) :
      this( id,
            visLine,
            rowNew,
            cols.hasWinName ? clls[ cols.WinName ] : null,
            cols.hasObj ? clls[ cols.colObj ] : null,
            cols.hasPth ? clls[ cols.colPth ] : null,
            cols.hasTIACat ? clls[ cols.tiacat ] : null,
            cols.hasTIASub ? clls[ cols.tiasub ] : null,
            cols.hasTID ? clls[ cols.colTxtID ] : null,
            cols.hasTyp ? clls[ cols.colTxtTyp ] : null,
            cols.hasLineLabel ? clls[ cols.linelabel ] : null,
            cols.hasPixWdt ? parser( clls[ cols.colPixWidth ], clls[ cols.colFntNam ], clls[ cols.colFntSiz ] ) : null,
            cols.hasCom ? clls[ cols.com ] : null,
            ( cols.hasFsz && cols.hasFnm ) ? new FontSimpleEx( clls[ cols.colFntNam ], "", float.Parse( clls[ cols.colFntSiz ] ) ) : null,
            null,
            cols.hasWinID ? clls[ cols.WinID ] : null ) { }

    /// <summary>
    /// X and Y default to int.MinValue, not null, so a row built without them still reports hasX
    /// and hasY as true; pass null for no coordinate. Marks starts as null, RowChg as false, and
    /// Translatable as true unless given.
    /// </summary>
    public MiscInfo ( int id, int visLine, bool rowNew, string wn = null, string obj = null, string pth = null,
                      string tiacat = null, string tiasub = null, string txtid = null, string tt = null,
                      string ll = null, string lenRef = null, string com = null, FontSimpleEx rowFnt = null,
                      Dictionary<Cul, FontSimpleEx> cllFnts = null, string winid = null, bool trnable = true,
                      int? x = int.MinValue, int? y = int.MinValue, string tt2 = null )
    {
      Marks = null ;
      this.TrnID = id ;
      this.LineNo = visLine ;
      this.RowNew = rowNew ;
      this.WinName = wn ;
      this.WinID = winid ;
      this.Obj = obj ;
      this.Pth = pth ;
      TxtID = txtid ;
      TxtTyp = tt ;
      this.RowFont = rowFnt ;
      this.CllFonts = cllFnts ;
      this.TiaCat = tiacat ;
      this.TiaSub = tiasub ;
      this.Com = com ;
      this.LenRef = lenRef ;
      this.LineLabel = ll ;
      this.Translatable = trnable ;
      this.X = x ;
      this.Y = y ;
      this.TT2 = tt2 ;
    }

    /// <summary>
    /// Keys are case-sensitive. An unknown key reaches throw null, which raises
    /// NullReferenceException.
    /// </summary>
    public void setVal ( string name, object v )
    {
      switch ( name )
      {
      case "Path" :
        this.Pth = v.toStrFromDB() ;
        return ;
      case "WindowName" :
        this.WinName = v.toStrFromDB() ;
        return ;
      case "WindowsID" :
        WinID = v.toStrFromDB() ;
        return ;
      case "ObjectID" :
        this.Obj = v.toStrFromDB() ;
        return ;
      case "Category" :
        this.TiaCat = v.toStrFromDB() ;
        return ;
      case "Substitution" :
        this.TiaSub = v.toStrFromDB() ;
        return ;
      case "linelabel" :
        this.LineLabel = v.toStrFromDB() ;
        return ;
      case "translatable" :
        // Needs a boxed bool; any other type throws InvalidCastException.
        this.Translatable = ( bool ) v ;
        return ;
      case "lineno" :
        // Needs a boxed int; a boxed long, for example, throws InvalidCastException.
        this.LineNo = ( int ) v ;
        return ;
      case "Font" :
        // Any value that is not a string reaches the check as null.
        this.RowFont = ( v as string ).exIsNullOrWS() ? null : new FontSimpleEx( v as string ) ;
        return ;
      case "X" :
        X = v.toIntNullStrFromDB() ;
        return ;
      case "Y" :
        Y = v.toIntNullStrFromDB() ;
        return ;
      case "LengthRef" :
        this.LenRef = v.toStrFromDB() ;
        return ;
      case "TextType2" :
        TT2 = v.toStrFromDB() ;
        return ;
      default :
        throw null ;
      }
    }

    /// <summary>
    /// Accepts every key setVal does, plus the read-only keys "id", "rowchg", "rownew", "texttype"
    /// and "marks". Values of value types come back boxed, and unknown keys also throw
    /// NullReferenceException.
    /// </summary>
    public object getVal ( string name )
    {
      switch ( name )
      {
      case "Path" :
        return Pth ;
      case "WindowName" :
        return WinName ;
      case "WindowsID" :
        return WinID ;
      case "ObjectID" :
        return Obj ;
      case "Category" :
        return this.TiaCat ;
      case "Substitution" :
        return this.TiaSub ;
      case "linelabel" :
        return this.LineLabel ;
      case "id" :
        return this.TrnID ;
      case "translatable" :
        return this.Translatable ;
      case "Font" :
        return this.RowFont ;
      case "LengthRef" :
        return this.LenRef ;
      case "rowchg" :
        return RowChg ;
      case "rownew" :
        return RowNew ;
      case "texttype" :
        return TxtTyp ;
      case "lineno" :
        return LineNo;
      case "X":
        return X ;
      case "Y":
        return Y ;
      case "TextType2":
        return TT2 ;
      case "marks":
        return Marks ;
      default :
        throw null ;
      }
    }

    public bool hasWinName => !WinName.exIsNullOrWS() ;

    public string WinName { get ; private set ; }

    public bool hasWinID => !WinID.exIsNullOrWS() ;

    public string WinID { get ; private set ; }

    public bool hasObj => !Obj.exIsNullOrWS() ;

    public string Obj { get ; private set ; }

    public bool hasPth => !Pth.exIsNullOrWS() ;

    public string Pth { get ; private set ; }

    public bool hasTyp => !TxtTyp.exIsNullOrWS() ;

    public string TxtTyp { get ; private set ; }

    public bool hasTxtID => !TxtID.exIsNullOrWS() ;

    /// <summary>
    /// messageid;taguid
    /// </summary>
    public string TxtID { get ; internal set ; }

    public bool hasLenRef => !LenRef.exIsNullOrWS() ;

    public string LenRef { get ; internal set ; }

    /// <summary>
    /// hasRowFont and hasCllFonts only check for null, unlike the text flags, which also treat
    /// whitespace as absent.
    /// </summary>
    public bool hasRowFont => RowFont != null ;

    public FontSimpleEx RowFont { get ; private set ; }

    public bool hasCllFonts => CllFonts != null ;

    public Dictionary<Cul, FontSimpleEx> CllFonts { get ; private set ; }
    public bool hasTiaCat => !TiaCat.exIsNullOrWS() ;

    public string TiaCat { get ; private set ; }

    public bool hasTiaSub => !TiaSub.exIsNullOrWS() ;

    public string TiaSub { get ; private set ; }

    public bool hasLineLabel => !LineLabel.exIsNullOrWS() ;

    public string LineLabel { get ; private set ; }

    public bool hasCom => !Com.exIsNullOrWS() ;

    public string Com { get ; private set ; }

    public bool hasY => Y.HasValue ;
    public int? Y     { get; private set ; }
    public bool hasX => X.HasValue ;
    public int? X    { get; private set ; }
    
    public bool hasTT2 => !TT2.exIsNullOrWS() ;

    public string TT2
    {
      get ;

      private set ;
    }
  }

  public class MiscInfoDyn
  {
    public MiscInfoDyn () { }
  }


  /// <summary>
  /// 数字入りのテキストを分割したものを保持するものだ
  /// </summary>
  public class NumSplit
  {
    /// <summary>
    /// 登録された数字のテキスト表現を..で返す
    /// </summary>
    public override string ToString () { return ExString.exJoin( ", ", NumStrs ) ; }

    /// <summary>
    /// コンストラクタだぜ
    /// </summary>
    /// <param name="diff">num:tagで、数字って何種類か</param>
    public NumSplit ( string exp, string belneren, List<string> nums, List<string> txts, int diff )
    {
      // NumCntDistinct is taken from diff as given and never counted here, so NumsEqAll and
      // NumsEqNone depend on the caller. For example, nums "1", "1", "2" with diff 2 give NumCnt 3
      // and both flags false. Empty nums with diff 0 make NumsEqNone true.
      Text = exp ;
      TextBelneren = belneren ;
      NumStrs = nums ;
      // Nums is parsed once here, while NumStrs keeps the caller's list, so later changes to that
      // list do not show up in Nums.
      Nums = NumStrs.Select( p => StringOpsNum.ExParse( p ) ).ToList() ;
      Txts = txts ;
      NumCntDistinct = diff ;
    }

    public string Text { get ; }

    /// <summary>
    /// 数字以外のテキスト部分も空白に置き換えた文字列
    /// </summary>
    public string TextBelneren { get ; }

    /// <summary>
    /// 登録された数字の数だぜ
    /// </summary>
    public int NumCnt => NumStrs.Count ;

    /// <summary>
    /// 登録した数字の中で、異なる数字の数だぜ
    /// </summary>
    public int NumCntDistinct { get ; internal set ; }

    /// <summary>
    /// Txtsの数を返す
    /// </summary>
    public int TxtCnt => Txts.Count ;

    /// <summary>
    /// 突っ込んだ数字表現を文字列で格納にゃの
    /// </summary>
    public List<string> NumStrs { get ; }

    /// <summary>
    /// NumStrsを数値表現に変換したものを格納にゃの
    /// </summary>
    public List<long> Nums { get ; }

    /// <summary>
    /// 対応する文字列を格納にゃの、数字が見つからなかった部分を split した残りにゃんね
    /// </summary>
    public List<string> Txts { get ; }

    /// <summary>
    /// 数字列が全部等しかったら、trueを返すにゃの
    /// </summary>
    public bool NumsEqAll => NumCntDistinct == 1 ;

    /// <summary>
    /// 数字文字列が全部異なっていたら、trueを返すにゃの
    /// </summary>
    public bool NumsEqNone => NumCntDistinct == NumStrs.Count ;
  }
}
