/*
 * Declares CulCompareModeEnum with the modes IETF, DisplayName and Strict.
 */
using Telvinia.Component;


namespace Telvinia.Data.Base
{
  public enum CulCompareModeEnum
  {
    IETF, DisplayName, Strict
  }
}//ns
