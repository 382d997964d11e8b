/*
 * Line-and-column positions in a document. DocPosFac hides the internal DocPos type behind the
 * abstract base. EmptyPosition is a shared marker with int.MinValue in both fields. DocPos gives
 * value equality on Line and Column only, so two positions with different offsets still compare
 * equal.
 */
using System;
using System.Drawing;

namespace Telvinia.Data.Base
{
  [Serializable]
  public abstract class DocPosAbs : DocPosAbsRO
  {
    protected DocPosAbs () { }
  }

  public static class DocPosFac
  {
    public static DocPosAbs Create ( int line, int column ) { return new DocPos( line, column ) ; }
    public static DocPosAbs Create ( DocPosAbs pos ) { return new DocPos( pos ) ; }
  }

  [Serializable]
  public class EmptyPosition : DocPosAbs
  {
    public static EmptyPosition Instance { get ; } = new EmptyPosition() ;
    /// <summary>
    /// The fields differ from DocPos.Empty at -1, -1, so
    /// DocPos.Empty.Equals(EmptyPosition.Instance) is false.
    /// </summary>
    protected EmptyPosition () { Column = int.MinValue ; Line = int.MinValue ; }

    public override Point toPoint () { throw new NotSupportedException() ; }

    public override int Column { get; set ; }
    public override int Line   { get; set ; }
    public override int offset { get; set ; }
  }


  [Serializable]
  internal class DocPos : DocPosAbs
  {
    public static readonly DocPosAbs Empty = DocPosFac.Create( -1, -1 ) ;

    protected internal DocPos ( int line, int column )
    {
      Column = column ;
      Line = line ;
    }

    /// <summary>
    /// Only Line and Column are copied, so the new object's offset starts at 0.
    /// </summary>
    protected internal DocPos ( DocPosAbs pos ) : this( pos.Line, pos.Column ) { }

    public override int Line   { get; set ; }
    public override int Column { get; set ; }
    public override int offset { get; set ; }

    public override string ToString () { return $"[Position: Line = {Line}, Column = {Column}]" ; }

    public override bool Equals ( object obj )
    {
      var pos2 = obj as DocPosAbs ;
      if ( pos2 == null )
        return false ;

      if ( Line == pos2.Line && Column == pos2.Column )
        return true ;

      return false ;
    }

    public override int GetHashCode () { unchecked { return ( Line * 397 ) ^ Column ; } }

    /// <summary>
    /// The Point's X is the column and its Y is the line.
    /// </summary>
    public override Point toPoint () { return new Point( Column, Line ) ; }
  }
}
