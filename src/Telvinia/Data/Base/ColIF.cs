/*
 * Describes a column by name, type, display text, XML name, default value, read-only, unique and
 * intern flags. cdTyp, cdVis and cdTbl classify it through ColDefTyp, ColDefVis and ColDefTbl.
 * ColEnum fixes NONE, Cul, Other and id at 0 to 3.
 */
using Telvinia.Component;
using System;

namespace Telvinia.Data.Base
{
  public enum ColEnum
  {
    NONE=0
    ,Cul=1
    ,Other=2
    ,id=3
  }

  public enum ColDefTyp
  {
    NONE
    , trns
    , head
    , Expanded
    , Expandable
    , Volatile
  }

  public enum ColDefTbl
  {
    Head, Trns, Merge, Expand, intern, tm, NIL
  }

  public enum  ColDefVis
  {
    NONE
    , Never
    , Single
    , Full
  }

  public interface ColIF
  {
    string Name { get; }
    bool ReadOnly { get; }
    Type Typ { get; }
    string Display { get; }
    string XML { get; }
    object DefVal { get; }

    bool Unique { get; }

    bool Intern { get; }

    ColDefTyp cdTyp { get; }
    ColDefVis cdVis { get; }
    ColDefTbl cdTbl { get; }
  }//iF


}//ns
