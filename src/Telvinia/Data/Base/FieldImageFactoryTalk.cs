/*
 * Field images for tags found in text. TagFTPRops carries a tag's parsed parts, and three
 * FieldImageFactoryTalkBase kinds cover replaced tags, known tags left out, and unknown tags. Each
 * builds its Description as label/value pairs, and only the unknown kind reports IsRecognized as
 * false. Constructors that take a size build a Courier New font at that size.
 */
using Telvinia.Component;
using Telvinia.Resources;
using System;
using System.Collections.Generic;
using System.Drawing;
using ValueName = System.ValueTuple<string, string> ;

namespace Telvinia.Data.Base
{
  /// <summary>
  /// とりあえず適当じゃ
  /// </summary>
  public class TagFTPRops
  {
    /// <summary>
    /// タグ
    /// </summary>
    public string Raw { get ; }

    /// <summary>
    /// With only the raw text, Prefix and Path stay null, the numbers stay 0 and the flags stay
    /// false, so FullPath is empty.
    /// </summary>
    public TagFTPRops ( string raw ) { Raw = raw ; }

    /// <summary>
    /// タグの接頭辞
    /// </summary>
    public string Prefix { get ; }

    /// <summary>
    /// 番号部分
    /// </summary>
    public int NoPre { get ; }

    /// <summary>
    /// 番号部分
    /// </summary>
    public int NoPost { get ; }

    /// <summary>
    /// ブラケットが付いているか
    /// </summary>
    public bool Brackets { get ; }

    /// <summary>
    /// タグIDのパス
    /// </summary>
    public List<string> Path { get ; }

    /// <summary>
    /// 表示用にパスを\区切りのフルパスにした物を返す
    /// </summary>
    public string FullPath => Path != null ? @"\" + ExChar.exJoin( '\\', Path ) : string.Empty ;

    public bool Nofill { get ; }

    /// <summary>
    /// Chains to the one-argument constructor so Raw is set before the other parts.
    /// </summary>
    public TagFTPRops ( string raw, string pre, int noPre, int noPost, bool brckts, List<string> path, bool nofill ) :
      this( raw )
    {
      Prefix = pre ;
      NoPre = noPre ;
      NoPost = noPost ;
      Brackets = brckts ;
      Path = path ;
      Nofill = nofill ;
    }
    public override string ToString() => Raw ;
  }


  /// <summary>
  /// 代替文字は変化させる
  /// </summary>
  [Serializable]
  public class FieldImageFactoryTalkReplace : FieldImageFactoryTalkBase
  {
    public FieldImageFactoryTalkReplace ( float fs, string raw ) : base( new Font( DEFAULT_FONT_NAME, fs ), raw ) { }

    /// <summary>
    /// The copy gets a new Font built from the default name and the current size, not the same Font
    /// object.
    /// </summary>
    public override FieldImageIF Clone() => new FieldImageFactoryTalkReplace( Font.Size, Raw ) ;

    public override List<ValueName> Description
    {
      // A single pair with an empty label, whose value is Raw passed through
      // exSubStringFrontRear(2, 2).
      get { return ExIenumerable.exToList<ValueName>( ( "", S.exFmt( "{0}", Raw.exSubStringFrontRear( 2, 2 ) ) ) ) ; }
    }

    public override bool IsRecognized => true ;
  }

  /// <summary>
  /// 空欄には""が登録リストにある物.
  /// とりあえず除外する特殊タグ
  /// </summary>
  [Serializable]
  public class FieldImageFactoryTalkRecognizedDisabled : FieldImageFactoryTalkBase
  {
    /// <summary>
    /// Every property below reads through Prps, so Prps must not be null.
    /// </summary>
    public TagFTPRops Prps { get ; }

    /// <summary>
    /// タグの接頭辞
    /// </summary>
    public string Prefix => Prps.Prefix ;

    /// <summary>
    /// 番号部分
    /// </summary>
    public int NoPre => Prps.NoPre ;

    /// <summary>
    /// 番号部分
    /// </summary>
    public int NoPost => Prps.NoPost ;

    /// <summary>
    /// ブラケットが付いているか
    /// </summary>
    public bool Brackets => Prps.Brackets ;

    /// <summary>
    /// タグIDのパス
    /// </summary>
    public List<string> Path => Prps.Path ;

    /// <summary>
    /// 表示用にパスを\区切りのフルパスにした物を返す
    /// </summary>
    public string FullPath => Prps.FullPath ;

    public bool Nofill => Prps.Nofill ;

    public FieldImageFactoryTalkRecognizedDisabled ( float fs, string raw, TagFTPRops prps ) :
      this( new Font( DEFAULT_FONT_NAME, fs ), raw, prps ) { }

    public FieldImageFactoryTalkRecognizedDisabled ( Font f, string raw, TagFTPRops prps ) : base( f, raw )
    {
      Prps = prps ;
    }

    /// <summary>
    /// Unlike the other two kinds, this copy reuses the same Font and Prps objects.
    /// </summary>
    public override FieldImageIF Clone() => new FieldImageFactoryTalkRecognizedDisabled( Font, Raw, Prps ) ;

    public override List<ValueName> Description
    {
      get
      {
        var l = new List<ValueName>() ;
        // The first pair is the prefix and the first number, e.g. "T" and 12 give "T:12".
        l.Add( ( "", $"{Prefix}:{NoPre}" ) ) ;
        // NoPost and FullPath are joined first, e.g. 3 and "\a\b" give "3\a\b". The result is put
        // after "#", and the whole thing, "#" included, is wrapped in braces when Brackets is
        // false.
        l.Add( ( "", S.exFmt( Brackets? "#{0}": "{{#{0}}}", NoPost.ToString() + FullPath ) ) ) ;
        return l ;
      }
    }
  }

  /// <summary>
  /// 未知のタグは規定の文字反転表示
  /// 登録のリストに無い特殊タグ
  /// </summary>
  [Serializable]
  public class FieldImageFactoryTalkUnrecognizedDisabled : FieldImageFactoryTalkBase
  {
    public FieldImageFactoryTalkUnrecognizedDisabled ( float fs, string raw ) : base( new Font( DEFAULT_FONT_NAME, fs ), raw ) { }

    public override FieldImageIF Clone() => new FieldImageFactoryTalkUnrecognizedDisabled( Font.Size, Raw ) ;

    public override List<ValueName> Description
    {
      // Same value as the replace kind, but labeled "Content".
      get { return ExIenumerable.exToList<ValueName>( ( "Content", S.exFmt( "{0}", Raw.exSubStringFrontRear( 2, 2 ) ) ) ) ; }
    }

    public override bool IsRecognized => false ;
  }
}
