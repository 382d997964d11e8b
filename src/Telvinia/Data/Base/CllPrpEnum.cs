/*
 * Declares CllPrpEnum, eight members from misc to oriLine, numbered from zero.
 */
using Telvinia.Component;
using System.Diagnostics.CodeAnalysis;
using System.Resources;


namespace Telvinia.Data.Base
{
  public enum CllPrpEnum 
  {
    misc, exists, chd, cul, fnt, fil, oriID, oriLine
  }
}//ns
