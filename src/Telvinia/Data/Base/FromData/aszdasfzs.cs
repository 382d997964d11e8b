/*
 * Internal class with just an empty public constructor and no members.
 */
namespace Telvinia.Data.Base.FromData
{
  internal class aszdasfzs
  {
    public aszdasfzs()
    {
    }
  }
}//ns
