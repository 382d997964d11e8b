/*
 * Base for the displayed image of a field, holding its raw text, field type, font and length.
 * Subclasses supply the visible text and a description list. One family shows the field type's
 * name, and the other always shows "Var" with a fixed length of 4.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ValueName = System.ValueTuple<string, string> ;

namespace Telvinia.Data.Base
{
  [Serializable]
  public abstract class FieldImageBase : FieldImageIF
  {
    public abstract FieldImageIF Clone () ;

    public const string DEFAULT_FONT_NAME = "Courier New" ;

    /// <summary>
    /// A length of zero or less counts as absent, so OriLength 0 or -3 gives 8, while 12 gives 12.
    /// </summary>
    public int VisLength => hasLength ? OriLength: 8 ;

    public int OriLength { get ; }

    public bool hasLength => OriLength >0 ;

    public FieldImageBase ( string raw, FieldType t, Font f, int len )
    {
      Font = f ;
      OriLength = len ;
      Type = t ;
      Raw = raw ;
    }

    public string Raw { get ; }

    public FieldType Type { get ; }

    public Font Font { get ; }
    public abstract string VisText { get ; }

    public virtual bool IsRecognized => true ;
    public abstract List<ValueName> Description { get ; }
  }

  [Serializable]
  public abstract class FieldImageBaseTiaWCF : FieldImageBase
  {
    /// <summary>
    /// The arguments reach the base in a different order: the length l goes after the font.
    /// </summary>
    public FieldImageBaseTiaWCF ( string raw, FieldType t, int l, Font f ) : base( raw, t, f, l ) { }
    public override string VisText => exFieldType.exToStringMaster( Type ) ;
  }


  [Serializable]
  public abstract class FieldImageFactoryTalkBase : FieldImageBase
  {
    public FieldImageFactoryTalkBase ( Font f, string raw ) : base( raw, FieldType.Variable,
                                                                    f, 4 ) { }

    public override string VisText => "Var" ;
  }
}
